// Stand-in for uniSWF's display tree (pumpkin.display): display objects, containers, blank movie
// clips with a plain timeline, and the stage of an overlay camera. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;
using pumpkin.events;
using pumpkin.text;

namespace pumpkin.display {

	public class DisplayObject : EventDispatcher {
		public string name = "";
		internal DisplayObjectContainer parent;

		/// <summary>Sends e to target and then up its parents, to each one's listeners
		/// (currentTarget = the listening object). The path is fixed before the first listener runs.</summary>
		internal void bubble(CEvent e) {
			e.target = this;
			var path = new List<DisplayObject>();
			for (DisplayObject o = this; o != null; o = o.parent) path.Add(o);
			foreach (DisplayObject o in path) o.invoke(e);
		}
	}

	public class DisplayObjectContainer : DisplayObject {
		internal readonly List<DisplayObject> children = new List<DisplayObject>();

		public int numChildren { get { return children.Count; } }

		/// <summary>Puts child on top, taking it from its old parent first.</summary>
		public DisplayObject addChild(DisplayObject child) {
			if (child.parent != null) child.parent.removeChild(child);
			children.Add(child);
			child.parent = this;
			return child;
		}

		/// <summary>Null and objects that are not children of this one are ignored.</summary>
		public DisplayObject removeChild(DisplayObject child) {
			if (child == null || child.parent != this) return child;
			children.Remove(child);
			child.parent = null;
			return child;
		}

		public DisplayObject getChildAt(int index) { return children[index]; }

		/// <summary>The first child of that name and type; when there is none, what missingChild
		/// gives (null here).</summary>
		public T getChildByName<T>(string name) where T : DisplayObject {
			foreach (DisplayObject c in children)
				if (c.name == name && c is T) return (T)c;
			return missingChild<T>(name);
		}

		internal virtual T missingChild<T>(string name) where T : DisplayObject { return null; }
	}

	/// <summary>
	/// A blank clip standing for a symbol of the missing art ("path.swf:symbol").
	/// Children: the art holds every named child the code asks for, so getChildByName makes a
	/// blank child of the asked type (MovieClip or TextField) on the first lookup of a name.
	/// Timeline: every blank clip has FRAMES frames (1..FRAMES). A new clip plays from frame 1.
	/// While playing, a clip on a live stage (or a live MovieClipBehaviour's clip) goes one frame on
	/// per engine frame and loops from the last frame to 1, as a timeline without scripts does.
	/// gotoAndStop/gotoAndPlay to a number outside 1..FRAMES go to the nearest end. A label names
	/// a frame: the clip gives its labels frames 1, 2, 3... in the order the code first uses them.
	/// </summary>
	public class MovieClip : DisplayObjectContainer {
		internal const int FRAMES = 60;

		internal readonly string symbol;
		int frame = 1;
		bool playing = true;
		Dictionary<string, int> labels;

		float m_alpha = 1f;
		public float x, y;
		public float scaleX = 1f, scaleY = 1f;
		public float rotation;
		public bool visible = true;
		public bool mouseEnabled = true;
		public Rect clipRect;
		public Color colorTransform = Color.white;
		public object userData;

		public MovieClip(string symbolPath) {
			symbol = symbolPath.Substring(symbolPath.LastIndexOf(':') + 1);
		}

		public float alpha { get { return m_alpha; } set { m_alpha = Mathf.Clamp01(value); } }
		/// <summary>Blank art draws nothing, so its bounds are empty.</summary>
		public float width { get { return 0f; } }
		public float height { get { return 0f; } }

		internal override T missingChild<T>(string name) {
			DisplayObject c;
			if (typeof(T).IsAssignableFrom(typeof(MovieClip))) c = new MovieClip(name);
			else if (typeof(T).IsAssignableFrom(typeof(TextField))) c = new TextField();
			else return null;
			c.name = name;
			addChild(c);
			return (T)c;
		}

		// ---- timeline ----
		public int currentFrame { get { return frame; } }
		internal bool isPlaying { get { return playing; } }

		public void play() { playing = true; }
		public void stop() { playing = false; }
		public void gotoAndStop(int f) { frame = Mathf.Clamp(f, 1, FRAMES); playing = false; }
		public void gotoAndStop(string label) { gotoAndStop(labelFrame(label)); }
		public void gotoAndPlay(int f) { frame = Mathf.Clamp(f, 1, FRAMES); playing = true; }
		public void gotoAndPlay(string label) { gotoAndPlay(labelFrame(label)); }

		int labelFrame(string label) {
			if (labels == null) labels = new Dictionary<string, int>();
			int f;
			if (!labels.TryGetValue(label, out f)) labels[label] = f = Mathf.Min(labels.Count + 1, FRAMES);
			return f;
		}

		/// <summary>The label of the current frame, or null.</summary>
		internal string currentLabel {
			get {
				if (labels != null)
					foreach (var kv in labels) if (kv.Value == frame) return kv.Key;
				return null;
			}
		}

		internal void advance() {
			if (playing) frame = frame >= FRAMES ? 1 : frame + 1;
		}
	}

	/// <summary>The root of an overlay camera's clips: only what the code adds, so a name that is not
	/// there is not found.</summary>
	public class Stage : DisplayObjectContainer {
		internal Stage() { name = "stage"; }
	}
}
