// Stand-in for the Unity engine: the members that src/ and the start call, with a plain frame loop
// (Engine) that the start drives. No rendering, audio or physics engine behind it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }
		public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
		public override string ToString() { return "(" + x.ToString("0.###") + ", " + y.ToString("0.###") + ", " + z.ToString("0.###") + ")"; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
		public static Color cyan { get { return new Color(0, 1, 1, 1); } }
		public override string ToString() { return "RGBA(" + r.ToString("0.###") + ", " + g.ToString("0.###") + ", " + b.ToString("0.###") + ", " + a.ToString("0.###") + ")"; }
	}

	public static class Mathf { public static int FloorToInt(float f) { return (int)System.Math.Floor(f); } }
	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}
	/// <summary>
	/// Fixed at 0.02 s and writable; Unity's deltaTime is read-only and varies per frame.
	/// </summary>
	public static class Time { public static float deltaTime = 0.02f; }
	public static class Debug { public static void Log(object message) { System.Console.WriteLine(message); } }
	public static class Handheld { public static void Vibrate() { System.Console.WriteLine("vibrate"); } }

	public enum KeyCode { None, Escape }
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp;
		public static KeyCode key;
		/// <summary>
		/// True only in the frame the key is set, whereas Unity's GetKey stays true while the key
		/// is held.
		/// </summary>
		public static bool GetKey(KeyCode k) { return key == k; }
		/// <summary>
		/// Ignores the button number, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return mouseDown; }
		public static bool GetMouseButtonUp(int button) { return mouseUp; }
	}

	public struct Ray { public Vector3 origin; }
	public struct RaycastHit { public Collider collider; }
	public class Camera {
		public static Camera main = new Camera();
		public Ray ScreenPointToRay(Vector3 p) { return new Ray { origin = p }; }
		/// <summary>
		/// Returns the point unchanged; Unity converts screen pixels to world space.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
	}
	public static class Physics {
		/// <summary>
		/// Casts no ray: takes the enabled collider on an active object whose box, sized by
		/// localScale, holds x and y, lowest z first.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			Vector3 p = ray.origin;
			hit.collider = Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<Collider>()
				.Where(c => c.enabled && System.Math.Abs(p.x - c.transform.position.x) <= c.transform.localScale.x / 2
					&& System.Math.Abs(p.y - c.transform.position.y) <= c.transform.localScale.y / 2)
				.OrderBy(c => c.transform.position.z).FirstOrDefault();
			return hit.collider != null;
		}
	}

	public class GameObject {
		public string name;
		public bool activeSelf = true;
		public List<Component> components = new List<Component>();
		public Transform transform;
		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.objects.Add(this); }
		/// <summary>
		/// Only sets the flag; Unity runs Awake of newly active scripts inside SetActive, here it
		/// waits for the next frame.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component, new() { T c = new T(); c.gameObject = this; components.Add(c); return c; }
	}
	public class Component {
		public GameObject gameObject;
		public string name { get { return gameObject.name; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}
	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
	}
	public class Behaviour : Component { public bool enabled = true; }
	public class Collider : Behaviour { }
	public class Material { public Color color = new Color(1, 1, 1, 1); }
	public class Renderer : Component { public Material material = new Material(); }
	public class SpriteRenderer : Renderer { public Color color { get { return material.color; } set { material.color = value; } } }
	public class TextMesh : Component { public string text = ""; public Color color = new Color(1, 1, 1, 1); }
	public class ParticleSystem : Component {
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
	public class AudioClip { public string name; }
	public class AudioSource : Component {
		public float volume = 1;
		public void PlayOneShot(AudioClip clip) { System.Console.WriteLine("sound " + clip.name + " at volume " + volume.ToString("0.##")); }
	}
	public class WaitForSeconds { public float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine { routine = routine };
			if (c.Step()) coroutines.Add(c);
			return c;
		}
		internal void Call(string method) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, null);
		}
	}
	public class Coroutine {
		internal IEnumerator routine;
		internal double resumeAt;
		internal int frame;
		internal bool Step() {
			frame = Engine.frame;
			if (!routine.MoveNext()) return false;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			resumeAt = Engine.time + (wait == null ? 0 : wait.seconds) - 1e-6;
			return true;
		}
	}

	public static class Application {
		public static int loadedLevel;
		internal static object pending;
		public static void LoadLevel(int index) { pending = index; }
		public static void LoadLevel(string name) { pending = name; }
	}

	/// <summary>The engine's player loop: Awake, Start, Update, coroutines and tweens, then a pending scene load.</summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static double time;
		public static int frame;
		public static System.Action<object> Load;

		static List<MonoBehaviour> Live() {
			return objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		}
		static void Begin() {
			List<MonoBehaviour> live = Live();
			foreach (MonoBehaviour b in live.Where(b => !b.awoken)) { b.awoken = true; b.Call("Awake"); }
			foreach (MonoBehaviour b in live.Where(b => b.enabled && !b.started)) { b.started = true; b.Call("Start"); }
		}
		public static void Frame() {
			frame++;
			time += Time.deltaTime;
			Begin();
			foreach (MonoBehaviour b in Live().Where(b => b.started && b.enabled && b.gameObject.activeSelf)) b.Call("Update");
			foreach (MonoBehaviour b in Live())
				foreach (Coroutine c in b.coroutines.ToList())
					if (c.frame < frame && time >= c.resumeAt && b.gameObject.activeSelf && !c.Step()) b.coroutines.Remove(c);
			DG.Tweening.ShortcutExtensions.Step(Time.deltaTime);
			Input.mouseDown = Input.mouseUp = false;
			Input.key = KeyCode.None;
			object scene = Application.pending;
			Application.pending = null;
			if (scene != null) { Load(scene); Begin(); }
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour { }
}
