// Stand-in for the Unity 4 engine (not the engine itself): only the members the game's scripts call,
// doing the real work, plus Host, the part a host program uses to build scenes and run frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be cloned here; any other Object throws an
			// InvalidCastException, where Unity clones any Object. Components are copied with
			// MemberwiseClone, so a clone shares its reference fields with the source. No Awake
			// runs on the clone, unlike Unity.
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
			clone.components.Clear();
			foreach (Component c in source.components) {
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		/// <summary>
		/// A destroyed component is only flagged at the end of the frame when its time comes. It
		/// stays in its object's component list, and GetComponent still returns it, where Unity
		/// removes it.
		/// </summary>
		public static void Destroy(Object obj, float t) =>
			Host.Dying[obj] = Math.Min(Host.time + t, Host.Dying.GetValueOrDefault(obj, float.MaxValue));
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Host.Objects.Add(this);
		}

		public Transform transform => GetComponent<Transform>();
		public void SetActive(bool value) => active = value;
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			// Awake is not called here, unlike Unity, which calls it at once. A script's Start
			// runs in the next Host.Frame.
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			// The options argument is ignored. With RequireReceiver, Unity logs an error when no
			// component has the method; this stub says nothing.
			foreach (Component c in components.ToArray()) Host.Call(c, methodName);
		}

		public static GameObject Find(string name) => Host.Live.FirstOrDefault(o => o.name == name);
		/// <summary>
		/// Any tag string is accepted, while Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Host.Live.FirstOrDefault(o => o.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live.Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine("sound " + clip.name);
	}

	public class Animation : Behaviour {
		public string playing;
		/// <summary>
		/// The switch is instant and fadeLength is ignored, where Unity blends over that time. Any
		/// name is stored, even one with no clip.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) => playing = animation;
	}

	public class AudioClip : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class GUISkin : Object {
		public GUIStyle[] customStyles;
	}

	public class GUIStyle {
		public string name;
	}

	public enum KeyCode { Escape = 27 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? new Vector3(x / magnitude, y / magnitude, z / magnitude) : zero;
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float m = d.magnitude;
			if (m <= maxDistanceDelta || m == 0) return target;
			return new Vector3(current.x + d.x / m * maxDistanceDelta, current.y + d.y / m * maxDistanceDelta, current.z + d.z / m * maxDistanceDelta);
		}

		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		// Yaw about y, then pitch about x, with y as the up direction.
		public static Quaternion LookRotation(Vector3 forward) {
			Vector3 f = forward.normalized;
			double yaw = Math.Atan2(f.x, f.z) / 2, pitch = -Math.Asin(f.y) / 2;
			return new Quaternion((float)(Math.Cos(yaw) * Math.Sin(pitch)), (float)(Math.Sin(yaw) * Math.Cos(pitch)),
				(float)(-Math.Sin(yaw) * Math.Sin(pitch)), (float)(Math.Cos(yaw) * Math.Cos(pitch)));
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
			t = Math.Clamp(t, 0, 1);
			float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
			Quaternion q = new Quaternion(a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t, a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t);
			float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}
	}

	public struct Matrix4x4 {
		float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23;
		internal static Matrix4x4 identity => TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));

		public static Matrix4x4 TRS(Vector3 t, Quaternion q, Vector3 s) {
			float x = q.x, y = q.y, z = q.z, w = q.w;
			return new Matrix4x4 {
				m00 = (1 - 2 * (y * y + z * z)) * s.x, m01 = 2 * (x * y - z * w) * s.y, m02 = 2 * (x * z + y * w) * s.z, m03 = t.x,
				m10 = 2 * (x * y + z * w) * s.x, m11 = (1 - 2 * (x * x + z * z)) * s.y, m12 = 2 * (y * z - x * w) * s.z, m13 = t.y,
				m20 = 2 * (x * z - y * w) * s.x, m21 = 2 * (y * z + x * w) * s.y, m22 = (1 - 2 * (x * x + y * y)) * s.z, m23 = t.z,
			};
		}

		internal Vector3 MultiplyPoint(Vector3 p) => new Vector3(m00 * p.x + m01 * p.y + m02 * p.z + m03,
			m10 * p.x + m11 * p.y + m12 * p.z + m13, m20 * p.x + m21 * p.y + m22 * p.z + m23);
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() => $"({x:0.#}, {y:0.#}, {width:0.#}, {height:0.#})";
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public static class Mathf {
		public static float Round(float f) => (float)Math.Round(f);
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen {
		/// <summary>
		/// A fixed 1280 by 800, where Unity gives the size of the actual screen or window.
		/// </summary>
		public static int width => 1280;
		public static int height => 800;
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key) => Host.Key == key;
	}

	public static class Debug {
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public static class Resources {
		/// <summary>
		/// The type argument is ignored and the path is looked up in Host.Prefabs. Unity loads from
		/// a Resources folder and returns only an object of that type.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) => Host.Prefabs.GetValueOrDefault(path);
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(int index) => Load(index, index.ToString());
		public static void LoadLevel(string name) => Load(Array.IndexOf(Host.Scenes, name), name);

		static void Load(int index, string level) {
			if (index >= 0 && index < Host.Scenes.Length) Host.pending = index;
			else Console.Error.WriteLine($"Level '{level}' couldn't be loaded because it has not been added to the build settings.");
		}

		public static void Quit() {
			Host.Quit = true;
			Console.WriteLine("quit");
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory and Host.Start clears them, where Unity keeps them between
		/// runs.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) => values.GetValueOrDefault(key) is int i ? i : 0;
		public static string GetString(string key) => values.GetValueOrDefault(key) as string ?? "";
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);

		static void Set(string key, object value) {
			if (!value.Equals(values.GetValueOrDefault(key))) Console.WriteLine($"pref {key}={value}");
			values[key] = value;
		}
	}

	public static class GUI {
		public static Matrix4x4 matrix;
		public static GUISkin skin;

		public static void Label(Rect position, string text, GUIStyle style) => Draw("label", position, text);
		public static void DrawTexture(Rect position, Texture image) => Draw("texture", position, image?.name);
		public static bool Button(Rect position, string text) => Press(position, text);
		public static bool Button(Rect position, string text, GUIStyle style) => Press(position, text != "" ? text : style?.name);
		public static bool Button(Rect position, Texture image, GUIStyle style) => Press(position, image ? image.name : style?.name);

		static Rect Draw(string kind, Rect position, string text) {
			Vector3 a = matrix.MultiplyPoint(new Vector3(position.x, position.y, 0));
			Vector3 b = matrix.MultiplyPoint(new Vector3(position.x + position.width, position.y + position.height, 0));
			Rect screen = new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
			Host.Drawn.Add(new Drawing { kind = kind, rect = screen, text = text });
			return screen;
		}

		static bool Press(Rect position, string text) {
			Rect r = Draw("button", position, text);
			if (Host.Click is not var (x, y) || x < r.x || y < r.y || x >= r.x + r.width || y >= r.y + r.height) return false;
			Host.Click = null;
			return true;
		}
	}

	public static class Gizmos {
		public static Color color;
		/// <summary>
		/// Unity draws gizmos only in the editor. Here Host.Frame calls OnDrawGizmos on every
		/// running script each frame, and each sphere becomes a drawing.
		/// </summary>
		public static void DrawSphere(Vector3 center, float radius) =>
			Host.Drawn.Add(new Drawing { kind = "gizmo", text = $"sphere at {center} radius {radius} {color}" });
	}

	/// <summary>One thing drawn in the last frame, for the host.</summary>
	public class Drawing {
		public string kind, text;
		public Rect rect;
		public override string ToString() => kind == "gizmo" ? $"{kind} {text}" : $"{kind} {rect} {text}";
	}

	/// <summary>
	/// Not engine API: what the host program sets and reads. The build settings' scene names and the
	/// call that builds a scene, the Resources prefabs, the scene's objects, what the last frame drew,
	/// the click and key for the next frame, and whether the game has quit.
	/// </summary>
	public static class Host {
		public static string[] Scenes;
		public static Action<int> Build;
		public static readonly Dictionary<string, Object> Prefabs = new Dictionary<string, Object>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static readonly List<Drawing> Drawn = new List<Drawing>();
		public static (float x, float y)? Click;
		public static KeyCode? Key;
		public static bool Quit;
		internal static float time;
		internal static int? pending;
		internal static readonly Dictionary<Object, float> Dying = new Dictionary<Object, float>();
		internal static IEnumerable<GameObject> Live => Objects.Where(o => o.active);

		/// <summary>A new run: nothing stored, no scene, no prefabs.</summary>
		public static void Start(string[] scenes, Action<int> build) {
			Scenes = scenes;
			Build = build;
			PlayerPrefs.values.Clear();
			Prefabs.Clear();
			Objects.Clear();
			Dying.Clear();
			Click = null;
			Key = null;
			Quit = false;
			pending = null;
			Time.timeScale = 1;
		}

		/// <summary>Drops the scene's objects and has the host build the scene with that index.</summary>
		public static void Load(int index) {
			foreach (GameObject o in Objects) o.destroyed = true;
			Objects.Clear();
			Dying.Clear();
			Application.loadedLevel = index;
			Application.loadedLevelName = Scenes[index];
			Console.WriteLine($"load {index} {Scenes[index]}");
			Build(index);
		}

		public static void Frame(float step) {
			Time.deltaTime = step * Time.timeScale;
			time += Time.deltaTime;
			Drawn.Clear();
			List<MonoBehaviour> scripts = Live.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour s in scripts.Where(s => !s.started && Runs(s))) {
				s.started = true;
				Call(s, "Start");
			}
			foreach (string method in new[] { "Update", "OnGUI", "OnDrawGizmos" }) {
				foreach (MonoBehaviour s in scripts.Where(s => s.started && Runs(s))) {
					if (method == "OnGUI") {
						GUI.matrix = Matrix4x4.identity;
						GUI.skin = null;
					}
					Call(s, method);
				}
			}
			Click = null;
			Key = null;
			foreach (Object dead in Dying.Where(d => d.Value <= time).Select(d => d.Key).ToList()) {
				Dying.Remove(dead);
				dead.destroyed = true;
				Objects.Remove(dead as GameObject);
			}
			if (pending is int next) {
				pending = null;
				Load(next);
			}
		}

		static bool Runs(MonoBehaviour s) => s.enabled && s.gameObject.active && s.gameObject;

		// Finds the method by name, private ones and a base class's included, as the engine does.
		internal static void Call(object target, string method) {
			for (Type t = target.GetType(); t != null; t = t.BaseType) {
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m == null) continue;
				try { m.Invoke(target, null); }
				catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
				return;
			}
		}
	}
}
