// Stand-in for the Unity engine: plain 2D physics. Bodies get gravity, forces and velocity; hinges
// hold their body at a fixed offset; boxes that overlap get the trigger and collision messages.
// There is no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public struct JointAngleLimits2D { public float min, max; }

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public bool fixedAngle;
		public float mass = 1;
		public float drag;
		public float angularVelocity;
		Vector2 force, impulse;
		float torque;
		bool moving;
		Vector2 target;

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		public void AddForce(Vector2 f) { AddForce(f, ForceMode2D.Force); }
		public void AddForce(Vector2 f, ForceMode2D mode)
		{
			if (mode == ForceMode2D.Force) force += f;
			else impulse += f;
		}
		public void AddRelativeForce(Vector2 f) { AddForce(Transform.Rotate(new Vector3(0, 0, transform.eulerAngles.z), f)); }
		/// <summary>
		/// The point is ignored: the force acts at the centre and adds no torque, whereas Unity
		/// also turns the body by the point's offset from its centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector2 f, Vector2 point) { AddForce(f); }
		public void AddTorque(float t) { torque += t; }
		/// <summary>Done at the next physics step.</summary>
		public void MovePosition(Vector2 p) { moving = true; target = p; }

		internal void Step(float dt)
		{
			if (!isKinematic)
			{
				velocity += (Physics2D.gravity + force / mass) * dt + impulse / mass;
				velocity *= Mathf.Clamp01(1 - drag * dt);
				if (!fixedAngle)
				{
					angularVelocity += torque / mass * Mathf.Rad2Deg * dt;
					transform.eulerAngles.z += angularVelocity * dt;
				}
			}
			force = impulse = Vector2.zero;
			torque = 0;
			position = moving ? target : position + velocity * dt;
			moving = false;
		}
	}

	/// <summary>A box with an offset and a size, scaled with its object.</summary>
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Vector2 size = Vector2.one;

		/// <summary>Its own body or the nearest parent's.</summary>
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody2D) return t.rigidbody2D;
				return null;
			}
		}

		internal void Bounds(out Vector2 min, out Vector2 max)
		{
			Vector3 scale = transform.lossyScale;
			Vector2 center = (Vector2)transform.position + new Vector2(offset.x * scale.x, offset.y * scale.y);
			Vector2 half = new Vector2(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y)) / 2;
			min = center - half;
			max = center + half;
		}
	}

	public class BoxCollider2D : Collider2D { }

	/// <summary>While enabled, keeps its body at the offset to the connected body it had when it took hold.</summary>
	public class HingeJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		/// <summary>
		/// Limits are never read. Unity's hinge lets the body swing about the anchor within them,
		/// while Hold pins the body rigidly at its offset.
		/// </summary>
		public JointAngleLimits2D limits;
		Vector2 offset;
		bool holding;

		internal void Hold()
		{
			Rigidbody2D body = rigidbody2D;
			holding = holding && enabled && connectedBody && body;
			if (!enabled || !connectedBody || !body) return;
			if (!holding) offset = body.position - connectedBody.position;
			holding = true;
			body.position = connectedBody.position + offset;
			body.velocity = connectedBody.velocity;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Rigidbody2D rigidbody;
		public Vector2 point;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public class Collision2D
	{
		public Collider2D collider;
		public Rigidbody2D rigidbody { get { return collider.attachedRigidbody; } }
		public Transform transform { get { return collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static readonly HashSet<int> ignored = new HashSet<int>();
		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		internal static void Clear()
		{
			gravity = new Vector2(0, -9.81f);
			ignored.Clear();
			touching.Clear();
		}

		static int Pair(int a, int b) { return Math.Min(a, b) * 32 + Math.Max(a, b); }
		public static void IgnoreLayerCollision(int a, int b, bool ignore)
		{
			if (ignore) ignored.Add(Pair(a, b));
			else ignored.Remove(Pair(a, b));
		}
		public static bool GetIgnoreLayerCollision(int a, int b) { return ignored.Contains(Pair(a, b)); }

		static List<Collider2D> Colliders()
		{
			return Engine.All<Collider2D>().Where(c => c.enabled).ToList();
		}

		/// <summary>The nearest collider on a layer in the mask along the ray.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			Vector2 d = direction.normalized;
			RaycastHit2D hit = new RaycastHit2D();
			foreach (Collider2D c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.Bounds(out Vector2 min, out Vector2 max);
				float near = 0, far = distance;
				if (!Slab(origin.x, d.x, min.x, max.x, ref near, ref far) || !Slab(origin.y, d.y, min.y, max.y, ref near, ref far)) continue;
				distance = near;
				hit = new RaycastHit2D { collider = c, rigidbody = c.attachedRigidbody, point = origin + d * near };
			}
			return hit;
		}

		static bool Slab(float origin, float d, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(d) < 1e-6f) return origin >= min && origin <= max;
			float t1 = (min - origin) / d, t2 = (max - origin) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody2D body in Engine.All<Rigidbody2D>()) body.Step(dt);
			foreach (HingeJoint2D hinge in Engine.All<HingeJoint2D>()) hinge.Hold();
			List<Collider2D> colliders = Colliders();
			var now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
					a.Bounds(out Vector2 amin, out Vector2 amax);
					b.Bounds(out Vector2 bmin, out Vector2 bmax);
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y) continue;
					var pair = a.id < b.id ? Tuple.Create(a, b) : Tuple.Create(b, a);
					now.Add(pair);
					bool was = touching.Contains(pair);
					// Solid pairs only ever get OnCollisionEnter2D; Unity would also send
					// OnCollisionStay2D while they touch and OnCollisionExit2D when they part.
					if (a.isTrigger || b.isTrigger) Contact(pair, was ? "OnTriggerStay2D" : "OnTriggerEnter2D");
					else if (!was) Contact(pair, "OnCollisionEnter2D");
				}
			foreach (var pair in touching)
				if (!now.Contains(pair) && !pair.Item1.destroyed && !pair.Item2.destroyed && (pair.Item1.isTrigger || pair.Item2.isTrigger))
					Contact(pair, "OnTriggerExit2D");
			touching = now;
		}

		static void Contact(Tuple<Collider2D, Collider2D> pair, string message)
		{
			bool collision = message == "OnCollisionEnter2D";
			Engine.SendTo(pair.Item1.gameObject, message, collision ? new Collision2D { collider = pair.Item2 } : (object)pair.Item2);
			Engine.SendTo(pair.Item2.gameObject, message, collision ? new Collision2D { collider = pair.Item1 } : (object)pair.Item1);
		}
	}
}
