// Stand-in for Unity's rendering, audio, animation and camera components. Nothing is drawn or heard:
// they keep their values. The camera's projection is real (perspective, from its transform,
// fieldOfView and the screen size).
using System;
using System.Collections.Generic;

namespace UnityEngine {

	// ---- assets ----
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class Mesh : Object { }
	/// <summary>
	/// Unity derives a clip's length from its audio data. Here it is a settable field, so every
	/// clip lasts one second unless the code sets it, and a non-looping AudioSource stops reporting
	/// isPlaying that long after Play.
	/// </summary>
	public class AudioClip : Object { public float length = 1f; }
	public class Material : Object {
		public Texture mainTexture;
		public Color color = Color.white;
		// The game sets only the main texture by name.
		public void SetTexture(string name, Texture t) { if (name == "_MainTex") mainTexture = t; }
	}

	// ---- rendering ----
	public class Renderer : Component {
		public bool enabled = true;
		/// <summary>The missing mesh's material slots: blank materials fill them when the renderer is
		/// created, as for any placeholder array.</summary>
		public Material[] sharedMaterials;
		public Material sharedMaterial {
			get { return sharedMaterials != null && sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { if (sharedMaterials == null || sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
		}
		public Material material {
			// Unity's material getter gives the renderer its own copy of the shared material on
			// first use. Here it returns the shared material itself, making a blank one when the
			// first slot is empty, so a change through it shows on every renderer that shares that
			// material.
			get { if (sharedMaterial == null) sharedMaterial = new Material(); return sharedMaterial; }
			set { sharedMaterial = value; }
		}
	}
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class Light : Behaviour { public float intensity = 1f; }
	public class LensFlare : Behaviour { public float brightness = 1f; }
	public static class RenderSettings {
		public static bool fog;
		public static Material skybox;
	}

	// ---- audio ----
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		[NonSerialized] bool playing;
		[NonSerialized] float endTime;

		public bool isPlaying { get { return playing && (loop || Time.time < endTime); } }
		public void Play() { playing = clip != null; endTime = Time.time + (clip == null ? 0 : clip.length); }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip c) { }
	}

	// ---- legacy animation: any clip name plays ----
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState {
		public string name;
		public float speed = 1f;
		public float time;
		public float length = 1f;
		public bool enabled;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour {
		public WrapMode wrapMode;
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NonSerialized] string current;
		[NonSerialized] float startTime = float.NegativeInfinity;
		[NonSerialized] readonly Queue<string> queued = new Queue<string>();

		public AnimationState this[string name] {
			get {
				AnimationState s;
				if (!states.TryGetValue(name, out s)) { s = new AnimationState { name = name, wrapMode = wrapMode }; states[name] = s; }
				return s;
			}
		}

		bool Looping(string name) {
			WrapMode w = this[name].wrapMode != WrapMode.Default ? this[name].wrapMode : wrapMode;
			return w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever;
		}
		void Advance() {
			while (current != null && !Looping(current) && Time.time >= startTime + this[current].length && queued.Count > 0) {
				startTime += this[current].length;
				current = queued.Dequeue();
			}
		}
		public bool isPlaying {
			get { Advance(); return current != null && (Looping(current) || Time.time < startTime + this[current].length); }
		}
		public bool IsPlaying(string name) { return isPlaying && current == name; }
		public bool Play() { return Play(current ?? "default"); }
		public bool Play(string name) {
			queued.Clear();
			current = name; startTime = Time.time;
			AnimationState s = this[name]; s.enabled = true; s.time = 0;
			return true;
		}
		/// <summary>
		/// Both overloads switch to the clip at once with no blend and clear the queue; the fade
		/// length is ignored.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void PlayQueued(string name) { if (isPlaying) queued.Enqueue(name); else Play(name); }
		public void Stop() { current = null; queued.Clear(); }
	}

	// ---- Animator with IK (nothing moves; the targets are kept) ----
	public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }

	public class Animator : Behaviour {
		public Vector3 bodyPosition;
		public Quaternion bodyRotation = Quaternion.identity;
		[NonSerialized] Vector3[] ikPos = new Vector3[4];
		[NonSerialized] Quaternion[] ikRot = { Quaternion.identity, Quaternion.identity, Quaternion.identity, Quaternion.identity };
		public void SetIKPositionWeight(AvatarIKGoal g, float w) { }
		public void SetIKRotationWeight(AvatarIKGoal g, float w) { }
		public void SetIKPosition(AvatarIKGoal g, Vector3 p) { ikPos[(int)g] = p; }
		public void SetIKRotation(AvatarIKGoal g, Quaternion q) { ikRot[(int)g] = q; }
		public Vector3 GetIKPosition(AvatarIKGoal g) { return ikPos[(int)g]; }
		public Quaternion GetIKRotation(AvatarIKGoal g) { return ikRot[(int)g]; }
		public void SetLookAtWeight(float w) { }
		public void SetLookAtWeight(float w, float body, float head, float eyes, float clamp) { }
		public void SetLookAtPosition(Vector3 p) { }
	}

	// ---- camera ----
	public class Camera : Behaviour {
		public float fieldOfView = 60f;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (Camera c in Engine.SceneComponentsOf<Camera>())
					if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		float HalfHeight(float z) { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z; }
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float hh = HalfHeight(local.z);
			if (Mathf.Abs(hh) < 1e-9f) hh = 1e-9f;
			float nx = local.x / (hh * aspect), ny = local.y / hh;
			return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, local.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) {
			float hh = HalfHeight(s.z);
			float nx = s.x / Screen.width * 2f - 1f, ny = s.y / Screen.height * 2f - 1f;
			Vector3 local = new Vector3(nx * hh * aspect, ny * hh, s.z);
			return transform.position + transform.rotation * local;
		}
	}
}
