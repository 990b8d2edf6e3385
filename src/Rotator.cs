/*
 * Spins the object in place about world up at speed degrees per second, so a speed of 90 makes a
 * quarter turn each second.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
    public float speed;

	private Transform m_Transform;

	private void Awake ()
	{
		this.m_Transform = base.GetComponent<Transform>();
	}

	private void FixedUpdate ()
	{
		this.m_Transform.RotateAround(this.m_Transform.position, Vector3.up, this.speed * Time.fixedDeltaTime);
	}
}
