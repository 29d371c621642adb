// Stand-in for Unity's physics, plain: Rigidbody (mass 1) integrated each fixed step under gravity,
// Box and Sphere colliders, OnCollisionEnter / OnTriggerEnter to both sides when a moving body starts
// touching a collider, and a solid contact reflecting the velocity along the contact normal.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1 }
	public enum RigidbodyConstraints { None = 0 }

	public class Rigidbody : Component {
		public Vector3 velocity;
		/// <summary>
		/// A step never reads angularVelocity, so it never rotates the body as it would in Unity.
		/// </summary>
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public bool useGravity = true;
		public bool isKinematic;
		/// <summary>
		/// Step never reads constraints, and None is the only value, so no axis can be frozen as in
		/// Unity.
		/// </summary>
		public RigidbodyConstraints constraints;
		[NonSerialized] internal Vector3 force;
		[NonSerialized] internal bool sleeping;
		[NonSerialized] Collider point;

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode) {
			sleeping = false;
			if (mode == ForceMode.Force) force += f / mass;
			else if (mode == ForceMode.Acceleration) force += f;
			else if (mode == ForceMode.Impulse) velocity += f / mass;
			else velocity += f;
		}
		/// <summary>
		/// Only AddForce clears sleeping here, so a contact does not wake the body as it would in
		/// Unity.
		/// </summary>
		public void Sleep() { sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }

		/// <summary>The body's own collider; a body with none touches as a point.</summary>
		internal Collider Shape {
			get {
				Collider c = gameObject.GetComponents<Collider>().Length > 0 ? gameObject.GetComponents<Collider>()[0] : null;
				if (c != null) return c;
				if (point == null) { point = new Collider(); point.m_gameObject = gameObject; }
				return point;
			}
		}
	}

	public class Collider : Component {
		public bool isTrigger;
		public bool enabled = true;

		/// <summary>Radius of a moving body with this shape.</summary>
		internal virtual float Radius { get { return 0f; } }

		/// <summary>Where the segment a→b (swelled by radius r) first enters this shape: the fraction
		/// along it and the outward normal there; also true when a already lies inside.</summary>
		internal virtual bool Sweep(Vector3 a, Vector3 b, float r, out float t, out Vector3 normal) {
			t = 0; normal = Vector3.up; return false;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override float Radius {
			get { Vector3 s = Vector3.Scale(size, transform.lossyScale); return Mathf.Min(Mathf.Min(Mathf.Abs(s.x), Mathf.Abs(s.y)), Mathf.Abs(s.z)) / 2f; }
		}

		internal override bool Sweep(Vector3 a, Vector3 b, float r, out float t, out Vector3 normal) {
			// In the box's own frame (rotation only, scale folded into the half extents).
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 c = transform.position + transform.rotation * Vector3.Scale(center, transform.lossyScale);
			Vector3 la = inv * (a - c), lb = inv * (b - c);
			Vector3 s = Vector3.Scale(size, transform.lossyScale);
			Vector3 half = new Vector3(Mathf.Abs(s.x) / 2 + r, Mathf.Abs(s.y) / 2 + r, Mathf.Abs(s.z) / 2 + r);
			float tmin = 0f, tmax = 1f; int axis = -1; float sign = 1;
			Vector3 d = lb - la;
			for (int i = 0; i < 3; i++) {
				if (Mathf.Abs(d[i]) < 1e-9f) {
					if (la[i] < -half[i] || la[i] > half[i]) { t = 0; normal = Vector3.up; return false; }
					continue;
				}
				float t1 = (-half[i] - la[i]) / d[i], t2 = (half[i] - la[i]) / d[i];
				float s1 = -1;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s1 = 1; }
				if (t1 > tmin) { tmin = t1; axis = i; sign = s1; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) { t = 0; normal = Vector3.up; return false; }
			}
			t = tmin;
			Vector3 n = Vector3.zero;
			if (axis < 0) {
				// Starting inside: push out through the nearest face.
				float best = float.MaxValue;
				for (int i = 0; i < 3; i++) {
					float dp = half[i] - la[i], dm = la[i] + half[i];
					if (dp < best) { best = dp; n = Vector3.zero; n[i] = 1; }
					if (dm < best) { best = dm; n = Vector3.zero; n[i] = -1; }
				}
			} else n[axis] = sign;
			normal = transform.rotation * n;
			return true;
		}
	}

	public class SphereCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;

		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
		internal override float Radius { get { return WorldRadius; } }

		internal override bool Sweep(Vector3 a, Vector3 b, float r, out float t, out Vector3 normal) {
			Vector3 c = transform.TransformPoint(center);
			float R = WorldRadius + r;
			Vector3 d = b - a, m = a - c;
			normal = Vector3.up; t = 0;
			if (m.sqrMagnitude <= R * R) { normal = m.sqrMagnitude > 1e-12f ? m.normalized : Vector3.up; return true; }
			float A = Vector3.Dot(d, d), B = Vector3.Dot(m, d), C = Vector3.Dot(m, m) - R * R;
			if (A < 1e-12f) return false;
			float disc = B * B - A * C;
			if (disc < 0) return false;
			t = (-B - Mathf.Sqrt(disc)) / A;
			if (t < 0 || t > 1) return false;
			normal = (a + d * t - c).normalized;
			return true;
		}
	}

	public class ContactPoint {
		public Vector3 point, normal;
	}

	public class Collision {
		public GameObject gameObject { get; internal set; }
		public Collider collider { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	/// <summary>
	/// It is empty here and carries no mask value, unlike Unity's LayerMask.
	/// </summary>
	public struct LayerMask { }

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
		static readonly HashSet<int> ignoredLayers = new HashSet<int>();

		public static void IgnoreLayerCollision(int a, int b, bool ignore = true) {
			int key = Math.Min(a, b) * 32 + Math.Max(a, b);
			if (ignore) ignoredLayers.Add(key); else ignoredLayers.Remove(key);
		}
		static bool Ignored(int a, int b) { return ignoredLayers.Contains(Math.Min(a, b) * 32 + Math.Max(a, b)); }

		internal static void Reset() { touching.Clear(); ignoredLayers.Clear(); gravity = new Vector3(0, -9.81f, 0); }

		internal static void Step(float dt) {
			var colliders = new List<Collider>(Engine.SceneComponentsOf<Collider>());
			var stillTouching = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Rigidbody rb in new List<Rigidbody>(Engine.SceneComponentsOf<Rigidbody>())) {
				if (rb.m_destroyed) continue;
				Vector3 a = rb.transform.position;
				if (!rb.isKinematic && !rb.sleeping) {
					if (rb.useGravity) rb.velocity += gravity * dt;
					rb.velocity += rb.force * dt;
					if (rb.drag > 0) rb.velocity *= Mathf.Clamp01(1f - rb.drag * dt);
					rb.transform.position = a + rb.velocity * dt;
				}
				rb.force = Vector3.zero;
				Vector3 b = rb.transform.position;
				Collider self = rb.Shape;
				if (!self.enabled) continue;
				float r = self.Radius;
				foreach (Collider other in colliders) {
					if (other.m_destroyed || rb.m_destroyed || !other.enabled || other.gameObject == rb.gameObject) continue;
					if (Ignored(rb.gameObject.layer, other.gameObject.layer)) continue;
					float t; Vector3 n;
					if (!other.Sweep(a, b, r, out t, out n)) continue;
					var pair = new KeyValuePair<Collider, Collider>(self, other);
					stillTouching.Add(pair);
					bool trigger = self.isTrigger || other.isTrigger;
					if (!trigger && !rb.isKinematic) {
						// Stop at the surface; reflect the part of the velocity that goes into it.
						Vector3 hit = a + (b - a) * t;
						float vn = Vector3.Dot(rb.velocity, n);
						// This reflects the whole normal component, which is a full bounce,
						// whereas Unity's default physic material has no bounciness.
						if (vn < 0) rb.velocity = rb.velocity - 2f * vn * n;
						if (touching.Contains(pair) && Mathf.Abs(vn) < 1f) rb.velocity = rb.velocity - Vector3.Dot(rb.velocity, n) * n;
						rb.transform.position = hit + n * 0.001f;
						b = rb.transform.position;
					}
					// Only entry messages are sent: OnCollisionStay, OnCollisionExit,
					// OnTriggerStay and OnTriggerExit, which Unity sends, never fire here.
					if (touching.Contains(pair)) continue;
					if (trigger) {
						Engine.SendCollision(rb.gameObject, "OnTriggerEnter", other);
						Engine.SendCollision(other.gameObject, "OnTriggerEnter", self);
					} else {
						ContactPoint[] cp = { new ContactPoint { point = b, normal = n } };
						// Both sides get the mover's velocity after the bounce as
						// relativeVelocity, while Unity gives the relative velocity of the two
						// bodies at impact.
						Engine.SendCollision(rb.gameObject, "OnCollisionEnter",
							new Collision { gameObject = other.gameObject, collider = other, relativeVelocity = rb.velocity, contacts = cp });
						Engine.SendCollision(other.gameObject, "OnCollisionEnter",
							new Collision { gameObject = rb.gameObject, collider = self, relativeVelocity = rb.velocity, contacts = cp });
					}
				}
			}
			touching.Clear();
			foreach (var p in stillTouching) touching.Add(p);
		}
	}
}
