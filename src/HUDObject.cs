/*
 * Launches a pooled HUD pickup with a random impulse and, once its lifetime passes, runs a tween
 * from a shared config, reporting the end by message. OnEnable launches, Update starts the tween
 * once, and OnDisable restores scale, velocity and lifetime for reuse.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class HUDObject : MonoBehaviour 
{
	//Component
	internal Transform m_Transform;
	private Rigidbody m_Rigidbody;
	private AudioSource m_AudioSource;
	
	//Properties
	public float lifetime, force, torque;
	private float m_InitialLifetime;
	
	[SerializeField]
	internal float m_JumpTime;
	
	//Dead
	internal float m_DeadTime = 0f;
	
	//Tween
	private GoTween m_Tween;
	/// <summary>
	/// Internal so sibling components such as Heart can add tween targets before it first runs.
	/// </summary>
	internal GoTweenConfig m_TweenConfig;
	private Vector3 m_InitialScale;
	
	private void Awake()
	{
		m_Transform = GetComponent<Transform>();
		m_Rigidbody = GetComponent<Rigidbody>();
		m_AudioSource = GetComponent<AudioSource>();
		
		m_InitialScale = m_Transform.localScale;
		m_InitialLifetime = lifetime;
		
		m_TweenConfig = new GoTweenConfig().setEaseType(GoEaseType.BackIn);
		m_TweenConfig.onComplete(OnTweenComplete);
	}
	
	private void OnEnable()
	{
		m_Rigidbody.useGravity = true;

		// With lifetime 2 and enabling at time 10, the tween starts on the first frame after 12.
		m_DeadTime = Time.time + lifetime;
		
		if(m_AudioSource)
		{
			m_AudioSource.Play();
		}
		
		m_Rigidbody.AddForce(force * Random.insideUnitSphere, ForceMode.Impulse);
		m_Rigidbody.AddTorque(torque * Random.insideUnitSphere, ForceMode.Impulse);
	}
	
	private void OnDisable()
	{
		if(m_Tween != null)
		{
			m_Tween.complete();
			m_Tween.destroy();
		}
		
		m_Transform.localScale = m_InitialScale;
		m_Rigidbody.angularVelocity = Vector3.zero;
		m_Rigidbody.velocity = Vector3.zero;
		lifetime = m_InitialLifetime;
	}
	
	private void Update()
	{
		if(Time.time > m_DeadTime)
		{
			// Pushes the deadline out of reach so this branch runs once per enable.
			m_DeadTime = int.MaxValue;
			if(m_Tween != null)
			{
				m_Tween.complete();
				m_Tween.destroy();
			}
			m_Rigidbody.velocity = Vector3.zero;
			m_Tween = Go.to(m_Transform, m_JumpTime, m_TweenConfig);
		}
	}
	
	private void OnTweenComplete(AbstractGoTween tween)
	{
		SendMessage("OnHUDTweenComplete", SendMessageOptions.DontRequireReceiver);
	}
}
