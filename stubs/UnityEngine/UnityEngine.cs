// A plain stand-in for the Unity engine, not the engine itself: only the members that the game's
// scripts, the example and the tests call. It runs the frame loop for real (Start, Update, OnGUI,
// trigger overlaps, invokes, coroutines, Instantiate/Destroy, scene loads at the end of a frame),
// records what GUI draws, and reports each sound's clip name on the program's output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>Clones the original's object with its components and their field values.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = ((Component)original).gameObject;
			GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
			clone.components.Clear();
			foreach (Component part in source.components) {
				Component copy = (Component)part.MemberwiseClone();
				copy.gameObject = clone;
				if (copy is MonoBehaviour behaviour) behaviour.started = false;
				if (copy is Renderer renderer) renderer.material = new Material { color = renderer.material.color };
				clone.components.Add(copy);
			}
			clone.transform.position = position;
			// Unity applies whatever rotation is passed. This stub ignores the argument and always
			// sets no turn.
			clone.transform.turned = 0; // the identity rotation, the only one the game passes
			Host.objects.Add(clone);
			return clone.components[source.components.IndexOf((Component)original)];
		}

		public static void Destroy(GameObject obj) { Host.doomed.Add(obj); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent(typeof(Transform));
		}

		public Transform transform => GetComponent<Transform>();

		public Component AddComponent(Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
			Component part = (Component)Activator.CreateInstance(type);
			part.gameObject = this;
			components.Add(part);
			return part;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.GetComponent<Renderer>();
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
	}

	public class MonoBehaviour : Component {
		internal bool started;

		/// <summary>
		/// Unity's print logs through Debug.Log, while this stub writes to standard error.
		/// </summary>
		public static void print(object message) { Console.Error.WriteLine(message); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			MethodInfo method = Host.Message(this, methodName);
			Action run = null;
			run = () => {
				method.Invoke(this, null);
				Host.timers.Add((this, Time.timeSinceLevelLoad + repeatRate, run));
			};
			Host.timers.Add((this, Time.timeSinceLevelLoad + time, run));
		}

		/// <summary>Runs the routine to its first yield at once, then on game time.</summary>
		public void StartCoroutine(IEnumerator routine) {
			if (!routine.MoveNext()) return;
			float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
			Host.timers.Add((this, Time.timeSinceLevelLoad + wait, () => StartCoroutine(routine)));
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute {
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal float turned; // degrees about the up axis, the only axis the game turns about

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) {
			double a = turned * Math.PI / 180;
			position = new Vector3(position.x + (float)(translation.x * Math.Cos(a) + translation.z * Math.Sin(a)),
				position.y + translation.y, position.z + (float)(translation.z * Math.Cos(a) - translation.x * Math.Sin(a)));
		}

		/// <summary>
		/// Only the y angle is used; Unity also rotates about the x and z axes.
		/// </summary>
		public void Rotate(Vector3 eulerAngles) { turned += eulerAngles.y; }
	}

	/// <summary>A box the size of the object's scale; it touches other colliders' boxes.</summary>
	public class Collider : Component { }

	public class Renderer : Component {
		public Material material = new Material();
		/// <summary>
		/// Unity gives a world-space box with a centre. Here only the size is set, taken from
		/// localScale.
		/// </summary>
		public Bounds bounds => new Bounds { size = transform.localScale };
	}

	public class Material {
		public Color color = Color.white;
	}

	public struct Bounds {
		public Vector3 size;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public AudioClip clip;
		public void Play() { Console.WriteLine("sound: " + clip.name); }
	}

	public class Camera : Component {
		public float orthographicSize = 5;
		/// <summary>
		/// Unity's Camera.main returns the first enabled camera tagged MainCamera. This stub
		/// ignores the tag.
		/// </summary>
		public static Camera main => Host.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color yellow => new Color(1f, 0.92f, 0.016f, 1f);
		public static Color green => new Color(0f, 1f, 0f, 1f);
		public static Color red => new Color(1f, 0f, 0f, 1f);
		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color black => new Color(0f, 0f, 0f, 1f);
		public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		public static bool operator !=(Color x, Color y) => !(x == y);
		public override bool Equals(object other) => other is Color c && this == c;
		public override int GetHashCode() => (r, g, b, a).GetHashCode();
		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	/// <summary>Where a GUI call draws; the recorded frame keeps only what is drawn, not where.</summary>
	public struct Rect {
		public Rect(float x, float y, float width, float height) { }
	}

	public static class Mathf {
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int seed { set { random = new System.Random(value); } }
		/// <summary>From min up to, not including, max.</summary>
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time {
		/// <summary>
		/// Unity's deltaTime varies from frame to frame, but this stub fixes it at 0.02 s.
		/// </summary>
		public static float deltaTime => 0.02f;
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Screen {
		/// <summary>
		/// Unity reports the real screen size, while this stub returns fixed values.
		/// </summary>
		public static int width => 1024;
		public static int height => 768;
	}

	public static class Input {
		internal static string[] held = new string[0];
		internal static bool pressed;
		public static bool GetKeyDown(string name) => pressed && held.Contains(name);
		/// <summary>"Horizontal" from a/d and the left/right arrows, "Vertical" from s/w and down/up.</summary>
		public static float GetAxis(string axisName) => axisName == "Horizontal"
			? Key("d", "right") - Key("a", "left") : Key("w", "up") - Key("s", "down");
		/// <summary>
		/// The axis jumps straight to 1 or 0. Unity's default keyboard axes ramp over several
		/// frames.
		/// </summary>
		static float Key(string letter, string arrow) => held.Contains(letter) || held.Contains(arrow) ? 1 : 0;
	}

	public static class Application {
		public static string loadedLevelName;
		public static void LoadLevel(string name) { Host.next = name; }
		public static void Quit() { Host.quit = true; }
	}

	public class GUIStyle {
		public string name;
		public int fontSize;
	}

	public class GUISkin : Object {
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle[] customStyles = new GUIStyle[0];
		public GUIStyle GetStyle(string styleName) => Array.Find(customStyles, s => s.name == styleName);
	}

	/// <summary>What one GUI call drew: "box" or "label", its text, its colour and style.</summary>
	public record Drawn(string kind, string text, Color color, string style);

	public static class GUI {
		public static GUISkin skin;
		public static Color color = Color.white, backgroundColor = Color.white;
		public static void Box(Rect position, string text) { Host.drawn.Add(new Drawn("box", text, backgroundColor, "box")); }
		public static void Label(Rect position, string text) { Label(position, text, skin.label); }
		public static void Label(Rect position, string text, GUIStyle style) { Host.drawn.Add(new Drawn("label", text, color, style.name)); }
	}

	/// <summary>The host's side: the scenes, the loaded scene's objects, and the frames.</summary>
	public static class Host {
		public static Dictionary<string, Func<GameObject[]>> scenes = new Dictionary<string, Func<GameObject[]>>();
		public static List<GameObject> objects = new List<GameObject>();
		public static List<Drawn> drawn = new List<Drawn>();
		public static bool quit;
		internal static string next;
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static List<(MonoBehaviour owner, float at, Action run)> timers = new List<(MonoBehaviour, float, Action)>();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

		public static void Load(string name) {
			objects = scenes[name]().ToList();
			timers.Clear();
			touching.Clear();
			drawn.Clear();
			next = null;
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
		}

		/// <summary>Runs frames with the named keys pressed at the first and held to the last.</summary>
		public static void Run(int frames, params string[] keys) {
			Input.held = keys;
			for (int i = 0; i < frames && !quit; i++) {
				Input.pressed = i == 0;
				Frame();
			}
			Input.held = new string[0];
		}

		static void Frame() {
			Time.timeSinceLevelLoad += Time.deltaTime;
			while (Behaviours().FirstOrDefault(b => !b.started) is MonoBehaviour fresh) {
				fresh.started = true;
				Message(fresh, "Start")?.Invoke(fresh, null);
			}
			HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)>();
			List<GameObject> bodies = objects.Where(o => o.GetComponent<Collider>() != null).ToList();
			foreach (GameObject a in bodies)
				foreach (GameObject b in bodies)
					if (a != b && Overlap(a.transform, b.transform) && now.Add((a, b)) && !touching.Contains((a, b)))
						foreach (MonoBehaviour m in a.components.OfType<MonoBehaviour>().ToList())
							Message(m, "OnTriggerEnter")?.Invoke(m, new object[] { b.GetComponent<Collider>() });
			touching = now;
			Send("Update");
			foreach (var timer in timers.Where(t => t.at <= Time.timeSinceLevelLoad).ToList()) {
				timers.Remove(timer);
				timer.run();
			}
			drawn.Clear();
			Send("OnGUI");
			foreach (GameObject o in doomed) {
				objects.Remove(o);
				timers.RemoveAll(t => t.owner.gameObject == o);
			}
			doomed.Clear();
			if (next != null) Load(next);
		}

		static IEnumerable<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>());

		static void Send(string message) {
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started).ToList())
				Message(b, message)?.Invoke(b, null);
		}

		internal static MethodInfo Message(MonoBehaviour b, string name) =>
			b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

		static bool Overlap(Transform a, Transform b) => Near(a.position.x - b.position.x, a.localScale.x + b.localScale.x)
			&& Near(a.position.y - b.position.y, a.localScale.y + b.localScale.y) && Near(a.position.z - b.position.z, a.localScale.z + b.localScale.z);

		static bool Near(float distance, float sizes) => Math.Abs(distance) * 2 < sizes;
	}
}
