/*
 * Breaks everything on the punch mask inside its sphere colliders' areas by sending each hit
 * object a Break message. If anything was hit, it plays the punch sound and shakes the camera
 * once. An object overlapping two spheres gets Break twice.
 */
using UnityEngine;

public class Puncher : MonoBehaviour
{
	[SerializeField]
	internal SphereCollider[] m_Colliders;

	[SerializeField]
	private LayerMask m_PunchMask;

	[SerializeField]
	private AudioSource m_PunchSource;

	public void Punch()
	{
		bool hit = false;
		for (int i = 0; i < this.m_Colliders.Length; i++)
		{
			Collider[] hits = Physics.OverlapSphere(this.m_Colliders[i].center + this.m_Colliders[i].transform.position, this.m_Colliders[i].radius, this.m_PunchMask.value);
			for (int j = 0; j < hits.Length; j++)
			{
				hit = true;
				hits[j].gameObject.SendMessage("Break", SendMessageOptions.DontRequireReceiver);
			}
		}
		if (hit)
		{
			this.m_PunchSource.Play();
			GameCamera.instance.Shake();
		}
	}
}
