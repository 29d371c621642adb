// The start: the host's part of Unity and no more. It sets the screen size and the data folder,
// loads the scene stand-in, starts the game's-server stand-in, runs frames and takes typed input.
// The tests drive the same calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	/// <summary>Starts the game afresh, as a new process would: the scene is loaded, CgameData reads
	/// the data folder again. A seed makes UnityEngine.Random repeatable.</summary>
	public static void Start(string dataDir = null, int? seed = null) {
		if (dataDir != null) Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		Engine.Reset();
		typeof(CgameData).GetField("mInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		ResetSingletons();
		if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
		Screen.width = 1366;
		Screen.height = 768;
		GameScene.Load();
	}

	// Singleton<T> caches the scene object it found; a new scene finds it again.
	static void ResetSingletons() {
		foreach (Type t in typeof(CsceneController).Assembly.GetTypes()) {
			Type b = t.BaseType;
			if (b != null && b.IsGenericType && b.GetGenericTypeDefinition() == typeof(Singleton<>))
				b.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}
	}

	public static void Wait(float seconds) { Engine.Run(seconds); }

	public static bool Tap(string path) {
		bool ok = MovieClipOverlayCameraBehaviour.HostTap(path);
		Engine.Step();
		return ok;
	}

	/// <summary>The newest live component of that type (by class name).</summary>
	public static Component Live(string typeName) {
		Type t = Engine.FindType(typeName);
		if (t == null) return null;
		Component best = null;
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(t))
			if (best == null || o.GetInstanceID() > best.GetInstanceID()) best = (Component)o;
		return best;
	}

	/// <summary>Calls the handler a Button's OnClick named in the prefab, on the live component.</summary>
	public static void Ui(string typeDotMethod, params int[] args) {
		string[] p = typeDotMethod.Split('.');
		Component c = Live(p[0]);
		if (c == null) { Engine.Print("[host] no live " + p[0]); return; }
		MethodInfo m = c.GetType().GetMethod(p[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null) { Engine.Print("[host] no method " + typeDotMethod); return; }
		ParameterInfo[] ps = m.GetParameters();
		object[] values = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++) values[i] = i < args.Length ? args[i] : 0;
		try {
			m.Invoke(c, values);
		} catch (TargetInvocationException e) {
			Debug.LogException(e.InnerException);
		}
		Engine.Step();
	}

	/// <summary>Types into a Text field of the live component.</summary>
	public static void Type(string typeDotField, string text) {
		string[] p = typeDotField.Split('.');
		Component c = Live(p[0]);
		FieldInfo f = c == null ? null : c.GetType().GetField(p[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (f == null) { Engine.Print("[host] no field " + typeDotField); return; }
		((Text)f.GetValue(c)).text = text;
	}

	public static void Key(KeyCode key) {
		Input.HostKeyDown(key);
		Engine.Step();
		Input.HostKeyUp(key);
		Engine.Step();
	}

	/// <summary>A touch: press, move over the given seconds, release (screen pixels, origin bottom left).</summary>
	public static void Drag(float x1, float y1, float x2, float y2, float seconds = 0.2f) {
		Input.HostPress(x1, y1);
		Engine.Step();
		int frames = Math.Max(1, Mathf.RoundToInt(seconds / 0.02f));
		for (int i = 1; i <= frames; i++) {
			float t = (float)i / frames;
			Input.HostMove(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t);
			Engine.Step();
		}
		Input.HostRelease(x2, y2);
		Engine.Step();
	}

	/// <summary>The scene state, live non-empty texts, open popups and the main CgameData values.</summary>
	public static List<string> Show() {
		var lines = new List<string>();
		CsceneController sc = (CsceneController)Live("CsceneController");
		CgameData d = CgameData.instance;
		if (sc != null) {
			AudioSource a = sc.GetComponent<AudioSource>();
			lines.Add("state " + sc.state + ", gameMode " + d.gameMode + ", music " +
				(a.isPlaying && a.clip != null ? a.clip.name : "off"));
		}
		lines.Add(string.Format("gold {0}, cash {1}, exp {2} (level {3}), stamina {4}/{5}, league {6}-{7}, team {8}, firstPlay {9}, isTutorial {10}, sound {11}",
			d.goldBall, d.cash, d.exp, d.expLevel, d.stamina, d.maxStamina, d.leagueLevel[0], d.leagueLevel[1], d.curUniform, d.firstPlay, d.isTutorial, d.soundEffect));
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("pop"))
			lines.Add("popup: " + g.name);
		foreach (Text t in Engine.SceneComponentsOf<Text>())
			if (!string.IsNullOrEmpty(t.text) && t.enabled) lines.Add("text " + t.name + ": " + t.text.Replace("\n", " | "));
		lines.AddRange(MovieClipOverlayCameraBehaviour.HostDescribe());
		return lines;
	}

	/// <summary>One typed command; false on quit.</summary>
	public static bool Command(string line) {
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0]) {
			case "wait": Wait(F(w, 1, 1f)); break;
			case "tap": if (w.Length > 1) Tap(w[1]); break;
			case "ui": {
				var args = new List<int>();
				for (int i = 2; i < w.Length; i++) args.Add(int.Parse(w[i], CultureInfo.InvariantCulture));
				Ui(w[1], args.ToArray());
				break;
			}
			case "text": Type(w[1], w.Length > 2 ? line.Trim().Substring(line.Trim().IndexOf(w[1]) + w[1].Length).Trim() : ""); break;
			case "key": Key(w.Length > 1 && w[1] == "escape" ? KeyCode.Escape : KeyCode.None); break;
			case "drag": Drag(F(w, 1, 0), F(w, 2, 0), F(w, 3, 0), F(w, 4, 0), F(w, 5, 0.2f)); break;
			case "web": if (w.Length > 1) { WebViewObject.HostSend(w[1]); Engine.Step(); } break;
			case "show": foreach (string l in Show()) Console.WriteLine(l); break;
			case "quit": return false;
			default: Console.WriteLine("commands: wait S | tap PATH | ui Type.Method [ints] | text Type.field TEXT | key escape | drag X1 Y1 X2 Y2 [S] | web MSG | show | quit"); break;
		}
		return !Engine.quitRequested;
	}

	static float F(string[] w, int i, float def) {
		return w.Length > i ? float.Parse(w[i], CultureInfo.InvariantCulture) : def;
	}
}
