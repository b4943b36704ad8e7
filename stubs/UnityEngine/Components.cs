// Stand-in for the Unity 4 engine (UnityEngine), written for this project: built-in components and assets that hold their values.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool isEnabled = true;
		Material mat;

		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public Material material { get { if (mat == null) mat = new Material(); return mat; } set { mat = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }

		// No meshes here: the box is the transform's position and (lossy) scale.
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class ParticleSystemRenderer : Renderer
	{
		public float maxParticleSize { get; set; }
	}

	public class ParticleSystem : Component
	{
		bool playing;

		public Color startColor = Color.white;
		public float startSize = 1f;
		public float startSpeed = 1f;
		public float startLifetime = 1f;
		public bool loop = true;
		public bool playOnAwake = true;
		// Set in the inspector (read-only to scripts in Unity).
		public float duration = 5f;
		float playedAt;

		// As Unity: a system that does not loop stops once its duration is over and its last particles have died.
		public bool isPlaying { get { if (playing && !loop && Time.time - playedAt >= duration + startLifetime) playing = false; return playing; } }
		public bool isPaused { get; private set; }
		public bool isStopped { get { return !isPlaying && !isPaused; } }
		public int particleCount { get { return 0; } }

		public void Play() { playing = true; isPaused = false; playedAt = Time.time; }
		public void Play(bool withChildren) { Play(); }
		public void Stop() { playing = false; isPaused = false; }
		public void Stop(bool withChildren) { Stop(); }
		public void Pause() { if (playing) { playing = false; isPaused = true; } }
		public void Pause(bool withChildren) { Pause(); }
		public void Clear() { }
		public void Clear(bool withChildren) { }
	}

	public class Collider : Component
	{
		bool isEnabled = true;

		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public bool isTrigger;

		// The box: centred on the transform, as large as its (lossy) scale times size.
		public Vector3 size = Vector3.one;

		public Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(transform.lossyScale, size);
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class BoxCollider : Collider
	{
	}

	// Screen and world: screen point (0,0) is the camera's own position, 1 pixel = 1 world unit (as tk2d's camera).
	public class Camera : Behaviour
	{
		Rect rect = new Rect(0f, 0f, Screen.width, Screen.height);

		public float orthographicSize = Screen.height / 2f;
		public bool orthographic = true;
		public Color backgroundColor = Color.black;

		public Rect pixelRect { get { return rect; } set { rect = value; } }
		public float pixelWidth { get { return rect.width; } }
		public float pixelHeight { get { return rect.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.position + p; }
		public Vector3 WorldToScreenPoint(Vector3 p) { return p - transform.position; }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects())
					if (go.activeInHierarchy && go.tag == "MainCamera")
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null) return c;
					}
				GameObject holder = GameObject.Find("Main Camera");
				return holder == null ? null : holder.GetComponent<Camera>();
			}
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public TextAnchor anchor = TextAnchor.UpperLeft;
	}

	public class Material : Object
	{
		public Material() { }
		public Material(Material source) { if (source != null) { color = source.color; mainTexture = source.mainTexture; } }

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
}
