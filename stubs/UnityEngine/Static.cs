// Stand-in for Unity's static services: Time (frames of 1/50 s), Input and Screen (fed by the host),
// Application, Debug, PlayerPrefs (kept in a file under the data folder), Resources (blank assets).
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace UnityEngine {

	public static class Time {
		internal const float unscaledFrameTime = 0.02f;
		public static float time { get; private set; }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// The setter ignores its value, so the fixed step stays 0.02 s; in Unity, setting it
		/// changes the physics step.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } set { } }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;

		internal static void BeginFrame() {
			frameCount++;
			realtimeSinceStartup += unscaledFrameTime;
			deltaTime = unscaledFrameTime * timeScale;
			time += deltaTime;
		}
		internal static void Reset() { time = 0; deltaTime = 0; realtimeSinceStartup = 0; frameCount = 0; timeScale = 1f; }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input {
		static Vector3 mouse;
		static bool down, up;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 is ever reported, so any other button reads false, unlike Unity, which
		/// tracks each mouse button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		// The host's side: a touch is a press, moves and a release, in screen pixels (origin bottom left).
		public static void HostPress(float x, float y) { mouse = new Vector3(x, y, 0); down = true; }
		public static void HostMove(float x, float y) { mouse = new Vector3(x, y, 0); }
		public static void HostRelease(float x, float y) { mouse = new Vector3(x, y, 0); up = true; }
		public static void HostKeyDown(KeyCode k) { keysDown.Add(k); }
		public static void HostKeyUp(KeyCode k) { keysUp.Add(k); }

		internal static void EndFrame() { down = false; up = false; keysDown.Clear(); keysUp.Clear(); }
		internal static void Reset() { EndFrame(); mouse = Vector3.zero; }
	}

	public static class Screen {
		/// <summary>Set by the host; the layouts are designed 768 pixels high.</summary>
		public static int width = 1366;
		public static int height = 768;
		public static float dpi = 320f;
	}

	public enum SystemLanguage { Chinese = 6, English = 10, Japanese = 22, Korean = 23, Spanish = 34 }

	public enum RuntimePlatform { Android = 11 }

	public static class Application {
		public static int targetFrameRate;
		/// <summary>
		/// Always Android in this stub, whatever machine it runs on, where Unity reports the
		/// platform it is running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>The device language: English here.</summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		/// <summary>The data folder, from the setting GAME_DATA_DIR (the host sets it).</summary>
		public static string persistentDataPath {
			get {
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "game-data");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static void OpenURL(string url) { Engine.Print("[URL opened] " + url); Engine.LeaveForPage(); }
		public static void Quit() { Engine.Print("[Application.Quit]"); Engine.quitRequested = true; }
		/// <summary>
		/// Only prints the name and loads no scene, unlike Unity, which loads that level.
		/// </summary>
		public static void LoadLevel(string name) { Engine.Print("[LoadLevel] " + name); }
	}

	public static class QualitySettings { public static int vSyncCount; }

	public static class Debug {
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Print("Warning: " + message); }
		public static void LogError(object message) { Engine.Print("Error: " + message); }
		public static void LogException(Exception e) { Engine.Print("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
		/// <summary>
		/// Draws nothing here, while Unity shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	/// <summary>Kept in a file (prefs.txt) under Application.persistentDataPath, written on each change.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

		static Dictionary<string, string> Values {
			get {
				string path = FilePath;
				if (values == null || loadedFrom != path) {
					values = new Dictionary<string, string>();
					loadedFrom = path;
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path)) {
							int i = line.IndexOf('=');
							if (i > 0) values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
						}
				}
				return values;
			}
		}

		static void Set(string key, string value) { Values[key] = value; Save(); }
		static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) {
			string v = Get(key); int r;
			return v != null && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out r) ? r : defaultValue;
		}
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void Save() {
			var lines = new List<string>();
			foreach (var kv in Values) lines.Add(Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value));
			File.WriteAllLines(FilePath, lines);
		}
	}

	/// <summary>Every asset asked for is a blank placeholder of the asked type.</summary>
	public static class Resources {
		// A path inside a folder holds art (textures); one at the top holds a prefab.
		public static Object Load(string path) { return Load(path, path.Contains("/") ? typeof(Texture2D) : typeof(GameObject)); }
		public static Object Load(string path, Type type) {
			string name = path.Substring(path.LastIndexOf('/') + 1);
			// A placeholder comes back even for a path that has no asset, where Unity's
			// Resources.Load gives null.
			Object o = Engine.Placeholder(type, name, null);
			GameObject g = o is GameObject ? (GameObject)o : o is Component ? ((Component)o).gameObject : null;
			if (g != null) g.isAsset = true;
			return o;
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
	}
}
