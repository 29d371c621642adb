// Stand-in for Unity's player loop: the object registry, AddComponent and Instantiate (with blank
// placeholders for missing prefabs and art), Destroy at the end of the frame, the messages found by
// reflection, coroutines and the frame itself. The host (example/ and the tests) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string name;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool stopped, done;
		internal float resumeAt = float.NegativeInfinity;
		internal int resumeFrame;
		internal object waitFor;
	}

	/// <summary>The engine's runtime. The host calls Step() once per frame (50 a second).</summary>
	public static class Engine {
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<KeyValuePair<float, Object>> timedDestroy = new List<KeyValuePair<float, Object>>();
		static readonly Assembly stubs = typeof(Engine).Assembly;
		static float fixedAccumulator;
		static int placeholderDepth;

		/// <summary>Called once a frame after LateUpdate (uniSWF's stage uses it).</summary>
		internal static event Action frameHooks;
		/// <summary>Everything the stand-ins and Debug.Log print, for the tests to read.</summary>
		public static readonly List<string> printed = new List<string>();
		public static bool quitRequested;

		public static void Print(string line) {
			printed.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>Forgets the whole scene, time, input and output (tests start each run afresh).</summary>
		public static void Reset() {
			foreach (GameObject g in objects) { g.m_destroyed = true; foreach (Component c in g.components) c.m_destroyed = true; }
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); toDestroy.Clear(); timedDestroy.Clear();
			printed.Clear(); frameHooks = null; fixedAccumulator = 0; quitRequested = false; focusBack = false;
			Time.Reset(); Input.Reset(); Physics.Reset();
		}

		// ---- registry ----
		internal static void Register(GameObject g) { objects.Add(g); }

		internal static IEnumerable<GameObject> SceneObjects() {
			foreach (GameObject g in objects.ToArray())
				if (g.inScene) yield return g;
		}
		internal static IEnumerable<Component> SceneComponents() {
			foreach (GameObject g in SceneObjects())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (!c.m_destroyed) yield return c;
		}

		static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();
		/// <summary>A script or engine type by its class name, as GetComponent(string) and the scene name them.</summary>
		public static Type FindType(string name) {
			Type t;
			if (typesByName.TryGetValue(name, out t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type x in types)
					if (x != null && (x.FullName == name || (x.Name == name && typeof(Component).IsAssignableFrom(x)))) t = x;
				if (t != null) break;
			}
			if (t != null) typesByName[name] = t;
			return t;
		}

		internal static object Create(Type type) { return Activator.CreateInstance(type, true); }

		// ---- components ----
		internal static Component AddComponent(GameObject go, Type type, bool fill = true) {
			if (typeof(Transform).IsAssignableFrom(type)) {
				if (type.IsInstanceOfType(go.m_transform)) return go.m_transform;
				Transform old = go.m_transform, t = (Transform)Create(type);
				t.m_gameObject = go;
				go.components[go.components.IndexOf(old)] = t;
				go.m_transform = t;
				t.localPosition = old.localPosition; t.localRotation = old.localRotation; t.localScale = old.localScale;
				if (old.m_parent != null) { int i = old.m_parent.children.IndexOf(old); old.m_parent.children[i] = t; t.m_parent = old.m_parent; }
				foreach (Transform c in old.children) { c.m_parent = t; t.children.Add(c); }
				old.m_destroyed = true;
				return t;
			}
			Component comp = (Component)Create(type);
			go.Attach(comp);
			if (fill) FillPlaceholders(comp);
			MonoBehaviour mb = comp as MonoBehaviour;
			if (mb != null) {
				behaviours.Add(mb);
				if (go.activeInHierarchy) Awake(mb);
			}
			return comp;
		}

		static void Awake(MonoBehaviour mb) {
			if (mb.m_awoken) return;
			mb.m_awoken = true;
			Send(mb, "Awake");
		}

		internal static void OnActiveChanged(GameObject go) {
			var list = new List<MonoBehaviour>();
			go.GetComponentsInChildrenAll(list);
			if (go.activeInHierarchy) {
				// Activation sends only Awake here, and deactivation only stops the affected
				// coroutines; Unity also sends OnEnable and OnDisable at these points.
				foreach (MonoBehaviour mb in list) if (mb.m_gameObject.activeInHierarchy) Awake(mb);
			} else {
				foreach (Coroutine co in coroutines)
					if (list.Contains(co.owner)) co.stopped = true;
			}
		}

		// ---- placeholders ----
		static bool IsEngineObjectType(Type t) {
			return typeof(Object).IsAssignableFrom(t) && t.Assembly == stubs && t != typeof(Object) && !t.IsAbstract;
		}

		static bool IsSerializedField(FieldInfo f) {
			if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static IEnumerable<FieldInfo> AllFields(Type t) {
			for (; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		/// <summary>Fills each null serialized engine-typed field with a blank placeholder (arrays get 16).</summary>
		internal static void FillPlaceholders(Component c) {
			// Unity leaves an unassigned serialized reference null. Here each null public or
			// [SerializeField] field of a concrete stub engine type (GameObject, a component or an
			// asset) gets a blank object. An array of such a type gets 16 of them, whatever size
			// was meant. Fields of the game's own script types stay null. Placeholders are filled
			// in turn, at most four levels deep: a call made while placeholderDepth is 4 returns
			// at once.
			if (placeholderDepth > 3) return;
			placeholderDepth++;
			try {
				foreach (FieldInfo f in AllFields(c.GetType())) {
					if (!IsSerializedField(f) || f.GetValue(c) != null) continue;
					Type ft = f.FieldType;
					if (IsEngineObjectType(ft)) {
						f.SetValue(c, Placeholder(ft, f.Name, c.transform));
					} else if (ft.IsArray && ft.GetArrayRank() == 1 && IsEngineObjectType(ft.GetElementType())) {
						Array arr = Array.CreateInstance(ft.GetElementType(), 16);
						for (int i = 0; i < 16; i++) arr.SetValue(Placeholder(ft.GetElementType(), f.Name + "_" + i, c.transform), i);
						f.SetValue(c, arr);
					}
				}
			} finally { placeholderDepth--; }
		}

		/// <summary>A blank asset, or a new placeholder GameObject (a child of parent) holding the component.</summary>
		public static Object Placeholder(Type type, string name, Transform parent) {
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) {
				Type tt = typeof(Transform).IsAssignableFrom(type) ? type : typeof(Transform);
				GameObject g = new GameObject(name, tt);
				g.isPlaceholder = true;
				if (parent != null) g.transform.SetParent(parent, false);
				if (type == typeof(GameObject)) return g;
				return g.GetComponent(type);
			}
			Object asset = (Object)Create(type);
			asset.name = name;
			return asset;
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).gameObject : null;
			if (srcRoot == null) {
				Object copy = (Object)Create(original.GetType());
				CopyFields(original, copy, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject dstRoot = CloneTree(srcRoot, null, map, pairs);
			dstRoot.name = srcRoot.name + "(Clone)";
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			if (position.HasValue) dstRoot.transform.position = position.Value;
			if (rotation.HasValue) dstRoot.transform.rotation = rotation.Value;
			foreach (var p in pairs) {
				FillPlaceholders(p.Value);
				MonoBehaviour mb = p.Value as MonoBehaviour;
				if (mb != null) behaviours.Add(mb);
			}
			foreach (var p in pairs) {
				MonoBehaviour mb = p.Value as MonoBehaviour;
				if (mb != null && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy) Awake(mb);
			}
			return original is GameObject ? (Object)dstRoot : map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs) {
			GameObject dst = new GameObject(src.name, src.transform.GetType());
			dst.tag = src.tag; dst.layer = src.layer; dst.m_active = src.m_active; dst.isPlaceholder = src.isPlaceholder;
			map[src] = dst;
			map[src.transform] = dst.transform;
			pairs.Add(new KeyValuePair<Component, Component>(src.transform, dst.transform));
			if (parent != null) { dst.transform.m_parent = parent; parent.children.Add(dst.transform); }
			foreach (Component c in src.components) {
				if (c.m_destroyed || c is Transform) continue;
				Component d = (Component)Create(c.GetType());
				dst.Attach(d);
				map[c] = d;
				pairs.Add(new KeyValuePair<Component, Component>(c, d));
			}
			foreach (Transform ch in src.transform.children.ToArray())
				if (!ch.m_destroyed) CloneTree(ch.gameObject, dst.transform, map, pairs);
			return dst;
		}

		static bool IsSerializableType(Type t) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType && t.Namespace == "UnityEngine") return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !typeof(ICollection).IsAssignableFrom(t);
		}

		/// <summary>Copies what Unity would serialize: every field of the engine's own types, and the
		/// serialized fields of scripts; references into the cloned hierarchy point at the clones.</summary>
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map) {
			foreach (FieldInfo f in AllFields(src.GetType())) {
				if (f.IsStatic || f.IsNotSerialized) continue;
				bool engineField = f.DeclaringType.Assembly == stubs;
				if (!engineField && !(IsSerializedField(f) && IsSerializableType(f.FieldType))) continue;
				if (f.DeclaringType == typeof(Object)) continue;
				f.SetValue(dst, Remap(f.GetValue(src), map));
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map) {
			if (v == null || map == null) return v;
			Object o = v as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = v as Array;
			if (a != null && a.Rank == 1) {
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			IList l = v as IList;
			if (l != null && v.GetType().IsGenericType) {
				IList copy = (IList)Create(v.GetType());
				foreach (object x in l) copy.Add(Remap(x, map));
				return copy;
			}
			return v;
		}

		// ---- Destroy ----
		internal static void Destroy(Object obj, float t) {
			if (obj == null) return;
			if (t <= 0) toDestroy.Add(obj);
			else timedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}

		internal static void DestroyNow(Object obj) {
			if (obj == null) return;
			GameObject g = obj as GameObject;
			if (g != null) {
				foreach (Transform ch in g.transform.children.ToArray()) DestroyNow(ch.gameObject);
				if (g.transform.m_parent != null) g.transform.m_parent.children.Remove(g.transform);
				// Unlike Unity, no OnDisable or OnDestroy message reaches the scripts. They are
				// only marked destroyed, and EndFrame then drops them from the behaviours list.
				foreach (Component c in g.components) c.m_destroyed = true;
				g.m_destroyed = true;
				objects.Remove(g);
				return;
			}
			Component comp = obj as Component;
			// Unity refuses to destroy a Transform and logs an error. Here destroying a Transform
			// destroys its whole GameObject, children included.
			if (comp is Transform) { DestroyNow(comp.gameObject); return; }
			if (comp != null && comp.m_gameObject != null) comp.m_gameObject.components.Remove(comp);
			obj.m_destroyed = true;
		}

		// ---- messages ----
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		/// <summary>The most derived method of that name, private and inherited ones included.</summary>
		internal static MethodInfo FindMethod(Type type, string name) {
			string key = type.AssemblyQualifiedName + ":" + name;
			MethodInfo m;
			if (methodCache.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType) {
				foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (x.Name == name && x.GetParameters().Length <= 1 && !x.IsAbstract) { m = x; break; }
				if (m != null) break;
			}
			methodCache[key] = m;
			return m;
		}

		internal static void Send(MonoBehaviour mb, string message, params object[] args) {
			MethodInfo m = FindMethod(mb.GetType(), message);
			if (m == null) return;
			try {
				m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		static bool Live(MonoBehaviour mb) {
			return !mb.m_destroyed && mb.m_awoken && mb.m_enabled && mb.m_gameObject.activeInHierarchy;
		}

		static void RunStarts() {
			for (int pass = 0; pass < 8; pass++) {
				bool any = false;
				foreach (MonoBehaviour mb in behaviours.ToArray()) {
					if (mb.m_started || !Live(mb)) continue;
					mb.m_started = true; any = true;
					Send(mb, "Start");
				}
				if (!any) break;
			}
		}

		static void Broadcast(string message) {
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.m_started && Live(mb)) Send(mb, message);
		}

		/// <summary>OnApplicationFocus to every live script.</summary>
		static void SendFocus(bool focus) {
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Live(mb)) Send(mb, "OnApplicationFocus", focus);
		}

		/// <summary>The phone leaves the game for an opened page; the player comes back on the next frame.</summary>
		internal static void LeaveForPage() {
			SendFocus(false);
			focusBack = true;
		}
		static bool focusBack;

		internal static void SendCollision(GameObject g, string message, object arg) {
			foreach (Component c in g.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				// Only enabled scripts get collision messages here, while Unity sends them to
				// disabled scripts as well.
				if (mb != null && Live(mb)) Send(mb, message, arg);
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name) {
			if (routine == null) return null;
			if (!owner.m_gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, name = name };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name) {
			foreach (Coroutine co in coroutines)
				if (co.owner == owner && (name == null || co.name == name)) co.stopped = true;
		}

		static void Advance(Coroutine co) {
			co.waitFor = null;
			co.resumeAt = float.NegativeInfinity;
			while (true) {
				IEnumerator top = co.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					co.done = true;
					return;
				}
				if (co.stopped) { co.done = true; return; }
				if (!more) {
					co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; return; }
					continue;
				}
				object y = top.Current;
				co.resumeFrame = Time.frameCount + 1;
				if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is Coroutine || y is WWW) co.waitFor = y;
				else if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				return;
			}
		}

		static bool Ready(Coroutine co) {
			if (Time.frameCount < co.resumeFrame || Time.time < co.resumeAt) return false;
			Coroutine other = co.waitFor as Coroutine;
			if (other != null) return other.done || other.stopped;
			WWW w = co.waitFor as WWW;
			return w == null || w.isDone;
		}

		static void RunCoroutines() {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done || co.stopped) continue;
				if (co.owner.m_destroyed || !co.owner.m_gameObject.activeInHierarchy) { co.stopped = true; continue; }
				if (Ready(co)) Advance(co);
			}
			coroutines.RemoveAll(c => c.done || c.stopped);
		}

		// ---- the frame ----
		/// <summary>One frame of 1/50 s: Start, FixedUpdate and physics, Update, coroutines, LateUpdate, Destroy.</summary>
		public static void Step() {
			Time.BeginFrame();
			if (focusBack) { focusBack = false; SendFocus(true); }
			RunStarts();
			fixedAccumulator += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			// Unity's Time.maximumDeltaTime limits how many fixed steps one frame can run; here no
			// such cap applies, and a long frame runs every step it has accumulated. The 1e-6
			// slack keeps float rounding from skipping a step when the accumulator falls just
			// short of fixedDeltaTime.
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f) {
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = frameDelta;
			Broadcast("Update");
			RunCoroutines();
			Broadcast("LateUpdate");
			if (frameHooks != null) frameHooks();
			EndFrame();
			Input.EndFrame();
		}

		static void EndFrame() {
			for (int i = timedDestroy.Count - 1; i >= 0; i--)
				if (timedDestroy[i].Key <= Time.time) { toDestroy.Add(timedDestroy[i].Value); timedDestroy.RemoveAt(i); }
			Object[] list = toDestroy.ToArray();
			toDestroy.Clear();
			foreach (Object o in list) DestroyNow(o);
			behaviours.RemoveAll(b => b.m_destroyed);
		}

		/// <summary>Runs frames for that many seconds of unscaled time (stops early on Application.Quit).</summary>
		public static void Run(float seconds) {
			int frames = Mathf.RoundToInt(seconds / Time.unscaledFrameTime);
			for (int i = 0; i < frames && !quitRequested; i++) Step();
		}

		internal static void GetComponentsInChildrenAll<T>(this GameObject g, List<T> list) {
			foreach (Component c in g.components) if (!c.m_destroyed && c is T) list.Add((T)(object)c);
			foreach (Transform ch in g.transform.children) ch.gameObject.GetComponentsInChildrenAll(list);
		}

		/// <summary>The live components of that type in the scene.</summary>
		public static IEnumerable<T> SceneComponentsOf<T>() where T : Component {
			foreach (Component c in SceneComponents()) if (c is T) yield return (T)c;
		}
	}
}
