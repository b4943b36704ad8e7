// Stand-in for the Unity 4 engine (UnityEngine), written for this project: objects, components, game objects and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal static int nextInstanceId;
		internal int instanceId;
		internal bool isDestroyed;
		string objectName = "";

		public Object() { instanceId = ++nextInstanceId; }

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return instanceId; }

		// Unity's rule: a destroyed object compares equal to null.
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.isDestroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (other != null && ReferenceEquals(o, null)) return false;
			return this == o;
		}

		public override int GetHashCode() { return instanceId; }
		/// <summary>
		/// The text is the name followed by the short type name, such as "Player (GameObject)",
		/// whereas Unity's ToString puts the namespace-qualified type name in the brackets, such as
		/// "Player (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		internal Object CloneRaw() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object obj) { Engine.RequestDestroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.RequestDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object target) { Engine.KeepOnLoad(target); }
		public static Object Instantiate(Object original) { return Engine.Clone(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
	}

	public sealed class HideInInspector : Attribute
	{
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;     // Awake sent
		internal bool live;       // OnEnable sent and no OnDisable since
		internal bool started;    // Start sent

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner == null ? null : owner.transform; } }
		public override string name { get { return owner == null ? base.name : owner.name; } set { if (owner == null) base.name = value; else owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public Renderer renderer { get { return owner.renderer; } }
		public ParticleSystem particleSystem { get { return owner.particleSystem; } }
		public Collider collider { get { return owner.collider; } }
		public Camera camera { get { return owner.camera; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (owner == null || isDestroyed || !owner.activeInHierarchy || !awoken) return;
				if (value && !live) { live = true; Engine.Send(this, "OnEnable"); }
				else if (!value && live) { live = false; Engine.Send(this, "OnDisable"); }
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) Engine.StopRoutine(routine); }

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in routines.ToArray())
				if (c.routine == routine) Engine.StopRoutine(c);
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in routines.ToArray()) Engine.StopRoutine(c);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly Transform xform;
		internal bool selfActive = true;
		internal bool sceneContent;   // made by the scene builder, a placeholder, or a clone of one
		internal bool keepOnLoad;     // DontDestroyOnLoad
		internal bool isAsset;        // Resources.Load placeholder: never active, never found
		string tagName = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			xform = new Transform();
			xform.owner = this;
			components.Add(xform);
			sceneContent = Engine.building;
			Engine.Register(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			xform = new Transform();
			xform.owner = this;
			components.Add(xform);
			isAsset = asset;
			sceneContent = true;
		}

		public Transform transform { get { return xform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is stored as the tag in this stub, whereas Unity throws a UnityException when
		/// the tag is not defined in the project's tag list.
		/// </summary>
		public string tag { get { return tagName; } set { tagName = value; } }
		public bool activeSelf { get { return selfActive; } }

		public bool activeInHierarchy
		{
			get
			{
				if (isDestroyed || isAsset) return false;
				for (Transform t = xform; t != null; t = t.parentTransform)
					if (!t.owner.selfActive) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (selfActive == value || isDestroyed) return;
			bool before = activeInHierarchy;
			selfActive = value;
			if (activeInHierarchy != before) Engine.ActivationChanged(this, !before);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
				throw new ArgumentException("AddComponent: cannot add " + type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			// Scene content comes out of Unity's serializer, which never leaves a public string null.
			if (sceneContent)
				foreach (System.Reflection.FieldInfo f in type.GetFields())
					if (f.FieldType == typeof(string) && !f.IsStatic && !f.IsInitOnly && f.GetValue(c) == null) f.SetValue(c, string.Empty);
			components.Add(c);
			Engine.RegisterComponent(c);
			if (activeInHierarchy) Engine.Activate(c);
			return c;
		}

		internal Component Lookup(Type type, bool autoAdd)
		{
			foreach (Component c in components)
				if (!c.isDestroyed && type.IsInstanceOfType(c)) return c;
			if (!autoAdd || !sceneContent || isDestroyed) return null;
			Type concrete = type;
			if (type.IsAbstract || type.IsInterface)
			{
				if (!Engine.Concrete.TryGetValue(type, out concrete)) return null;
			}
			if (!typeof(Component).IsAssignableFrom(concrete) || concrete.IsAbstract || !type.IsAssignableFrom(concrete)) return null;
			return AddComponent(concrete);
		}

		// On scene content a missing component is added on demand (see DESIGN.md); elsewhere null as Unity.
		public T GetComponent<T>() { return (T)(object)Lookup(typeof(T), true); }
		public Component GetComponent(Type type) { return Lookup(type, true); }

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (!c.isDestroyed && c is T) found.Add((T)(object)c);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			Component c = FindInChildren(this, typeof(T));
			// On scene content, when no active object in the tree holds a T, one is added to this
			// object; Unity returns null in that case.
			if (c == null && sceneContent) c = Lookup(typeof(T), true);
			return (T)(object)c;
		}

		static Component FindInChildren(GameObject go, Type type)
		{
			if (go.activeInHierarchy)
			{
				Component c = go.Lookup(type, false);
				if (c != null) return c;
			}
			foreach (Transform child in go.xform.children)
			{
				Component c = FindInChildren(child.owner, type);
				if (c != null) return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (includeInactive || go.activeInHierarchy)
				foreach (Component c in go.components)
					if (!c.isDestroyed && c is T) found.Add((T)(object)c);
			foreach (Transform child in go.xform.children) Collect(child.owner, includeInactive, found);
		}

		// By name (or "a/b/c" path) among active objects. A name no object holds gets a placeholder.
		public static GameObject Find(string name) { return Engine.FindObject(name); }

		/// <summary>
		/// A tag that is not defined simply gives an empty array here, and so null from
		/// FindWithTag, whereas Unity throws a UnityException for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.Objects())
				if (go.tagName == tag && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}

		public static GameObject FindWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
	}

	// Positions: world = parent.position + parent.rotation * (parent.lossyScale * local); good enough for a 2D game.
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale { get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}

		static float Div(float a, float b) { return Math.Abs(b) < 1e-12f ? 0f : a / b; }

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public Transform root { get { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == parentTransform) return;
			for (Transform t = newParent; t != null; t = t.parentTransform)
				if (t == this) return;
			Vector3 pos = position, scl = lossyScale;
			Quaternion rot = rotation;
			bool before = owner.activeInHierarchy;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
				localScl = new Vector3(Div(scl.x, ps.x), Div(scl.y, ps.y), Div(scl.z, ps.z));
			}
			if (owner.activeInHierarchy != before) Engine.ActivationChanged(owner, !before);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			// Scene content stands for a scene that is not here: missing children appear as blank placeholders.
			while (index >= children.Count && owner.sceneContent && index < 10000)
				Engine.Placeholder(this, "Child" + children.Count);
			if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
			return children[index];
		}

		// Direct child by name, or "a/b" path; a name no child holds gets a placeholder child.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.owner.name == part) { next = c; break; }
				t = next ?? Engine.Placeholder(t, part).transform;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void Translate(Vector3 translation, Transform relativeTo) { position = position + (relativeTo == null ? translation : relativeTo.rotation * translation); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 eulerAngles) { localRot = localRot * Quaternion.Euler(eulerAngles); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		// Unity 4: RotateAround(axis, angle) turns about a world axis through the object's own position.
		public void RotateAround(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle, axis) * rotation; }
		public void RotateAroundLocal(Vector3 axis, float angle) { localRot = localRot * Quaternion.AngleAxis(angle, axis); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public bool IsChildOf(Transform other)
		{
			for (Transform t = this; t != null; t = t.parentTransform) if (t == other) return true;
			return false;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
