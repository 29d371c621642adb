// Stand-in for uniSWF's Unity components: PumpkinBehaviour, MovieClipOverlayCameraBehaviour (a
// stage of clips over the screen, with mouse input) and MovieClipBehaviour (one clip in the scene),
// the per-frame clock of their clips, and the host's tap and show commands.
using System;
using System.Collections.Generic;
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;

public class PumpkinBehaviour : MonoBehaviour {
}

/// <summary>
/// Each engine frame (after LateUpdate) the clips of every live (enabled, active) overlay stage
/// and live MovieClipBehaviour go one frame on, then those with ENTER_FRAME listeners get
/// ENTER_FRAME. The clock hangs on Engine.frameHooks, not on Unity messages, which the project's
/// subclasses hide with their own.
/// </summary>
public class MovieClipOverlayCameraBehaviour : PumpkinBehaviour {
	[NonSerialized] public Stage stage = new Stage();
	public bool enableMouse = true;
	public bool enableTouch = true;

	static readonly List<MovieClipOverlayCameraBehaviour> overlays = new List<MovieClipOverlayCameraBehaviour>();
	internal static readonly List<MovieClipBehaviour> clipBehaviours = new List<MovieClipBehaviour>();

	public MovieClipOverlayCameraBehaviour() {
		overlays.Add(this);
		HookClock();
	}

	internal static void HookClock() {
		Engine.frameHooks -= Tick;
		Engine.frameHooks += Tick;
	}

	static bool Live(Behaviour b) { return b != null && b.isActiveAndEnabled; }

	/// <summary>The live overlays, newest first.</summary>
	static List<MovieClipOverlayCameraBehaviour> LiveOverlays() {
		overlays.RemoveAll(b => b == null);
		var list = new List<MovieClipOverlayCameraBehaviour>();
		for (int i = overlays.Count - 1; i >= 0; i--)
			if (Live(overlays[i])) list.Add(overlays[i]);
		return list;
	}

	static void Tick() {
		foreach (MovieClipOverlayCameraBehaviour b in LiveOverlays()) TickTree(b.stage);
		clipBehaviours.RemoveAll(b => b == null);
		foreach (MovieClipBehaviour b in clipBehaviours.ToArray())
			if (Live(b)) TickTree(b.movieClip);
	}

	static void TickTree(DisplayObjectContainer root) {
		var clips = new List<MovieClip>();
		Collect(root, clips);
		foreach (MovieClip mc in clips) mc.advance();
		foreach (MovieClip mc in clips) {
			// A clip taken off the tree by an earlier listener this frame gets no more frames.
			if (!mc.hasListeners(CEvent.ENTER_FRAME) || !Under(mc, root)) continue;
			CEvent e = new CEvent(CEvent.ENTER_FRAME);
			e.target = mc;
			mc.invoke(e);
		}
	}

	static void Collect(DisplayObjectContainer c, List<MovieClip> clips) {
		MovieClip mc = c as MovieClip;
		if (mc != null) clips.Add(mc);
		foreach (DisplayObject ch in c.children) {
			DisplayObjectContainer cc = ch as DisplayObjectContainer;
			if (cc != null) Collect(cc, clips);
		}
	}

	static bool Under(DisplayObject o, DisplayObjectContainer root) {
		for (; o != null; o = o.parent) if (o == root) return true;
		return false;
	}

	// ---- the host ----

	/// <summary>A clip answers to its name, or to its symbol name when it has none.</summary>
	static bool Answers(DisplayObject o, string part) {
		MovieClip mc = o as MovieClip;
		return o.name == part || (o.name == "" && mc != null && mc.symbol == part);
	}

	/// <summary>The visible clip at that path of names under the stage (the topmost one at each step).</summary>
	static MovieClip Find(Stage stage, string[] parts) {
		DisplayObjectContainer c = stage;
		foreach (string part in parts) {
			MovieClip found = null;
			for (int i = c.children.Count - 1; i >= 0 && found == null; i--) {
				MovieClip mc = c.children[i] as MovieClip;
				if (mc != null && mc.visible && Answers(mc, part)) found = mc;
			}
			if (found == null) return null;
			c = found;
		}
		return c as MovieClip;
	}

	/// <summary>
	/// Clicks the clip at path (clip names from a stage child down, e.g. "screen/league/bt_0") on
	/// the newest live stage that shows it: MOUSE_DOWN, MOUSE_UP and CLICK, each bubbling from the
	/// clip up its parents. False (with a printed line) when no live stage shows a visible,
	/// mouse-enabled clip there, or when that stage's mouse input is off.
	/// </summary>
	public static bool HostTap(string path) {
		string[] parts = path.Trim('/').Split('/');
		foreach (MovieClipOverlayCameraBehaviour b in LiveOverlays()) {
			MovieClip mc = Find(b.stage, parts);
			if (mc == null) continue;
			if (!b.enableMouse) {
				Engine.Print("[tap] " + path + ": input is off on " + b.GetType().Name);
				return false;
			}
			if (!mc.mouseEnabled) {
				Engine.Print("[tap] " + path + ": the clip is not mouse-enabled");
				return false;
			}
			mc.bubble(new MouseEvent(MouseEvent.MOUSE_DOWN));
			mc.bubble(new MouseEvent(MouseEvent.MOUSE_UP));
			mc.bubble(new MouseEvent(MouseEvent.CLICK));
			return true;
		}
		Engine.Print("[tap] " + path + ": no visible clip there on a live stage");
		return false;
	}

	/// <summary>The live stages (newest first) and their trees: one line per clip (name or symbol,
	/// frame and its label, playing, hidden) and per text field (name and text).</summary>
	public static List<string> HostDescribe() {
		var lines = new List<string>();
		foreach (MovieClipOverlayCameraBehaviour b in LiveOverlays()) {
			lines.Add(b.GetType().Name + " on " + b.gameObject.name + (b.enableMouse ? "" : " (input off)"));
			foreach (DisplayObject ch in b.stage.children) Describe(ch, 1, lines);
		}
		return lines;
	}

	static void Describe(DisplayObject o, int depth, List<string> lines) {
		string indent = new string(' ', depth * 2);
		TextField tf = o as TextField;
		if (tf != null) {
			lines.Add(indent + tf.name + ": \"" + tf.text + "\"");
			return;
		}
		MovieClip mc = o as MovieClip;
		if (mc == null) return;
		string label = mc.currentLabel;
		lines.Add(indent + (mc.name != "" ? mc.name : mc.symbol) + " frame " + mc.currentFrame
			+ (label != null ? " (" + label + ")" : "") + (mc.isPlaying ? " playing" : "")
			+ (mc.visible ? "" : " hidden"));
		foreach (DisplayObject ch in mc.children) Describe(ch, depth + 1, lines);
	}
}

public class MovieClipBehaviour : PumpkinBehaviour {
	/// <summary>The clip of the missing art: a blank one.</summary>
	[NonSerialized] public MovieClip movieClip = new MovieClip("");

	public MovieClipBehaviour() {
		MovieClipOverlayCameraBehaviour.clipBehaviours.Add(this);
		MovieClipOverlayCameraBehaviour.HookClock();
	}
}
