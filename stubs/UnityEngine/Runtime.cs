// Stand-in for the Unity 4 engine (UnityEngine), written for this project: the frame loop driven by the host, lifecycle, coroutines, scenes, triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool finished;
		internal bool stopped;
		internal Coroutine waitingOn;
		internal double resumeAt;
		internal int resumeFrame;
		internal List<Coroutine> waiters = new List<Coroutine>();
	}

	public static class Time
	{
		internal static double gameTime;
		internal static double realTime;
		static float scale = 1f;

		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)gameTime; } }
		/// <summary>
		/// Real time advances by exactly Engine.Step each frame, while Unity's realtimeSinceStartup
		/// follows the wall clock.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)realTime; } }
		public static int frameCount { get { return Engine.FrameCount; } }
		public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }

		internal static void Reset() { gameTime = 0; realTime = 0; deltaTime = 0f; scale = 1f; }
	}

	public static class Engine
	{
		public static Action<string> SceneBuilder;
		public static string[] BuildSettings = new string[0];
		public static Action<string> Output;
		public static Dictionary<Type, Type> Concrete = new Dictionary<Type, Type>();
		public static float Step = 1f / 30f;
		public static string DataPath;
		public static bool Online;
		public static bool QuitRequested;
		public static int FrameCount;
		// An exception thrown by a message or coroutine goes here; null: it is rethrown to the caller of Frame/Start.
		public static Action<Exception> OnError;

		internal static bool building;
		internal static string pendingLoad;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Component> awaiting = new List<Component>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static readonly HashSet<long> touching = new HashSet<long>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		public static void Print(string line)
		{
			if (Output != null) Output(line); else Console.WriteLine(line);
		}

		public static IEnumerable<GameObject> Objects() { return objects.ToArray(); }

		public static string PathOf(Transform t)
		{
			if (ReferenceEquals(t, null)) return "";
			string path = t.name;
			for (Transform p = t.parentTransform; p != null; p = p.parentTransform) path = p.name + "/" + path;
			return path;
		}

		public static void Reset(string dataPath)
		{
			foreach (GameObject go in objects)
			{
				foreach (Component c in go.components) c.isDestroyed = true;
				go.isDestroyed = true;
			}
			foreach (Coroutine c in coroutines) c.stopped = true;
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			awaiting.Clear();
			doomed.Clear();
			touching.Clear();
			Resources.cache.Clear();
			Input.Clear();
			TouchScreenKeyboard.Reset();
			Time.Reset();
			Random.seed = 0;
			Application.loadedLevel = 0;
			Application.loadedName = "";
			Application.targetFrameRate = -1;
			pendingLoad = null;
			building = false;
			FrameCount = 0;
			QuitRequested = false;
			Online = false;
			DataPath = dataPath;
			Object.nextInstanceId = 0;
		}

		public static void Start(string firstScene)
		{
			LoadNow(firstScene);
			ProcessDestroys();
		}

		public static void Frame()
		{
			try
			{
				ProcessDestroys();
				if (pendingLoad != null) LoadNow(pendingLoad);
				FrameCount++;
				// deltaTime is always the fixed Engine.Step scaled by timeScale, whereas Unity
				// measures the real duration of each frame.
				Time.deltaTime = Step * Time.timeScale;
				Time.gameTime += Time.deltaTime;
				Time.realTime += Step;
				TouchScreenKeyboard.FrameStart();

				// Start, before the first Update (components added during Start get theirs too).
				for (int i = 0; i < components.Count; i++)
				{
					MonoBehaviour mb = components[i] as MonoBehaviour;
					if (mb != null && !mb.started && !mb.isDestroyed && mb.enabledFlag && mb.owner.activeInHierarchy)
					{
						mb.started = true;
						Send(mb, "Start");
					}
				}
				ProcessDestroys();

				// Start and Update are the only per-frame messages this stub sends; FixedUpdate,
				// LateUpdate and OnGUI, which Unity also calls, never arrive.
				foreach (Component c in components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.started && !mb.isDestroyed && mb.enabledFlag && mb.owner.activeInHierarchy)
						Send(mb, "Update");
				}
				ProcessDestroys();

				foreach (Coroutine co in coroutines.ToArray())
				{
					if (co.finished || co.stopped || co.waitingOn != null || FrameCount < co.resumeFrame) continue;
					if (co.resumeAt > Time.gameTime + 1e-6) continue;
					Advance(co);
				}
				coroutines.RemoveAll(co => co.finished || co.stopped);
				ProcessDestroys();

				// Triggers are checked once per frame, after coroutines, and only Enter and Exit
				// are sent; Unity handles them in its physics step before Update and also sends
				// OnTriggerStay while a pair keeps overlapping.
				CheckTriggers();
				ProcessDestroys();
				components.RemoveAll(c => c.isDestroyed);
			}
			finally
			{
				Input.EndFrame();
				TouchScreenKeyboard.FrameEnd();
			}
		}

		public static void Touch(float x, float y) { Input.current.Add(new Touch(Input.current.Count, new Vector2(x, y), TouchPhase.Began)); }
		public static void Key(KeyCode key) { Input.keys.Add(key); }
		public static void Type(string text) { TouchScreenKeyboard.typed = text; }

		public static void Pause(bool paused)
		{
			foreach (Component c in components.ToArray())
			{
				if (c.isDestroyed || !(c is MonoBehaviour) || !c.owner.activeInHierarchy) continue;
				if (paused) { Send(c, "OnApplicationFocus", false); Send(c, "OnApplicationPause", true); }
				else { Send(c, "OnApplicationPause", false); Send(c, "OnApplicationFocus", true); }
			}
		}

		// ---- registry and lifecycle ----

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static void RegisterComponent(Component c) { if (!c.owner.isAsset) components.Add(c); }

		internal static void Activate(Component c)
		{
			if (c.isDestroyed) return;
			if (building) { awaiting.Add(c); return; }
			if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
			Behaviour b = c as Behaviour;
			if (b != null && b.enabledFlag && !b.live && !b.isDestroyed && b.owner.activeInHierarchy)
			{
				b.live = true;
				Send(b, "OnEnable");
			}
		}

		static void Deactivate(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) mb.StopAllCoroutines();
			if (c.live) { c.live = false; Send(c, "OnDisable"); }
		}

		// go's activeInHierarchy changed; its subtree follows (children that are themselves inactive stay out).
		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (go.isAsset) return;
			foreach (Component c in go.components.ToArray())
			{
				if (go.activeInHierarchy != nowActive) return;
				if (nowActive) Activate(c); else Deactivate(c);
			}
			foreach (Transform child in go.xform.children.ToArray())
				if (child.owner.selfActive && child.owner.activeInHierarchy == nowActive) ActivationChanged(child.owner, nowActive);
		}

		internal static void KeepOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (ReferenceEquals(go, null) && target is Component) go = ((Component)target).owner;
			if (!ReferenceEquals(go, null)) go.keepOnLoad = true;
		}

		internal static void RequestDestroy(Object obj, float delay)
		{
			if (ReferenceEquals(obj, null) || obj.isDestroyed) return;
			if (obj is Transform) throw new UnityException("Destroying the transform component is not allowed.");
			doomed.Add(new KeyValuePair<Object, double>(obj, Time.gameTime + Math.Max(0f, delay)));
		}

		static void ProcessDestroys()
		{
			if (doomed.Count == 0) return;
			foreach (var entry in doomed.ToArray())
			{
				if (entry.Value > Time.gameTime + 1e-6) continue;
				doomed.Remove(entry);
				DestroyNow(entry.Key);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.isDestroyed) return;
			GameObject go = obj as GameObject;
			if (!ReferenceEquals(go, null))
			{
				DisableTree(go);
				DestroyTree(go);
				if (go.xform.parentTransform != null) go.xform.parentTransform.children.Remove(go.xform);
				go.xform.parentTransform = null;
				return;
			}
			Component c = obj as Component;
			if (!ReferenceEquals(c, null))
			{
				if (c.owner.activeInHierarchy) Deactivate(c);
				if (c.awoken) Send(c, "OnDestroy");
				c.isDestroyed = true;
				c.owner.components.Remove(c);
				return;
			}
			obj.isDestroyed = true;
		}

		static void DisableTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Deactivate(c);
			foreach (Transform child in go.xform.children.ToArray()) DisableTree(child.owner);
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) mb.StopAllCoroutines();
				if (c.awoken && !c.isDestroyed) Send(c, "OnDestroy");
				c.isDestroyed = true;
			}
			go.isDestroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.xform.children.ToArray()) DestroyTree(child.owner);
		}

		// ---- scenes ----

		internal static void RequestLoad(string name) { pendingLoad = name; }

		static void LoadNow(string name)
		{
			pendingLoad = null;
			foreach (GameObject go in objects.ToArray())
			{
				if (go.isDestroyed || !go.keepOnLoad) continue;
				if (go.xform.parentTransform != null && !Kept(go.xform.parentTransform.owner)) go.xform.SetParent(null, true);
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.isDestroyed && go.xform.parentTransform == null && !go.keepOnLoad) DestroyNow(go);
			doomed.RemoveAll(e => e.Key.isDestroyed);
			Application.loadedName = name;
			int index = Array.IndexOf(BuildSettings, name);
			Application.loadedLevel = index < 0 ? 0 : index;
			Print("scene " + name);
			// As Unity: the whole scene exists before the first Awake, so builders may set fields after AddComponent.
			building = true;
			try { if (SceneBuilder != null) SceneBuilder(name); }
			finally { building = false; }
			List<Component> waiting = new List<Component>(awaiting);
			awaiting.Clear();
			foreach (Component c in waiting)
				if (!c.isDestroyed && c.owner.activeInHierarchy) Activate(c);
		}

		static bool Kept(GameObject go)
		{
			for (Transform t = go.xform; t != null; t = t.parentTransform) if (t.owner.keepOnLoad) return true;
			return false;
		}

		// ---- finding and placeholders ----

		internal static GameObject FindObject(string path)
		{
			if (string.IsNullOrEmpty(path)) return null;
			bool rooted = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			bool held = false;
			foreach (GameObject go in objects)
			{
				if (go.isDestroyed || !Matches(go.xform, parts, rooted)) continue;
				if (go.activeInHierarchy) return go;
				held = true;
			}
			if (held) return null;   // as Unity: an inactive object is not found
			if (parts.Length == 1) return Placeholder(null, parts[0]);
			GameObject parent = FindObject((rooted ? "/" : "") + string.Join("/", parts, 0, parts.Length - 1));
			if (parent == null) return null;
			return parent.transform.Find(parts[parts.Length - 1]).gameObject;
		}

		static bool Matches(Transform t, string[] parts, bool rooted)
		{
			for (int i = parts.Length - 1; i >= 0; i--)
			{
				if (t == null || t.owner.name != parts[i]) return false;
				t = t.parentTransform;
			}
			return !rooted || t == null;
		}

		internal static GameObject Placeholder(Transform parent, string name)
		{
			GameObject go = new GameObject(name);
			go.sceneContent = true;
			if (parent != null) go.xform.SetParent(parent, false);
			return go;
		}

		// ---- instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			if (ReferenceEquals(original, null) || original.isDestroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if (ReferenceEquals(source, null) && original is Component) source = ((Component)original).owner;
			if (ReferenceEquals(source, null)) { Object copy = original.CloneRaw(); copy.instanceId = ++Object.nextInstanceId; return copy; }

			var map = new Dictionary<Object, Object>();
			GameObject clone = CopyTree(source, null, map);
			clone.name = source.name + "(Clone)";
			clone.selfActive = source.selfActive;
			if (position.HasValue) { clone.xform.position = position.Value; clone.xform.rotation = rotation; }
			else { clone.xform.position = source.xform.position; clone.xform.rotation = source.xform.rotation; }
			foreach (var pair in map)
			{
				Component c = pair.Value as Component;
				if (!ReferenceEquals(c, null) && !(c is Transform)) CopyFields((Component)pair.Key, c, map);
			}
			if (clone.activeInHierarchy) ActivationChanged(clone, true);
			Object result;
			return map.TryGetValue(original, out result) ? result : clone;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.selfActive = false;   // no messages while the copy is built
			go.sceneContent = source.sceneContent;
			go.tag = source.tag;
			map[source] = go;
			map[source.xform] = go.xform;
			if (parent != null) go.xform.SetParent(parent, false);
			go.xform.localPosition = source.xform.localPosition;
			go.xform.localRotation = source.xform.localRotation;
			go.xform.localScale = source.xform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.isDestroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.owner = go;
				go.components.Add(copy);
				RegisterComponent(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.xform.children) CopyTree(child.owner, go.xform, map);
			if (parent != null) go.selfActive = source.selfActive;
			return go;
		}

		// Engine and stand-in components keep all their state; the game's own classes keep what Unity
		// serializes (public fields of serializable types), the rest starts as a new instance's.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Assembly stubs = typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool own = t.Assembly == stubs;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (!own && (!f.IsPublic || !Serialized(f.FieldType)))) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
			Behaviour b = to as Behaviour;
			if (b != null) b.enabledFlag = ((Behaviour)from).enabledFlag;
		}

		static bool Serialized(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.Namespace == "UnityEngine") return t.IsValueType;
			return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = value as Array;
			if (a != null && a.Rank == 1)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) list.Add(Remap(item, map));
				return list;
			}
			return value;
		}

		// ---- messages ----

		internal static void Send(Component c, string message) { Send(c, message, null); }

		internal static void Send(Component c, string message, object arg)
		{
			if (!(c is MonoBehaviour)) return;
			MethodInfo m = FindMessage(c.GetType(), message);
			if (m == null) return;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
			object result;
			try { result = m.Invoke(c, args); }
			catch (TargetInvocationException e) { Fail(e.InnerException); return; }
			IEnumerator routine = result as IEnumerator;
			if (routine != null) StartRoutine((MonoBehaviour)c, routine);
		}

		static MethodInfo FindMessage(Type type, string message)
		{
			Dictionary<string, MethodInfo> byName;
			if (!messageCache.TryGetValue(type, out byName)) messageCache[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (byName.TryGetValue(message, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != message || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 0 || (n == 1 && Arity(message) == 1)) { found = m; if (n == Arity(message)) break; }
				}
			}
			byName[message] = found;
			return found;
		}

		static int Arity(string message)
		{
			return message == "OnTriggerEnter" || message == "OnTriggerExit" || message == "OnApplicationPause" || message == "OnApplicationFocus" ? 1 : 0;
		}

		/// <summary>
		/// With OnError unset, the exception is rethrown and the rest of Frame or Start is skipped,
		/// whereas Unity logs an exception thrown by a script and carries on with the frame.
		/// </summary>
		static void Fail(Exception e)
		{
			if (OnError != null) OnError(e);
			else ExceptionDispatchInfo.Capture(e).Throw();
		}

		// ---- coroutines ----

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) throw new ArgumentNullException("routine");
			// As Unity: no coroutine on an inactive (or destroyed) object.
			if (owner.isDestroyed || owner.owner == null || !owner.owner.activeInHierarchy) return null;
			Coroutine c = new Coroutine();
			c.routine = routine;
			c.owner = owner;
			owner.routines.Add(c);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopRoutine(Coroutine c)
		{
			if (c.finished) return;
			c.stopped = true;
			c.owner.routines.Remove(c);
		}

		// Runs a coroutine to its next yield and records what it waits for.
		static void Advance(Coroutine c)
		{
			while (true)
			{
				c.waitingOn = null;
				bool more;
				try { more = c.routine.MoveNext(); }
				catch (Exception e) { Finish(c); Fail(e); return; }
				if (c.stopped) return;
				if (!more) { Finish(c); return; }
				object y = c.routine.Current;
				c.resumeFrame = FrameCount + 1;
				c.resumeAt = 0;
				IEnumerator nested = y as IEnumerator;
				if (nested != null) y = StartRoutine(c.owner, nested);
				Coroutine inner = y as Coroutine;
				if (inner != null)
				{
					if (inner.finished) continue;
					c.waitingOn = inner;
					inner.waiters.Add(c);
					return;
				}
				WaitForSeconds wait = y as WaitForSeconds;
				if (wait != null) c.resumeAt = Time.gameTime + wait.seconds;
				// null, WWW (already done) and anything else: the next frame.
				return;
			}
		}

		static void Finish(Coroutine c)
		{
			c.finished = true;
			c.owner.routines.Remove(c);
			foreach (Coroutine w in c.waiters.ToArray())
				if (!w.stopped && !w.finished && w.waitingOn == c) Advance(w);
			c.waiters.Clear();
		}

		// ---- triggers ----

		// Boxes are compared in x and y only (a 2D game: depth does not keep things apart).
		static void CheckTriggers()
		{
			List<Collider> live = new List<Collider>();
			foreach (Component c in components)
			{
				Collider col = c as Collider;
				if (col != null && !col.isDestroyed && col.enabled && col.owner.activeInHierarchy) live.Add(col);
			}
			HashSet<long> now = new HashSet<long>();
			var entered = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					// Here a pair needs only one collider with isTrigger set; in Unity's 3D
					// physics, one of the two must also carry a Rigidbody before trigger messages
					// are sent.
					if (!(a.isTrigger || b.isTrigger) || a.owner == b.owner || !Overlap(a.bounds, b.bounds)) continue;
					long key = PairKey(a, b);
					now.Add(key);
					if (!touching.Contains(key)) entered.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			var exited = new List<KeyValuePair<Collider, Collider>>();
			foreach (long key in touching)
			{
				if (now.Contains(key)) continue;
				Collider a = Find(live, (int)(key >> 32)), b = Find(live, (int)(key & 0xffffffffL));
				if (a != null && b != null) exited.Add(new KeyValuePair<Collider, Collider>(a, b));
			}
			touching.Clear();
			touching.UnionWith(now);
			foreach (var p in entered) { SendTrigger(p.Key, p.Value, "OnTriggerEnter"); SendTrigger(p.Value, p.Key, "OnTriggerEnter"); }
			foreach (var p in exited) { SendTrigger(p.Key, p.Value, "OnTriggerExit"); SendTrigger(p.Value, p.Key, "OnTriggerExit"); }
		}

		static long PairKey(Collider a, Collider b)
		{
			int x = Math.Min(a.instanceId, b.instanceId), y = Math.Max(a.instanceId, b.instanceId);
			return ((long)x << 32) | (uint)y;
		}

		static Collider Find(List<Collider> list, int id)
		{
			foreach (Collider c in list) if (c.instanceId == id) return c;
			return null;
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			Vector3 d = a.center - b.center, e = a.extents + b.extents;
			return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y;
		}

		// As Unity: trigger messages reach every script on the object, enabled or not.
		static void SendTrigger(Collider to, Collider other, string message)
		{
			if (to.isDestroyed || other.isDestroyed) return;
			foreach (Component c in to.owner.components.ToArray())
				if (!c.isDestroyed) Send(c, message, other);
		}
	}
}
