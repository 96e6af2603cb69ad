// Stand-in for the Unity engine (UnityEngine): bodies that step under forces and gravity, colliders and ray tests.
// Joints hold their bodies; contacts are not solved here: the host solves or reports them (Engine.afterPhysics, OnCollisionEnter2D).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Bodies integrate their accumulated force and gravity and then clear the force each step. A
	/// 2D ray tests enabled boxes as axis-aligned slabs and keeps the nearest entry distance.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float mass = 1;
		public float gravityScale = 1;
		public bool isKinematic;
		public bool fixedAngle;
		Vector2 force;
		float torque;

		public void AddForce(Vector2 f) { force += f; }
		public void AddTorque(float t) { torque += t; }

		internal void Step(float dt)
		{
			if (!isKinematic)
			{
				velocity += (force / mass + Physics2D.gravity * gravityScale) * dt;
				// Torque is divided by mass here, where Unity divides by the body's rotational
				// inertia.
				angularVelocity += torque / mass * dt * Mathf.Rad2Deg;
			}
			force = Vector2.zero;
			torque = 0;
			transform.position = transform.position + (Vector3)(velocity * dt);
			if (!fixedAngle && angularVelocity != 0)
				transform.rotation = Quaternion.AngleAxis(angularVelocity * dt, Vector3.forward) * transform.rotation;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;
		public bool isKinematic;
		Vector3 force;

		public void AddForce(Vector3 f) { force += f; }
		/// <summary>
		/// The position is ignored, so no torque results, unlike Unity, which also turns the body
		/// when the force is applied off its centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 f, Vector3 position) { force += f; }

		internal void Step(float dt)
		{
			if (isKinematic) { force = Vector3.zero; return; }
			velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			force = Vector3.zero;
			transform.position = transform.position + velocity * dt;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider { }

	/// <summary>Keeps its body within distance of a world point (exactly at it unless maxDistanceOnly).</summary>
	public class DistanceJoint2D : Behaviour
	{
		public Vector2 connectedAnchor;
		public float distance = 1;
		public bool maxDistanceOnly;

		internal void Hold()
		{
			Rigidbody2D body = GetComponent<Rigidbody2D>();
			Vector2 away = (Vector2)transform.position - connectedAnchor;
			if (body == null || away.sqrMagnitude == 0 || (maxDistanceOnly && away.magnitude <= distance)) return;
			Vector2 n = away.normalized, p = connectedAnchor + n * distance;
			transform.position = new Vector3(p.x, p.y, transform.position.z);
			float outward = body.velocity.x * n.x + body.velocity.y * n.y;
			if (outward > 0 || !maxDistanceOnly) body.velocity -= n * outward;
		}
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
		public Vector2 normal;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Collider2D collider;
		public Rigidbody2D rigidbody;
		public Vector2 relativeVelocity;
		public ContactPoint2D[] contacts;
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public Vector2 normal;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
	}

	public struct RaycastHit
	{
		public float distance;
		public Vector3 point;
		public Vector3 normal;
		public Collider collider;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);

		/// <summary>The nearest enabled BoxCollider2D box on the mask's layers that the ray meets.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D();
			Vector2 d = direction.normalized;
			foreach (Component c in Engine.AllComponents())
			{
				BoxCollider2D box = c as BoxCollider2D;
				if (box == null || !box.enabled || !box.gameObject.activeInHierarchy || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
				// Box rotation is ignored and each box is tested as axis-aligned, whereas Unity
				// tests rotated boxes in their rotated shape.
				Vector3 s = box.transform.lossyScale;
				Vector2 center = (Vector2)box.transform.position + new Vector2(box.offset.x * s.x, box.offset.y * s.y);
				Vector2 half = new Vector2(Math.Abs(box.size.x * s.x) / 2, Math.Abs(box.size.y * s.y) / 2);
				float tmin = 0, tmax = distance;
				Vector2 normal = Vector2.zero;
				bool miss = false;
				for (int axis = 0; axis < 2 && !miss; axis++)
				{
					float o = axis == 0 ? origin.x : origin.y, dir = axis == 0 ? d.x : d.y;
					float lo = (axis == 0 ? center.x - half.x : center.y - half.y), hi = (axis == 0 ? center.x + half.x : center.y + half.y);
					if (Math.Abs(dir) < 1e-8f) { if (o < lo || o > hi) miss = true; continue; }
					float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
					float sign = -1;
					if (t1 > t2) { float k = t1; t1 = t2; t2 = k; sign = 1; }
					if (t1 > tmin) { tmin = t1; normal = axis == 0 ? new Vector2(sign, 0) : new Vector2(0, sign); }
					if (t2 < tmax) tmax = t2;
					if (tmin > tmax) miss = true;
				}
				if (miss || (best.collider != null && tmin >= best.distance)) continue;
				best.collider = box;
				best.distance = tmin;
				best.point = origin + d * tmin;
				best.normal = normal;
			}
			return best;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>No 3D collider shapes are modelled, so a ray meets nothing.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit();
			return false;
		}
	}
}
