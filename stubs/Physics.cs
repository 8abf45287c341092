// Stand-in for Unity's physics (Rigidbody, BoxCollider, WheelCollider, Collision, Physics). Not
// Unity: plain motion with no gravity and no collision response; boxes ignore rotation; pairs
// that begin to overlap after a fixed step get OnTriggerEnter or OnCollisionEnter.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force,
		Impulse
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
		Vector3 acceleration;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// Force goes straight into acceleration and Impulse straight into velocity, with no
			// mass in this stub; Unity divides both by the body's mass.
			if (mode == ForceMode.Force)
				acceleration += force;
			else
				velocity += force;
		}

		// Pushes away from the point, lowered by the upwards modifier, falling off with distance.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			float falloff = 1 - (transform.position - explosionPosition).magnitude / explosionRadius;
			if (falloff > 0)
				AddForce((transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized * explosionForce * falloff, mode);
		}

		internal void Step(float dt)
		{
			velocity += acceleration * dt;
			acceleration = Vector3.zero;
			transform.position += velocity * dt;
		}
	}

	public class Collider : Component
	{
		static int count;
		internal readonly int id = ++count;

		public bool isTrigger;
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public Vector3 center;

		internal Vector3 Center => transform.position + center;
	}

	public class WheelCollider : Component
	{
		/// <summary>
		/// Both values are only stored here; Unity's WheelCollider steers and drives its body with
		/// them.
		/// </summary>
		public float steerAngle;
		public float motorTorque;

		public void GetWorldPose(out Vector3 pos, out Quaternion quat)
		{
			// Gives the collider's own pose, while Unity's adds suspension travel and wheel spin.
			pos = transform.position;
			quat = transform.rotation;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
		public GameObject gameObject => collider.gameObject;
	}

	public static class Physics
	{
		static HashSet<(int, int)> touching = new HashSet<(int, int)>();

		static List<BoxCollider> Boxes() =>
			GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).ToList();

		public static Collider[] OverlapSphere(Vector3 position, float radius) => Boxes().Where(c =>
		{
			var d = c.Center - position;
			float Gap(float v, float half) => Math.Max(0, Math.Abs(v) - half);
			var gap = new Vector3(Gap(d.x, c.size.x / 2), Gap(d.y, c.size.y / 2), Gap(d.z, c.size.z / 2));
			return gap.magnitude <= radius;
		}).ToArray();

		/// <summary>After each fixed step: bodies move, then new overlaps raise their enter events.</summary>
		internal static void Step()
		{
			foreach (var body in GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
				body.Step(Time.fixedDeltaTime);
			var boxes = Boxes();
			var now = new HashSet<(int, int)>();
			var entered = new List<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					var d = a.Center - b.Center;
					if ((ra is null && rb is null) || ra == rb || Math.Abs(d.x) >= (a.size.x + b.size.x) / 2
						|| Math.Abs(d.y) >= (a.size.y + b.size.y) / 2 || Math.Abs(d.z) >= (a.size.z + b.size.z) / 2)
						continue;
					var key = (Math.Min(a.id, b.id), Math.Max(a.id, b.id));
					now.Add(key);
					if (!touching.Contains(key))
						entered.Add((a, b));
				}
			touching = now;
			foreach (var (a, b) in entered)
			{
				if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy)
					continue;
				if (a.isTrigger || b.isTrigger)
				{
					Engine.SendAll(a.gameObject, "OnTriggerEnter", b);
					Engine.SendAll(b.gameObject, "OnTriggerEnter", a);
				}
				else
				{
					Engine.SendAll(a.gameObject, "OnCollisionEnter", Hit(a, b));
					Engine.SendAll(b.gameObject, "OnCollisionEnter", Hit(b, a));
				}
			}
		}

		static Collision Hit(BoxCollider self, BoxCollider other)
		{
			Vector3 Velocity(Collider c) => c.attachedRigidbody ? c.attachedRigidbody.velocity : Vector3.zero;
			var contact = new ContactPoint { point = (self.Center + other.Center) / 2, normal = (self.Center - other.Center).normalized };
			return new Collision { collider = other, relativeVelocity = Velocity(other) - Velocity(self), contacts = new[] { contact } };
		}
	}
}
