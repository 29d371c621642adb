// Stand-in for Unity's object model: Object (with Unity's null for destroyed objects), GameObject,
// Component, Behaviour, MonoBehaviour, Transform, and blank placeholders for missing prefabs and art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type t) { } }

	public class Object {
		[NonSerialized] internal bool m_destroyed;
		[NonSerialized] string m_name = "";
		static int s_nextId;
		[NonSerialized] internal int m_id = ++s_nextId;

		public virtual string name { get { return m_name; } set { m_name = value; } }
		public int GetInstanceID() { return m_id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && IsNull(this)); }
		public override int GetHashCode() { return m_id; }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Engine.Clone(original, position, rotation);
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
		public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
		public static Object FindObjectOfType(Type type) {
			foreach (Component c in Engine.SceneComponents())
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return FindObjectOfType(typeof(T)) as T; }
		public static Object[] FindObjectsOfType(Type type) {
			var list = new List<Object>();
			foreach (Component c in Engine.SceneComponents())
				if (type.IsInstanceOfType(c)) list.Add(c);
			return list.ToArray();
		}
	}

	public sealed class GameObject : Object {
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal Transform m_transform;
		[NonSerialized] internal bool m_active = true;
		/// <summary>A blank stand-in for a missing prefab or scene part: it answers GetComponent by adding the type.</summary>
		[NonSerialized] internal bool isPlaceholder;
		/// <summary>A prefab asset: not in the scene (no messages, not found), but its clones are.</summary>
		[NonSerialized] internal bool isAsset;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, typeof(Transform)) { }
		internal GameObject(string name, Type transformType) {
			this.name = name;
			m_transform = (Transform)Engine.Create(transformType);
			Attach(m_transform);
			Engine.Register(this);
		}

		internal void Attach(Component c) {
			c.m_gameObject = this;
			components.Add(c);
		}

		public Transform transform { get { return m_transform; } }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy {
			get {
				Transform t = m_transform;
				for (; ; t = t.m_parent) {
					if (!t.m_gameObject.m_active) return false;
					if (t.m_parent == null) return !t.m_gameObject.isAsset;
				}
			}
		}
		/// <summary>In the scene: not destroyed and not part of a prefab asset.</summary>
		internal bool inScene { get { return !m_destroyed && !m_transform.root.m_gameObject.isAsset; } }
		public void SetActive(bool value) {
			if (m_active == value) return;
			m_active = value;
			Engine.OnActiveChanged(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }

		public Component GetComponent(Type type) {
			foreach (Component c in components)
				if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			// On a placeholder, a missing concrete component type is added and returned, while
			// Unity's GetComponent only returns null.
			if (isPlaceholder && !type.IsAbstract && !type.IsInterface && typeof(Component).IsAssignableFrom(type))
				return AddComponent(type);
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) {
			Type t = Engine.FindType(type);
			return t == null ? null : GetComponent(t);
		}
		public T[] GetComponents<T>() {
			var list = new List<T>();
			foreach (Component c in components)
				if (!c.m_destroyed && c is T) list.Add((T)(object)c);
			return list.ToArray();
		}
		/// <summary>
		/// Children are collected whatever their active state, while Unity's
		/// GetComponentsInChildren&lt;T&gt;() skips inactive objects unless includeInactive is
		/// true.
		/// </summary>
		public T[] GetComponentsInChildren<T>() {
			var list = new List<T>();
			CollectInChildren(m_transform, list);
			return list.ToArray();
		}
		static void CollectInChildren<T>(Transform t, List<T> list) {
			foreach (Component c in t.gameObject.components)
				if (!c.m_destroyed && c is T) list.Add((T)(object)c);
			foreach (Transform ch in t.children) CollectInChildren(ch, list);
		}

		public static GameObject Find(string name) {
			if (name.Contains("/")) {
				string[] parts = name.TrimStart('/').Split('/');
				GameObject root = Find(parts[0]);
				if (root == null) return null;
				Transform t = root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				return t == null ? null : t.gameObject;
			}
			foreach (GameObject g in Engine.SceneObjects())
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}
		/// <summary>
		/// An undefined tag matches nothing here and gives null, unlike Unity, which throws for a
		/// tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject g in Engine.SceneObjects())
				if (g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			var list = new List<GameObject>();
			foreach (GameObject g in Engine.SceneObjects())
				if (g.tag == tag && g.activeInHierarchy) list.Add(g);
			return list.ToArray();
		}
	}

	public class Component : Object {
		[NonSerialized] internal GameObject m_gameObject;
		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject == null ? null : m_gameObject.transform; } }
		public override string name {
			get { return m_gameObject == null ? base.name : m_gameObject.name; }
			set { if (m_gameObject != null) m_gameObject.name = value; else base.name = value; }
		}
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }

		// The Unity 4 shortcuts.
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	public class Behaviour : Component {
		internal bool m_enabled = true;
		public bool enabled {
			get { return m_enabled; }
			// The setter only stores the flag, while Unity also calls OnEnable or OnDisable when
			// the value changes.
			set { m_enabled = value; }
		}
		public bool isActiveAndEnabled { get { return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool m_awoken, m_started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			if (m == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
				return null;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			IEnumerator routine;
			try {
				routine = (IEnumerator)m.Invoke(this, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
				return null;
			}
			return Engine.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }
	}

	public class Transform : Component, IEnumerable {
		Vector3 m_localPosition;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = Vector3.one;
		[NonSerialized] internal Transform m_parent;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return m_parent; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform p, bool worldPositionStays) {
			Vector3 pos = position; Quaternion rot = rotation;
			if (m_parent != null) m_parent.children.Remove(this);
			m_parent = p;
			if (p != null) p.children.Add(this);
			// Only world position and rotation are kept, while Unity's SetParent with
			// worldPositionStays also adjusts localScale to keep the world scale.
			if (worldPositionStays) { position = pos; rotation = rot; }
		}
		public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				Transform found = null;
				foreach (Transform c in t.children) if (c.name == part) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		/// <summary>
		/// Parent scales multiply component by component and ignore rotation, so a rotated parent
		/// with non-uniform scale gives a different value from Unity's lossyScale.
		/// </summary>
		public Vector3 lossyScale {
			get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
		}

		public Vector3 position {
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 up) {
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, up);
		}
		public void LookAt(Transform target) { LookAt(target.position); }
		public void Rotate(Vector3 eulers) { Rotate(eulers.x, eulers.y, eulers.z); }
		public void Rotate(float x, float y, float z) { m_localRotation = m_localRotation * Quaternion.Euler(x, y, z); }
		public void Translate(Vector3 t) { position = position + rotation * t; }
	}

	/// <summary>
	/// It adds nothing to Transform here: it has none of Unity's anchors, pivot or sizeDelta, and
	/// it positions like a plain Transform.
	/// </summary>
	public class RectTransform : Transform { }
}
