using UnityEngine;

/// <summary>
/// Pickup that flies to the HUD coin icon at half size, then goes back to the pool.
/// </summary>
[RequireComponent(typeof(HUDObject))]
public class Coin : MonoBehaviour
{
	internal HUDObject m_HudObject;
	
	[SerializeField]
	private Material m_NormalMaterial;
	
	[SerializeField]
	private Material m_SpecialMaterial;
	
	private void Awake()
	{
		m_HudObject = GetComponent<HUDObject>();
	}
	
	private void Start()
	{
		m_HudObject.m_TweenConfig.position(Interface.s_Instance.m_HudCoinIcon.position, false)
														.scale(0.5f, true);
	}
	
	public void SetCoinMaterial(bool specialCoin)
	{
		GetComponentInChildren<Renderer>().material = specialCoin ? m_SpecialMaterial : m_NormalMaterial;
	}

	private void OnHUDTweenComplete()
	{
		gameObject.SetActive(false);
		Singleton<Pool<Coin>>.instance.Store(this);
	}
}
