using UnityEngine;

/// <summary>
/// Pooled effect placed where a person was punched.
/// </summary>
public class DeadEffect : MonoBehaviour
{
	internal Transform m_Transform;
	
	private void Awake()
	{
		m_Transform = GetComponent<Transform>();
	}
}
