// Stand-in for the engine's plain 2D physics: bodies with gravity, box colliders, landing on static colliders,
// and trigger / collision enter messages. No rotation physics, no pushing apart.
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// Stands in for Unity 2D physics with a fixed step. Each body falls under gravity, moves by
	/// its velocity and settles onto static box colliders. Overlapping box pairs get only enter
	/// messages, with no stay or exit messages and no mass.
	/// </summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		public bool isKinematic, fixedAngle;
		Vector2 force;
		public void AddForce (Vector2 f) { force = force + f; }
		public void Sleep () { velocity = Vector2.zero; }

		internal void Move (float dt) {
			// There is no mass: a force changes velocity by force × dt, which matches Unity only
			// for a body of mass 1.
			if (!isKinematic) velocity = velocity + new Vector2(0, -9.81f * gravityScale * dt) + force * dt;
			force = Vector2.zero;
			transform.position += (Vector3)(velocity * dt);
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		internal Rigidbody2D body { get { return GetComponentInParent<Rigidbody2D>(); } }
		internal virtual Vector2 Center { get { return transform.position; } }
		internal virtual Vector2 Size { get { return Vector2.zero; } }
	}

	// Bounds are the world position plus offset, give or take size / 2: scale and rotation are ignored.
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1), offset;
		internal override Vector2 Center { get { return (Vector2)transform.position + offset; } }
		internal override Vector2 Size { get { return size; } }
	}

	public class Collision2D {
		public GameObject gameObject;
		public Collider2D collider;
	}

	// Only a switch for clicks.
	public class BoxCollider : Behaviour { }

	public static class Physics2D {
		static HashSet<long> ignored = new HashSet<long>();
		static HashSet<string> touching = new HashSet<string>();

		public static void IgnoreLayerCollision (int a, int b) { ignored.Add(Pair(a, b)); ignored.Add(Pair(b, a)); }
		static long Pair (int a, int b) { return (long)a << 32 | (uint)b; }

		static bool Overlap (Collider2D a, Collider2D b) {
			Vector2 d = a.Center - b.Center, s = (a.Size + b.Size) * 0.5f;
			return Mathf.Abs(d.x) < s.x && Mathf.Abs(d.y) < s.y;
		}

		internal static void Step () {
			float dt = Time.fixedDeltaTime;
			Engine.registered.RemoveAll(c => c.destroyed);
			List<Collider2D> colliders = new List<Collider2D>();
			foreach (Component c in Engine.registered) {
				Collider2D col = c as Collider2D;
				if (col != null && col.isEnabled && col.gameObject.activeInHierarchy) colliders.Add(col);
			}
			foreach (Component c in Engine.registered.ToArray()) {
				Rigidbody2D rb = c as Rigidbody2D;
				if (rb == null || !rb.gameObject.activeInHierarchy) continue;
				rb.Move(dt);
				if (!rb.isKinematic) Land(rb, colliders);
			}

			HashSet<string> now = new HashSet<string>();
			List<KeyValuePair<Collider2D, Collider2D>> began = new List<KeyValuePair<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ra = a.body, rb = b.body;
					if (ra == rb || ignored.Contains(Pair(a.gameObject.layer, b.gameObject.layer)) || !Overlap(a, b)) continue;
					string key = a.GetHashCode() + ":" + b.GetHashCode();
					now.Add(key);
					if (!touching.Contains(key)) began.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
				}
			touching = now;
			foreach (KeyValuePair<Collider2D, Collider2D> p in began) {
				bool trigger = p.Key.isTrigger || p.Value.isTrigger;
				Enter(p.Key, p.Value, trigger);
				Enter(p.Value, p.Key, trigger);
			}
		}

		// A body falling onto a non-trigger collider without a body stays on top of it, at rest.
		static void Land (Rigidbody2D rb, List<Collider2D> colliders) {
			foreach (Collider2D own in colliders) {
				if (own.isTrigger || own.body != rb) continue;
				foreach (Collider2D floor in colliders) {
					if (floor.isTrigger || floor.body != null || !Overlap(own, floor) || rb.velocity.y > 0) continue;
					float top = floor.Center.y + floor.Size.y / 2, bottom = own.Center.y - own.Size.y / 2;
					if (own.Center.y < floor.Center.y) continue;
					rb.transform.position += new Vector3(0, top - bottom, 0);
					rb.velocity = new Vector2(rb.velocity.x, 0);
				}
			}
		}

		// The message goes to the collider's object, and to its body's object when that is another one.
		static void Enter (Collider2D self, Collider2D other, bool trigger) {
			if (!self || !other) return;
			object arg = trigger ? (object)other : new Collision2D { gameObject = other.gameObject, collider = other };
			string message = trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
			self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody2D body = self.body;
			if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
