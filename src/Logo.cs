/*
 * Forwards menu and jump requests to the interface and the monster, and shakes a target's position
 * for 0.2 seconds. Shake and OnDestroy complete and destroy the previous tween first, so shakes
 * don't pile up.
 */
using UnityEngine;

public class Logo : MonoBehaviour
{
	[SerializeField]
	Transform m_TweenTarget;
	
	GoTweenConfig m_TweenConfig;
	GoTween m_LastTween;
	
	void Awake ()
	{
		m_TweenConfig = new GoTweenConfig().shake(new Vector3(0.15f, 0.15f, 0.15f), GoShakeType.Position, 1, false);
	}

	
	public void ShowButtons ()
	{
        Interface.s_Instance.ShowMenuButtons();
	}

	
	public void JumpToBuilding ()
	{
		Monster.instance.JumpToBuilding();
	}
	
	public void Shake ()
	{
		if (m_LastTween != null)
		{
			m_LastTween.complete();
			m_LastTween.destroy();
		}
		
		m_LastTween = Go.to(m_TweenTarget, 0.2f, m_TweenConfig);
	}
	
	void OnDestroy ()
	{
		if (m_LastTween != null)
		{
			m_LastTween.complete();
			m_LastTween.destroy();
		}
		m_LastTween = null;
	}
}
