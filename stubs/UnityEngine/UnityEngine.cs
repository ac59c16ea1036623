// A plain stand-in for the Unity engine, which no registry serves: only the members that the scripts
// in src/ and the example call, and Application.Frame, which sends the engine's messages for one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero = new Vector3(0, 0, 0);

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float d = Distance(current, target);
			return d <= maxDistanceDelta ? target : Lerp(current, target, maxDistanceDelta / d);
		}

		public override string ToString () { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Color {
		public float r, g, b, a;
		public static Color white = new Color(1, 1, 1, 1);

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color Lerp (Color x, Color y, float t)
		{
			return new Color(Mathf.Lerp(x.r, y.r, t), Mathf.Lerp(x.g, y.g, t), Mathf.Lerp(x.b, y.b, t), Mathf.Lerp(x.a, y.a, t));
		}
	}

	public struct Ray {
		public Vector3 origin;
	}

	// Only the box's text is kept, so its place is not.
	public struct Rect {
		public Rect (float x, float y, float width, float height) { }
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
	}

	public static class Time {
		public static float time;
		public static float deltaTime = 1f / 60;
	}

	// The screen the camera maps to, as in Camera below.
	public static class Screen {
		public static int height = 600;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class Input {
		public static Vector3 mousePosition;
		// Buttons held now (set by the host) and at the end of the last frame.
		public static bool[] held = new bool[3];
		internal static bool[] wasHeld = new bool[3];

		public static bool GetMouseButton (int button) { return held[button]; }
		public static bool GetMouseButtonDown (int button) { return held[button] && !wasHeld[button]; }
		public static bool GetMouseButtonUp (int button) { return !held[button] && wasHeld[button]; }
	}

	public class GUISkin {
	}

	public static class GUI {
		public static GUISkin skin;
		// Texts of the boxes drawn this frame, in place of a screen.
		public static List<string> boxes = new List<string>();

		public static void Box (Rect position, string text) { boxes.Add(text); }
	}

	public class GameObject {
		public static List<GameObject> all = new List<GameObject>();
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		public List<Component> components = new List<Component>();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject[] FindGameObjectsWithTag (string tag) { return all.Where(o => o.tag == tag).ToArray(); }
	}

	public class Component {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component, IEnumerable {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		private List<Transform> children = new List<Transform>();

		public Transform parent { set { value.children.Add(this); } }

		public IEnumerator GetEnumerator () { return children.GetEnumerator(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class Animator : Component {
		private Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat (string name, float value) { floats[name] = value; }
		public float GetFloat (string name) { return floats.GetValueOrDefault(name); }
	}

	public class AudioSource : Behaviour {
	}

	public class Material {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer {
	}

	public class Collider2D : Component {
		// A box of this width and height, centred on the object.
		public Vector3 size = new Vector3(1, 1, 0);
		public bool isTrigger;
		internal List<Collider2D> touching = new List<Collider2D>();

		internal bool Overlaps (Vector3 point, Vector3 extent)
		{
			Vector3 p = transform.position;
			return Math.Abs(point.x - p.x) * 2 < size.x + extent.x && Math.Abs(point.y - p.y) * 2 < size.y + extent.y;
		}
	}

	public class Camera : Behaviour {
		public float orthographicSize = 3;

		public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera")[0].GetComponent<Camera>(); } }

		// The screen is 800 x 600 pixels, origin at the bottom left; its height shows 2 * orthographicSize.
		public Ray ScreenPointToRay (Vector3 position)
		{
			Vector3 c = transform.position;
			float unit = orthographicSize / 300;
			return new Ray { origin = new Vector3(c.x + (position.x - 400) * unit, c.y + (position.y - 300) * unit, c.z) };
		}

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 c = transform.position;
			float pixels = 300 / orthographicSize;
			return new Vector3(400 + (position.x - c.x) * pixels, 300 + (position.y - c.y) * pixels, position.z - c.z);
		}
	}

	public static class Application {
		// The scenes' builders by build index, registered by the host.
		public static Action[] levels;
		public static int loadedLevel = -1;
		public static bool quitRequested;
		private static int levelToLoad = -1;
		private static bool inFrame;
		private static GameObject hovered;

		public static void Quit () { quitRequested = true; }

		// Called by a script, the load waits for the end of the frame; called by the host, it is done at once.
		public static void LoadLevel (int index)
		{
			levelToLoad = index;
			if (!inFrame)
				Load();
		}

		/// <summary>
		/// Runs one frame in the engine's order: Start, triggers, mouse events, Update, OnGUI, then a
		/// pending level load.
		/// </summary>
		public static void Frame ()
		{
			inFrame = true;
			Time.time += Time.deltaTime;
			ForEachEnabled(null);
			foreach (Collider2D trigger in Colliders().Where(c => c.isTrigger))
			{
				foreach (Collider2D other in Colliders().Where(c => !c.isTrigger && c.gameObject != trigger.gameObject))
				{
					bool overlaps = trigger.Overlaps(other.transform.position, other.size);
					if (overlaps == trigger.touching.Contains(other))
						continue;
					if (overlaps)
						trigger.touching.Add(other);
					else
						trigger.touching.Remove(other);
					Send(trigger.gameObject, overlaps ? "OnTriggerEnter2D" : "OnTriggerExit2D", other);
				}
			}

			Vector3 pointer = Camera.main.ScreenPointToRay(Input.mousePosition).origin;
			Collider2D hit = Colliders().FirstOrDefault(c => c.Overlaps(pointer, Vector3.zero));
			GameObject now = hit == null ? null : hit.gameObject;
			if (now != hovered)
			{
				if (hovered != null)
					Send(hovered, "OnMouseExit");
				if (now != null)
					Send(now, "OnMouseEnter");
				hovered = now;
			}
			if (now != null)
			{
				Send(now, "OnMouseOver");
				if (Input.GetMouseButtonDown(0))
					Send(now, "OnMouseDown");
			}

			ForEachEnabled("Update");
			GUI.boxes.Clear();
			ForEachEnabled("OnGUI");
			Input.held.CopyTo(Input.wasHeld, 0);
			inFrame = false;
			if (levelToLoad >= 0)
				Load();
		}

		private static void Load ()
		{
			GameObject.all.Clear();
			hovered = null;
			levels[levelToLoad]();
			loadedLevel = levelToLoad;
			levelToLoad = -1;
		}

		private static IEnumerable<Collider2D> Colliders ()
		{
			return GameObject.all.ToArray().SelectMany(o => o.components.OfType<Collider2D>());
		}

		// A script enabled during the frame still gets its Start before its first message.
		private static void ForEachEnabled (string message)
		{
			foreach (MonoBehaviour b in GameObject.all.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()))
			{
				if (!b.enabled)
					continue;
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
				if (message != null)
					Call(b, message);
			}
		}

		// Messages reach every script of the object, enabled or not, as the engine sends them.
		private static void Send (GameObject o, string message, params object[] args)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
				Call(b, message, args);
		}

		private static void Call (MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(b, method.GetParameters().Length == 0 ? null : args);
		}
	}
}
