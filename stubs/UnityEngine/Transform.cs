// Stand-in for the Unity engine: Transform (position, rotation and scale in a parent hierarchy).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Local position, rotation and scale under an optional parent; enumerates its children.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		[NonSerialized]
		Transform m_Parent;
		[NonSerialized]
		List<Transform> m_Children = new List<Transform>();

		/// <summary>
		/// Setting the parent keeps the world position, rotation and scale.
		/// </summary>
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				Attach(value);
				position = p;
				rotation = r;
				localScale = value ? Divide(s, value.lossyScale) : s;
				Host.Refresh(gameObject);
			}
		}

		internal void Attach(Transform value)
		{
			if (m_Parent) m_Parent.m_Children.Remove(this);
			m_Parent = value;
			if (value) value.m_Children.Add(this);
		}

		public Vector3 position
		{
			get { return m_Parent ? m_Parent.rotation * Vector3.Scale(m_Parent.lossyScale, localPosition) + m_Parent.position : localPosition; }
			set { localPosition = m_Parent ? Divide(Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position), m_Parent.lossyScale) : value; }
		}

		public Quaternion rotation
		{
			get { return m_Parent ? m_Parent.rotation * localRotation : localRotation; }
			set { localRotation = m_Parent ? Quaternion.Inverse(m_Parent.rotation) * value : value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Multiplies the local scales along the chain and ignores parent rotation. Unity's
		/// lossyScale also reflects rotated, non-uniformly scaled parents.
		/// </summary>
		public Vector3 lossyScale { get { return m_Parent ? Vector3.Scale(m_Parent.lossyScale, localScale) : localScale; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position, Vector3.up); }

		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
	}
}
