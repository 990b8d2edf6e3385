/*
 * Points a HUD pickup's tween at the health icon and returns the heart to its pool when the tween
 * ends.
 */
using UnityEngine;

[RequireComponent(typeof(HUDObject))]
public class Heart : MonoBehaviour 
{
	internal HUDObject m_HudObject;
	
	private void Awake()
	{
		m_HudObject = GetComponent<HUDObject>();	
	}
	
	private void Start()
	{
		m_HudObject.m_TweenConfig.position(Interface.s_Instance.m_HudHealthIcon.gameObject.transform.position, false)
														.scale(0.5f, true);
	}

	/// <summary>
	/// Reached through HUDObject's SendMessage.
	/// </summary>
	private void OnHUDTweenComplete()
	{
		gameObject.SetActive(false);
		Singleton<Pool<Heart>>.instance.Store(this);
	}
}
