// Stand-in for the Unity engine: only what the game's scripts and the example's levels call, doing the engine's work plainly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {

	// The player loop: levels, frames, coroutines, typed input and the screen of the last frame.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static List<string> screen = new List<string>();
		public static bool quit;
		internal static HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static string click, key;
		internal static bool repaint;
		internal static int next;
		static Action<int> scenes;
		static List<IEnumerator> coroutines = new List<IEnumerator>();
		static TextWriter log;

		public static void Start(Action<int> levels) {
			scenes = levels;
			objects.Clear(); kept.Clear(); coroutines.Clear();
			quit = false;
			Load(0);
		}

		public static void Click(string name) { click = name; }

		public static void Press(string name) { key = name; }

		public static void Frame() {
			var behaviours = objects.SelectMany(o => o.parts).OfType<MonoBehaviour>().ToList();
			foreach (var b in behaviours.Where(b => !b.started)) {
				b.started = true;
				if (Call(b, "Start") is IEnumerator routine) Step(routine);
			}
			foreach (var b in behaviours) Call(b, "Update");
			if (click != null) Draw(behaviours, false);
			screen.Clear();
			Draw(behaviours, true);
			screen.AddRange(objects.Select(Shown).Where(s => s != null));
			foreach (var routine in coroutines.Where(r => !(r.Current is WWW w) || w.isDone).ToList()) {
				coroutines.Remove(routine);
				Step(routine);
			}
			click = key = null;
			if (next >= 0) Load(next);
		}

		public static void Log(object message) {
			log ??= new StreamWriter("Player.log") { AutoFlush = true };
			log.WriteLine(message);
		}

		// What the engine draws beside the GUI: GUITextures where they stand, and a renderer's picture.
		static string Shown(GameObject o) {
			var r = o.guiTexture?.pixelInset;
			if (r != null) return $"{o.name} {r.Value.x:F0},{r.Value.y:F0} {r.Value.width:F0}x{r.Value.height:F0}";
			return o.renderer?.material.mainTexture != null ? o.name + ": " + o.renderer.material.mainTexture.name : null;
		}

		static void Draw(List<MonoBehaviour> behaviours, bool paint) {
			repaint = paint;
			foreach (var b in behaviours) {
				GUI.angle = 0;
				Call(b, "OnGUI");
			}
		}

		static void Step(IEnumerator routine) {
			try {
				if (routine.MoveNext()) coroutines.Add(routine);
			} catch (Exception e) {
				Log(e);
			}
		}

		static object Call(MonoBehaviour b, string method) {
			try {
				return b.GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(b, null);
			} catch (Exception e) {
				Log(e.InnerException ?? e);
				return null;
			}
		}

		static void Load(int level) {
			next = -1;
			objects.RemoveAll(o => !kept.Contains(o));
			int first = objects.Count;
			Application.loadedLevel = level;
			scenes(level);
			foreach (var b in objects.Skip(first).SelectMany(o => o.parts).OfType<MonoBehaviour>().ToList()) {
				Call(b, "Awake");
				Call(b, "Main");
			}
		}
	}

	public class Object {
		public string name;

		public static void DontDestroyOnLoad(Object target) {
			Engine.kept.Add(target is Component c ? c.gameObject : (GameObject)target);
		}
	}

	public class GameObject : Object {
		public string tag;
		public Transform transform = new Transform();
		internal List<Component> parts = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public AudioSource audio => GetComponent<AudioSource>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public Renderer renderer => GetComponent<Renderer>();

		public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();

		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			parts.Add(c);
			return c;
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public AudioSource audio => gameObject.audio;
		public GUITexture guiTexture => gameObject.guiTexture;
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print(object message) { Engine.Log(message); }
	}

	// Position and the object's own axes; Translate and Rotate go along those axes, as Unity's default does.
	public class Transform {
		public Vector3 position;
		public Transform parent;
		public Vector3 right = new Vector3(1, 0, 0), up = new Vector3(0, 1, 0), forward = new Vector3(0, 0, 1);

		public void Translate(float x, float y, float z) { position = position + right * x + up * y + forward * z; }

		public void Rotate(float x, float y, float z) {
			Turn(ref forward, ref right, y);
			Turn(ref up, ref forward, x);
			Turn(ref right, ref up, z);
		}

		public void LookAt(Vector3 target) { forward = (target - position).normalized; }

		static void Turn(ref Vector3 a, ref Vector3 b, float degrees) {
			float r = degrees * (float)Math.PI / 180, c = (float)Math.Cos(r), s = (float)Math.Sin(r);
			var turned = a * c + b * s;
			b = b * c - a * s;
			a = turned;
		}
	}

	public class Camera : Behaviour {
		public static Camera main => GameObject.Find("Main Camera")?.GetComponent<Camera>();
	}

	public class AudioSource : Behaviour {
		public float pitch = 1;

		public void Play() { Console.WriteLine("sound: " + gameObject.name); }

		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Material {
		public Texture mainTexture;
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Font : Object { }

	public class AudioClip : Object { }

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public Vector3 normalized => this * (1 / (float)Math.Sqrt(x * x + y * y + z * z));

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class RectOffset {
		public int top, bottom, left, right;
	}

	public struct Color {
		public float r, g, b, a;
		public static Color black => new Color(0, 0, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
	}

	public enum FontStyle { Normal, Bold }

	public enum TextAnchor { UpperLeft, UpperCenter, MiddleCenter }

	public enum KeyCode { Escape }

	public class GUIStyle {
		public int fontSize;
		public FontStyle fontStyle;
		public Font font;
		public TextAnchor alignment;
		public bool stretchWidth, stretchHeight;
		public Vector2 contentOffset;
		public RectOffset padding = new RectOffset();
	}

	public class GUISkin {
		public GUIStyle box = new GUIStyle(), button = new GUIStyle();
	}

	// Each Box, Button and DrawTexture of the repaint is a line of the screen; a Button answers the click in the event pass before it.
	public static class GUI {
		public static Color color, backgroundColor;
		public static int depth;
		public static GUISkin skin = new GUISkin();
		internal static float angle;

		public static void Box(Rect position, string text) { if (Engine.repaint) Engine.screen.Add(text); }

		public static void Box(Rect position, Texture image) { Box(position, image?.name); }

		public static void DrawTexture(Rect position, Texture image) { Box(position, image?.name + (angle != 0 ? " turned " + angle : "")); }

		public static bool Button(Rect position, string text) {
			if (Engine.repaint) {
				Engine.screen.Add("[" + text + "]");
				return false;
			}
			if (Engine.click != text) return false;
			Engine.click = null;
			return true;
		}

		public static bool Button(Rect position, Texture image) => Button(position, image?.name);
	}

	public static class GUIUtility {
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUI.angle += angle; }
	}

	public static class Screen {
		public const int width = 800, height = 480;
	}

	public static class Time {
		public const float deltaTime = 0.02f;
	}

	public static class Input {
		public static bool GetKeyDown(string name) => Engine.key == name;

		public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLower());
	}

	public static class Handheld {
		public static void Vibrate() { Console.WriteLine("vibrate"); }
	}

	public static class Application {
		public static int loadedLevel;

		public static void LoadLevel(int level) { Engine.next = level; }

		public static void Quit() { Engine.quit = true; }

		public static void OpenURL(string url) { Console.WriteLine("open " + url); }
	}

	// Kept in a file: Save writes it, Open reads it back when the game starts again.
	public static class PlayerPrefs {
		static string file;
		static Dictionary<string, string> prefs;

		public static void Open(string path) {
			file = path;
			prefs = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static int GetInt(string key) => HasKey(key) ? int.Parse(prefs[key]) : 0;
		public static string GetString(string key) => HasKey(key) ? prefs[key] : "";
		public static void SetInt(string key, int value) { prefs[key] = "" + value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void Save() { File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value)); }
	}

	// Downloads with HttpClient, so http_proxy applies; on failure its text is empty.
	public class WWW {
		readonly string url;
		readonly Task<byte[]> download;

		public WWW(string url) {
			this.url = url;
			download = Task.Run(() => new HttpClient().GetByteArrayAsync(url));
		}

		public bool isDone => download.IsCompleted;
		public string text => Encoding.UTF8.GetString(download.IsCompletedSuccessfully ? download.Result : new byte[0]);
		public Texture2D texture => new Texture2D { name = url };
	}
}
