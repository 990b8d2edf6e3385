using UnityEngine;

/// <summary>
/// Pooled police bullet: damages the monster it hits, and goes back to the pool on a hit or once its
/// lifetime runs out.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class Bullet : MonoBehaviour
{
	internal Transform m_Transform;
	internal Rigidbody m_Rigidbody;
	
	public int damage;
	public bool byFire;
	public float lifetime;
	
	private float m_StartTime;
	
	private void Awake()
	{
		m_Transform = GetComponent<Transform>();
		m_Rigidbody = GetComponent<Rigidbody>();
	}
	
	private void OnEnable()
	{
		m_StartTime = Time.time;
	}
	
	private void Update()
	{
		if (Time.time - m_StartTime > lifetime)
		{
			Singleton<Pool<Bullet>>.instance.Store(this);
		}
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			Monster.instance.Damage(damage, byFire);
			Singleton<Pool<Bullet>>.instance.Store(this);
		}
	}
	
	private void OnDisable()
	{
		m_Rigidbody.velocity = Vector3.zero;
		m_Rigidbody.angularVelocity = Vector3.zero;
	}
}
