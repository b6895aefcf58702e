// A plain stand-in for the Unity engine, not Unity itself: only the members that the game's
// scripts call, and Engine, the frame step that drives them as Unity does. No rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public Vector2 normalized { get { float m = (float)Math.Sqrt(x * x + y * y); return m == 0 ? this : this * (1 / m); } }
		public static Vector2 operator *(Vector2 v, float f) { return new Vector2(v.x * f, v.y * f); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);
	}

	public struct Bounds
	{
		public Vector3 size, extents;
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		/// <summary>
		/// The four parts are drawn separately in [-1, 1) and are not normalised, unlike Unity,
		/// whose Random.rotation is a unit quaternion.
		/// </summary>
		public static Quaternion rotation { get { return new Quaternion(Range(-1, 1), Range(-1, 1), Range(-1, 1), Range(-1, 1)); } }
	}

	public static class Screen
	{
		public static int width, height;
	}

	public static class Time
	{
		/// <summary>
		/// This is fixed at 0.02 s for every frame here, whereas Unity's deltaTime varies with each
		/// frame's real duration.
		/// </summary>
		public static readonly float deltaTime = 1 / 50f;
	}

	public static class Input
	{
		// Set by the host before each frame: button 0 held, and where, in screen pixels.
		public static bool held;
		public static Vector3 mousePosition;
		internal static bool wasHeld;
		/// <summary>
		/// The button argument is ignored, so every button reads as the one the host sets; Unity
		/// checks the button asked for.
		/// </summary>
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonDown(int button) { return held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return !held && wasHeld; }
	}

	// An orthographic camera at the origin that shows 10 world units of height.
	public class Camera
	{
		public static Camera main = new Camera();
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = 10f / Screen.height;
			return new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		internal static bool loading;
		/// <summary>
		/// This only flags a reload, which Engine.Step runs at the end of the frame. The level
		/// number is ignored and loadedLevel is left unchanged, whereas Unity loads the scene with
		/// that index.
		/// </summary>
		public static void LoadLevel(int level) { loading = true; }
	}

	public class HideInInspector : Attribute { }

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class Object
	{
		public string name;
		internal bool destroyed;
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }
		/// <summary>
		/// The object reads as false at once here, while Unity delays the destruction until after
		/// the current Update loop.
		/// </summary>
		public static void Destroy(Object o) { o.destroyed = true; }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject o = (GameObject)original;
			GameObject copy = new GameObject(o.name + "(Clone)") { tag = o.tag, activeSelf = o.activeSelf };
			copy.components = o.components.Select(c => c.CopyTo(copy)).ToList();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();
		// A prefab is kept out of the scene: it gets no calls and Find does not see it.
		public GameObject(string name, bool prefab = false)
		{
			this.name = name;
			AddComponent<Transform>();
			if (!prefab) Engine.scene.Add(this);
		}
		public T AddComponent<T>() where T : Component, new() { T c = new T(); c.gameObject = this; components.Add(c); return c; }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public void SetActive(bool value) { activeSelf = value; }
		public static GameObject Find(string name) { return Engine.scene.FirstOrDefault(o => o && o.activeSelf && o.name == name); }
		public Transform transform { get { return GetComponent<Transform>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		internal Component CopyTo(GameObject owner) { Component c = (Component)MemberwiseClone(); c.gameObject = owner; return c; }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 position, localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	// A sprite one unit across, scaled by the transform.
	public class Renderer : Component
	{
		public Bounds bounds { get { Vector3 s = transform.localScale; return new Bounds { size = s, extents = new Vector3(s.x / 2, s.y / 2, s.z / 2) }; } }
	}

	public class GUIText : Component
	{
		public string text = "";
		public int fontSize;
	}

	// The engine's part: the scene, a frame of 1/50 s, and loading a level with the host's builder.
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();
		static Action build;
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

		public static void Load(Action level)
		{
			build = level;
			scene.ForEach(o => o.destroyed = true);
			scene.Clear();
			touching.Clear();
			level();
		}

		public static void Step()
		{
			List<MonoBehaviour> fresh;
			while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
				fresh.ForEach(b => { b.started = true; Call(b, "Start"); });
			Behaviours().ForEach(b => Call(b, "FixedUpdate"));
			Physics();
			Behaviours().ForEach(b => Call(b, "Update"));
			Input.wasHeld = Input.held;
			if (Application.loading)
			{
				Application.loading = false;
				Load(build);
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			return scene.Where(o => o && o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Call(MonoBehaviour b, string method, params object[] args)
		{
			if (b.gameObject && b.gameObject.activeSelf)
				b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
		}

		static void Hit(GameObject o, GameObject other)
		{
			o.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, "OnCollisionEnter2D", new Collision2D { gameObject = other }));
		}

		// Moves each body by its velocity and gravity, then tells both sides of each circle contact
		// that begins.
		static void Physics()
		{
			List<GameObject> bodies = scene.Where(o => o && o.activeSelf && o.rigidbody2D != null).ToList();
			foreach (GameObject o in bodies)
			{
				Rigidbody2D body = o.rigidbody2D;
				body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
				// Bodies pass through each other: a contact only sends OnCollisionEnter2D and
				// changes no velocity, unlike Unity's 2D physics.
				o.transform.position.x += body.velocity.x * Time.deltaTime;
				o.transform.position.y += body.velocity.y * Time.deltaTime;
			}
			for (int i = 0; i < bodies.Count; i++)
				for (int j = i + 1; j < bodies.Count; j++)
				{
					GameObject a = bodies[i], b = bodies[j];
					float dx = a.transform.position.x - b.transform.position.x, dy = a.transform.position.y - b.transform.position.y;
					if (Math.Sqrt(dx * dx + dy * dy) > a.renderer.bounds.extents.x + b.renderer.bounds.extents.x)
						touching.Remove((a, b));
					else if (a && b && touching.Add((a, b)))
					{
						Hit(a, b);
						Hit(b, a);
					}
				}
		}
	}
}
