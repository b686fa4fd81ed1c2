// A stand-in for the Unity engine, not the engine: plain 2D physics of axis-aligned boxes, shapes not rotated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1, gravityScale = 1;
		public bool isKinematic;
		/// <summary>
		/// Degrees a second about z.
		/// </summary>
		public float angularVelocity;
		internal Vector2 force;
		internal float torque;

		/// <summary>
		/// velocity += force / mass x dt at the next step.
		/// </summary>
		public void AddForce (Vector2 force) { this.force += force; }
		public void AddTorque (float torque) { this.torque += torque; }
	}

	public class Collider2D : Component {
		public bool isTrigger;

		internal virtual Vector2 Size { get { return new Vector2(1, 1); } }
		/// <summary>
		/// The half width and height, scaled by the object's localScale.
		/// </summary>
		internal Vector2 Extent {
			get {
				Vector3 scale = transform.localScale;
				return new Vector2(Size.x * Mathf.Abs(scale.x), Size.y * Mathf.Abs(scale.y)) / 2;
			}
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);

		internal override Vector2 Size { get { return size; } }
	}

	/// <summary>
	/// A unit box.
	/// </summary>
	public class PolygonCollider2D : Collider2D {
	}

	public class Collision2D {
		public GameObject gameObject;
		public Vector2 relativeVelocity;
	}

	public struct RaycastHit2D {
		public Collider2D collider;

		public static implicit operator bool (RaycastHit2D hit) {
			return hit.collider != null;
		}
	}

	public static class LayerMask {
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "", "Ground" };

		public static int NameToLayer (string layerName) {
			return Array.IndexOf(layers, layerName);
		}
	}

	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal static void Reset () {
			gravity = new Vector2(0, -9.81f);
			touching.Clear();
		}

		/// <summary>
		/// Hits a collider on a layer in the mask that the segment crosses.
		/// </summary>
		public static RaycastHit2D Linecast (Vector2 start, Vector2 end, int layerMask) {
			foreach (Collider2D c in Engine.All<Collider2D>()) {
				if ((layerMask & 1 << c.gameObject.layer) != 0 && Crosses(c, start, end)) {
					return new RaycastHit2D { collider = c };
				}
			}
			return new RaycastHit2D();
		}

		static bool Crosses (Collider2D c, Vector2 start, Vector2 end) {
			Vector2 centre = c.transform.position, extent = c.Extent;
			float enter = 0, leave = 1;
			float[] from = { start.x - centre.x, start.y - centre.y }, along = { end.x - start.x, end.y - start.y }, half = { extent.x, extent.y };
			for (int axis = 0; axis < 2; axis++) {
				if (Math.Abs(along[axis]) < 1e-7f) {
					if (Math.Abs(from[axis]) > half[axis]) {
						return false;
					}
					continue;
				}
				float a = (-half[axis] - from[axis]) / along[axis], b = (half[axis] - from[axis]) / along[axis];
				enter = Math.Max(enter, Math.Min(a, b));
				leave = Math.Min(leave, Math.Max(a, b));
			}
			return enter <= leave;
		}

		/// <summary>
		/// Moves the bodies, then tells each pair of colliders that has just begun to overlap.
		/// </summary>
		internal static void Step () {
			float dt = Time.deltaTime;
			foreach (Rigidbody2D body in Engine.All<Rigidbody2D>().Where(b => !b.isKinematic)) {
				body.velocity += (gravity * body.gravityScale + body.force / body.mass) * dt;
				body.angularVelocity += body.torque / body.mass * dt * Mathf.Rad2Deg;
				body.force = Vector2.zero;
				body.torque = 0;
				body.transform.position += (Vector3)(body.velocity * dt);
				body.transform.Rotate(new Vector3(0, 0, body.angularVelocity * dt));
			}
			Collider2D[] colliders = Engine.All<Collider2D>();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ra = a.rigidbody2D, rb = b.rigidbody2D;
					if (a.gameObject == b.gameObject || !ra && !rb || !Overlap(a, b)) {
						continue;
					}
					now.Add((a, b));
					bool begun = !touching.Contains((a, b)) && !touching.Contains((b, a));
					if (a.isTrigger || b.isTrigger) {
						if (begun) {
							Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
							Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
						}
						continue;
					}
					Vector2 va = ra ? ra.velocity : Vector2.zero, vb = rb ? rb.velocity : Vector2.zero;
					if (!rb && !ra.isKinematic) {
						PutBack(ra, a, b);
					} else if (!ra && !rb.isKinematic) {
						PutBack(rb, b, a);
					}
					if (begun) {
						Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, relativeVelocity = va - vb });
						Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, relativeVelocity = vb - va });
					}
				}
			}
			touching = now;
		}

		/// <summary>
		/// Touching counts as overlapping, so that a body resting on another stays in contact.
		/// </summary>
		static bool Overlap (Collider2D a, Collider2D b) {
			Vector3 d = a.transform.position - b.transform.position;
			Vector2 ea = a.Extent, eb = b.Extent;
			return Math.Abs(d.x) <= ea.x + eb.x + 1e-4f && Math.Abs(d.y) <= ea.y + eb.y + 1e-4f;
		}

		/// <summary>
		/// Puts the body back out of the solid, along the shallower side, and stops it.
		/// </summary>
		static void PutBack (Rigidbody2D body, Collider2D mine, Collider2D solid) {
			Vector3 d = mine.transform.position - solid.transform.position;
			float dx = mine.Extent.x + solid.Extent.x - Math.Abs(d.x), dy = mine.Extent.y + solid.Extent.y - Math.Abs(d.y);
			if (dy <= dx) {
				body.transform.position.y += Math.Max(dy, 0) * Math.Sign(d.y);
			} else {
				body.transform.position.x += Math.Max(dx, 0) * Math.Sign(d.x);
			}
			body.velocity = Vector2.zero;
		}
	}
}
