using UnityEngine;

/// <summary>
/// Camera rig that follows the monster's main or secondary pivot and shakes its camera.
/// </summary>
public class GameCamera : Singleton<GameCamera>
{
	[SerializeField]
	internal Camera m_Camera;
	
	internal bool m_Follow;
	
	[SerializeField]
	private Transform m_MainPivot;
	
	[SerializeField]
	private Transform m_SecondaryPivot;
	
	private Transform m_Pivot;
	private Transform m_Transform;
	private GoTweenConfig m_ShakeConfig;
	private GoTween m_LastTween;
	
	private void Awake()
	{
		m_Transform = GetComponent<Transform>();
		m_ShakeConfig = new GoTweenConfig().shake(new Vector3(0.15f, 0.15f, 0.15f), GoShakeType.Position, 1, true);
	}
	
	public void UseMainPivot()
	{
		m_Pivot = m_MainPivot;
		m_Follow = true;
	}
	
	public void UseSecondaryPivot()
	{
		m_Pivot = m_SecondaryPivot;
		m_Follow = true;
	}
	
	private void LateUpdate()
	{
		if (m_Follow)
		{
			m_Transform.position = m_Pivot.position;
			m_Transform.rotation = m_Pivot.rotation;
		}
	}
	
	public void Shake()
	{
		// As Logo.Shake: the running shake ends before the next starts.
		if (m_LastTween != null)
		{
			m_LastTween.complete();
			m_LastTween.destroy();
		}
		
		m_LastTween = Go.to(m_Camera.transform, 0.2f, m_ShakeConfig);
	}
}
