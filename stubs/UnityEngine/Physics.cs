// Stand-in for the Unity engine: rigidbodies, colliders, character controller and overlap queries (axis-aligned boxes).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse, VelocityChange, Acceleration }

	/// <summary>
	/// Moved by the host's fixed steps while not kinematic.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!isKinematic) velocity += Change(force, mode); }
		/// <summary>
		/// Torque here is divided by mass like a force. Unity applies torque through the body's
		/// inertia tensor instead.
		/// </summary>
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!isKinematic) angularVelocity += Change(torque, mode); }

		Vector3 Change(Vector3 v, ForceMode mode)
		{
			if (mode == ForceMode.VelocityChange) return v;
			if (mode == ForceMode.Acceleration) return v * Time.fixedDeltaTime;
			return mode == ForceMode.Impulse ? v / mass : v * Time.fixedDeltaTime / mass;
		}
	}

	/// <summary>
	/// An axis-aligned box from the transform's position and scale; rotation is ignored.
	/// </summary>
	public abstract class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public abstract Bounds bounds { get; }
		internal bool active { get { return enabled && !m_Destroyed && gameObject.inScene && gameObject.activeInHierarchy; } }
		protected Vector3 Center(Vector3 center) { return transform.position + Vector3.Scale(center, transform.lossyScale); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(Center(center), Vector3.Scale(size, transform.lossyScale)); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public override Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(Center(center), Vector3.one * radius * 2f * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)))); } }
	}

	/// <summary>
	/// Moves without being blocked, and reports each solid collider it ends up overlapping.
	/// </summary>
	public class CharacterController : Collider
	{
		public float height = 2f, radius = 0.5f;
		public Vector3 center;
		public bool detectCollisions = true;
		public bool isGrounded;

		public override Bounds bounds { get { return new Bounds(Center(center), Vector3.Scale(new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f), transform.lossyScale)); } }

		/// <summary>
		/// Returns nothing, unlike Unity's Move, which returns CollisionFlags.
		/// </summary>
		public void Move(Vector3 motion)
		{
			transform.position += motion;
			isGrounded = false;
			if (!detectCollisions) return;
			foreach (Collider other in Physics.Active())
				if (other.gameObject != gameObject && !other.isTrigger && bounds.Intersects(other.bounds))
				{
					isGrounded |= motion.y < 0f;
					gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = other }, SendMessageOptions.DontRequireReceiver);
				}
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator LayerMask(int mask) { return new LayerMask { value = mask }; }
		/// <summary>
		/// Only Default and UI are known. Built-in layers such as Water give -1 here, unlike Unity,
		/// which gives 4.
		/// </summary>
		public static int NameToLayer(string name) { return name == "Default" ? 0 : name == "UI" ? 5 : -1; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static readonly HashSet<Tuple<Collider, Collider>> s_Touching = new HashSet<Tuple<Collider, Collider>>();

		internal static Collider[] Active()
		{
			return GameObject.s_All.ToArray().SelectMany(g => g.m_Components.OfType<Collider>()).Where(c => c.active).ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Active().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.SqrDistance(position) <= radius * radius).ToArray();
		}

		/// <summary>
		/// One fixed step: moves every free body, then sends enter messages for each new overlap of its colliders.
		/// </summary>
		internal static void Step()
		{
			Collider[] all = Active();
			s_Touching.RemoveWhere(p => !p.Item1.active || !p.Item2.active);
			foreach (Rigidbody body in GameObject.s_All.ToArray().Where(g => g.inScene && g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(b => b && !b.isKinematic))
			{
				if (body.useGravity) body.velocity += gravity * Time.fixedDeltaTime;
				body.transform.position += body.velocity * Time.fixedDeltaTime;
				foreach (Collider mine in all.Where(c => c.gameObject == body.gameObject))
					foreach (Collider other in all.Where(c => c.gameObject != body.gameObject))
					{
						var pair = Tuple.Create(mine, other);
						if (!mine.active || !other.active || !mine.bounds.Intersects(other.bounds))
						{
							s_Touching.Remove(pair);
							s_Touching.Remove(Tuple.Create(other, mine));
						}
						else if (!s_Touching.Contains(Tuple.Create(other, mine)) && s_Touching.Add(pair))
						{
							// Only enter messages are sent. Unity also sends OnTriggerExit and
							// OnCollisionExit when a pair separates, and pushes solid bodies
							// apart; this stub does neither.
							if (mine.isTrigger || other.isTrigger)
							{
								mine.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
								other.gameObject.SendMessage("OnTriggerEnter", mine, SendMessageOptions.DontRequireReceiver);
							}
							else
							{
								mine.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other.gameObject }, SendMessageOptions.DontRequireReceiver);
								other.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = mine.gameObject }, SendMessageOptions.DontRequireReceiver);
							}
						}
					}
			}
		}

		internal static void Reset() { s_Touching.Clear(); }
	}
}
