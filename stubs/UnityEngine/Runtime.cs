// Stand-in for the game engine's runtime: the scene and frame loop (Awake, Start, Update,
// coroutines, repeated calls, OnGUI), time, screen, input fed by the host, the immediate-mode GUI
// recorded for the host to show and click, player preferences kept in a file, web requests,
// URLs and logging. Not the engine: just what the game's scripts call, run frame by frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	/// <summary>What the host drives: scenes, frames and the input of the next frame.</summary>
	public static class Runtime
	{
		public const float FrameStep = 1f / 60f;

		/// <summary>The loaded scene's objects, in the order they were made.</summary>
		public static readonly List<GameObject> Scene = new List<GameObject>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static readonly List<Invoke> Invokes = new List<Invoke>();

		/// <summary>Gives the composition of a scene by name, or null for an unknown name.</summary>
		public static Func<string, Action> Compositions = name => null;
		public static string LoadedLevel = "";
		public static bool Editor;
		public static float GameTime;
		internal static string pendingLevel;

		public static readonly List<string> OpenedUrls = new List<string>();
		/// <summary>The GUI boxes, labels and buttons of the last frame's OnGUI.</summary>
		public static readonly List<Drawn> Drawn = new List<Drawn>();

		public static Touch[] Touches = new Touch[0];
		public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
		/// <summary>A click for the next frame's GUI buttons, in pixels from the top left.</summary>
		public static Vector2? Click;
		internal static bool mouseDown, mouseUp;
		internal static Vector3 mousePosition;
		private static GameObject mouseTarget;

		internal class Invoke
		{
			public MonoBehaviour owner;
			public string method;
			public float due, rate;
		}

		/// <summary>Starts the engine afresh: normal time, no input, preferences read again.</summary>
		public static void Boot(bool editor, Func<string, Action> compositions)
		{
			Editor = editor;
			Compositions = compositions;
			Time.timeScale = 1;
			GameTime = 0;
			pendingLevel = null;
			Touches = new Touch[0];
			KeysDown.Clear();
			Click = null;
			mouseDown = mouseUp = false;
			OpenedUrls.Clear();
			PlayerPrefs.Reload();
		}

		/// <summary>Makes the named scene current: the old one's scripts are told that they are
		/// destroyed, its objects are composed, then awoken.</summary>
		public static void Load(string name)
		{
			Action compose = Compositions(name);
			if (compose == null)
			{
				Console.WriteLine("unknown scene " + name + "; " + LoadedLevel + " stays");
				return;
			}
			foreach (MonoBehaviour b in Scripts()) b.Call("OnDestroy");
			Scene.Clear();
			Coroutines.Clear();
			Invokes.Clear();
			Drawn.Clear();
			LoadedLevel = name;
			compose();
			foreach (MonoBehaviour b in Scripts()) Awake(b);
			Console.WriteLine("scene " + name + " loaded");
		}

		/// <summary>The mouse goes down, or up, at a point in pixels from the bottom left.</summary>
		public static void Mouse(Vector2 position, bool down)
		{
			mousePosition = position;
			if (down) mouseDown = true; else mouseUp = true;
		}

		/// <summary>One frame: physics, mouse messages, Start and Update, animation, coroutines,
		/// repeated calls, OnGUI, then a requested scene change.</summary>
		public static void Frame()
		{
			float dt = Time.deltaTime;
			GameTime += dt;
			Physics.Step(dt);
			if (mouseDown)
			{
				mouseTarget = ObjectUnder(mousePosition);
				if (mouseTarget != null) Send(mouseTarget, "OnMouseDown");
			}
			if (mouseUp && mouseTarget != null) Send(mouseTarget, "OnMouseUp");
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour b in scripts)
				if (b.enabled && !b.started && Live(b)) { b.started = true; b.Call("Start"); }
			foreach (MonoBehaviour b in scripts)
				if (b.enabled && b.started && Live(b)) b.Call("Update");
			foreach (Animation a in Object.FindObjectsOfType(typeof(Animation)).Cast<Animation>()) a.Advance(dt);
			foreach (Coroutine c in Coroutines.ToList())
				if (Live(c.owner) && c.Ready) c.Step();
			Coroutines.RemoveAll(c => c.done || !Live(c.owner));
			foreach (Invoke i in Invokes.ToList())
				if (Live(i.owner) && GameTime >= i.due - 1e-4f) { i.due += i.rate; i.owner.Call(i.method); }
			Drawn.Clear();
			foreach (MonoBehaviour b in Scripts())
				if (b.enabled && b.started) b.Call("OnGUI");
			Touches = new Touch[0];
			KeysDown.Clear();
			Click = null;
			mouseDown = mouseUp = false;
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		internal static List<MonoBehaviour> Scripts() { return Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList(); }

		private static bool Live(MonoBehaviour b) { return b.gameObject != null && Scene.Contains(b.gameObject); }

		internal static void Awake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			b.Call("Awake");
		}

		/// <summary>Calls the named method on each script of the object; false when none has it.</summary>
		internal static bool Send(GameObject g, string method, params object[] args)
		{
			bool found = false;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				found |= b.Call(method, args);
			return found;
		}

		/// <summary>The topmost shown texture under the point, else the box that the main camera sees there.</summary>
		private static GameObject ObjectUnder(Vector3 position)
		{
			GUITexture top = Object.FindObjectsOfType(typeof(GUITexture)).Cast<GUITexture>()
				.Where(t => t.enabled && t.HitTest(position)).OrderBy(t => t.transform.position.z).LastOrDefault();
			if (top != null) return top.gameObject;
			RaycastHit hit;
			Camera cam = Camera.main;
			return cam != null && Physics.Raycast(cam.ScreenPointToRay(position), out hit) ? hit.collider.gameObject : null;
		}

		internal static bool Clicked(Rect r) { return Click.HasValue && r.Contains(Click.Value); }
	}

	/// <summary>One GUI call of a frame: kind, rectangle in pixels from the top left, text or texture name.</summary>
	public class Drawn
	{
		public string kind, text;
		public Rect rect;

		public override string ToString() { return kind + " " + rect + " \"" + text + "\""; }
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, Android }

	public enum ScreenOrientation { LandscapeLeft, LandscapeRight, Landscape = LandscapeLeft }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape }

	public struct Touch
	{
		/// <summary>In pixels from the bottom left.</summary>
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Application
	{
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Runtime.pendingLevel = name; }

		public static string loadedLevelName { get { return Runtime.LoadedLevel; } }

		public static RuntimePlatform platform { get { return Runtime.Editor ? RuntimePlatform.WindowsEditor : RuntimePlatform.Android; } }

		/// <summary>Recorded and printed; nothing is opened.</summary>
		public static void OpenURL(string url)
		{
			Runtime.OpenedUrls.Add(url);
			Console.WriteLine("URL opened: " + url);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;

		/// <summary>One frame's step times timeScale: 0 while the game is paused.</summary>
		public static float deltaTime { get { return Runtime.FrameStep * timeScale; } }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public static class Input
	{
		public static Touch[] touches { get { return (Touch[])Runtime.Touches.Clone(); } }
		public static int touchCount { get { return Runtime.Touches.Length; } }
		/// <summary>On the phone the first touch stands for the mouse.</summary>
		public static Vector3 mousePosition { get { return Runtime.Touches.Length > 0 ? (Vector3)Runtime.Touches[0].position : Runtime.mousePosition; } }

		public static bool GetKeyDown(KeyCode key) { return Runtime.KeysDown.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Runtime.mouseDown; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("Debug.Log: " + message); }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	/// <summary>Ints kept in memory, written to a file on Save and read back at the next start; the
	/// file is PLAYERPREFS_FILE, or playerprefs.txt in the working folder.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> prefs;

		private static string File { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

		private static Dictionary<string, int> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = System.IO.File.Exists(File)
						? System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
						: new Dictionary<string, int>();
				return prefs;
			}
		}

		internal static void Reload() { prefs = null; }

		public static int GetInt(string key) { int v; return Prefs.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void Save() { System.IO.File.WriteAllLines(File, Prefs.Select(p => p.Key + "=" + p.Value)); }
	}

	/// <summary>A real HTTP GET of its URL, done once it has answered or failed.</summary>
	public class WWW
	{
		private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		private readonly System.Threading.Tasks.Task<byte[]> answer;

		public readonly string url;

		public WWW(string url)
		{
			this.url = url;
			answer = http.GetByteArrayAsync(url);
		}

		public bool isDone { get { return answer.IsCompleted; } }

		/// <summary>Null while loading or after an answer; the failure's message otherwise.</summary>
		public string error { get { return answer.IsFaulted ? answer.Exception.InnerException.Message : answer.IsCanceled ? "timed out" : null; } }

		/// <summary>The answer as a placeholder texture named after the URL.</summary>
		public Texture2D texture { get { return new Texture2D(1, 1) { name = url }; } }

		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public class GUIStyle
	{
		public string name;
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
		public GUIStyle[] customStyles = new GUIStyle[0];

		public GUIStyle GetStyle(string styleName) { return customStyles.FirstOrDefault(s => s.name == styleName); }
	}

	/// <summary>Each call in OnGUI is recorded; a button is pressed when the host's click lies in it.</summary>
	public static class GUI
	{
		public static GUISkin skin;

		public static void Box(Rect position, string text) { Draw("box", position, text); }
		public static void Label(Rect position, string text) { Draw("label", position, text); }
		public static bool Button(Rect position, string text) { Draw("button", position, text); return Runtime.Clicked(position); }
		public static bool Button(Rect position, Texture image) { return Button(position, image, null); }

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			return Button(position, image == null ? "" : image.name);
		}

		private static void Draw(string kind, Rect position, string text)
		{
			Runtime.Drawn.Add(new Drawn { kind = kind, rect = position, text = text });
		}
	}
}
