using UnityEngine;

/// <summary>
/// Shows the special camera effect only while the leprechaun is the chosen monster.
/// </summary>
public class ActiveFX : MonoBehaviour
{
	[SerializeField]
	private GameObject m_SpecialEffect;
	
	private void Start()
	{
		CheckIfWeNeedToActivateSpecialShader();
	}
	
	public void CheckIfWeNeedToActivateSpecialShader()
	{
		m_SpecialEffect.SetActive(PlayerPrefs.GetString("Monster") == "leprechaun");
	}
}
