/*
 * Loads the configured scene additively, after social authentication when a SocialManager exists.
 * manualStart stays true from Start until FinishLoad, which also destroys this loader.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{
	public static bool manualStart;
    public static Loader instance;
	[SerializeField]
	[SceneName]
	string m_Level;
	
	// Uses this for initialization
	void Awake ()
	{
        Language.Stub();
		instance = this;
	}
	
	void Start ()
	{
		manualStart = true;
		if (SocialManager.s_Instance)
		{
			SocialManager.s_Instance.Authenticate(OnAuthenticated, false);
		}
		else
		{
			OnAuthenticated();
		}
	}
	
	void OnAuthenticated ()
	{
		Application.LoadLevelAdditive(m_Level);
	}
	
	public void FinishLoad ()
	{
		manualStart = false;
		Destroy(gameObject);
	}
}
