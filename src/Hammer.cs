/*
 * Swings a transform back and forth with a looping ping-pong rotation tween, holding it at the
 * start pose while disabled.
 */
using UnityEngine;

public class Hammer : MonoBehaviour 
{
	[SerializeField]
	private float m_Duration;
	
	[SerializeField]
	private Transform m_Pivot;
	
	[SerializeField]
	private Vector3 m_EndRotation;
	
	[SerializeField]
	private GoEaseType m_Ease;
	
	private GoTweenConfig m_Config;
	private GoTween m_Tween;
	
	internal Transform m_Transform;
	
	private void Awake()
	{
		m_Transform = transform;
		
		m_Config = new GoTweenConfig()
									.setEaseType(m_Ease)
									.setIterations(-1);
		
		m_Config.loopType = GoLoopType.PingPong;
	}
	
	private void Start()
	{
		// Set here rather than in Awake so the target is the Start-time angles plus m_EndRotation.
		m_Config.rotation(m_Transform.eulerAngles + m_EndRotation, false);
		m_Tween = Go.to(m_Transform, m_Duration, m_Config);
	}
	
	private void OnEnable()
	{
		// Skipped on the first enable, which comes before Start creates the tween.
		if(m_Tween != null)
		{
			m_Tween.complete();
			m_Tween.play();
		}
	}
	
	private void OnDisable()
	{
		if(m_Tween != null)
		{
			//Back to normal position;
			m_Tween.restart(true);
			m_Tween.pause();
		}
	}
}
