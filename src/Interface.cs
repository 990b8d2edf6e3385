/*
 * Runs the game's UI and is the target of its buttons. Awake publishes the instance in s_Instance,
 * and other code uses it for the HUD icons, the floor text and the preloader. Each frame Update
 * reads the monster's floor, and on the first frame after the monster dies it moves from Main to
 * End and refreshes the sign-in buttons. The other methods switch panels, update the HUD, handle
 * sound and sign-in, and log purchase events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game UI: HUD floor and heart icon, menu, preloader, messages, and the targets of its buttons.
/// </summary>
public class Interface : MonoBehaviour
{
	/// <summary>
	/// Main until the monster dies and End afterwards; nothing here sets it back.
	/// </summary>
	public enum State { Main, End }
	
	/// <summary>
	/// Set by each Awake, so the latest Interface wins; Scenes.Start waits for it.
	/// </summary>
	internal static Interface s_Instance;
	
	[SerializeField]
	internal Transform m_HudHealthIcon;
	[SerializeField]
	internal Transform m_HudCoinIcon;
	[SerializeField]
	internal Camera m_UiCamera;
	[SerializeField]
	private Text m_FloorText;
	[SerializeField]
	private Image m_HeartIcon;
	[SerializeField]
	private Sprite m_HeartSprite;
	[SerializeField]
	private Sprite m_HeartWarningSprite;
	[SerializeField]
	private GameObject m_Menu;
	[SerializeField]
	private GameObject m_Hud;
	[SerializeField]
	private GameObject m_Preloader;
	[SerializeField]
	private GameObject m_Message;
	[SerializeField]
	private Text m_MessageTitle;
	[SerializeField]
	private Text m_MessageText;
	[SerializeField]
	private Button m_RemoveAdsBtn;
	[SerializeField]
	internal SettingsUI m_SettingsUI;
	
	internal State m_State;
	
	private void Awake()
	{
		s_Instance = this;
	}
	
	private void Update()
	{
		// Reading currentFloor refreshes the monster's cached floor, and this HUD when it rises.
		int floor = Monster.instance.currentFloor;
		// The end state starts on the first frame after death.
		if (m_State == State.Main && Monster.instance.m_Dead)
		{
			m_State = State.End;
			// SettingsUI receives End, so the sign-in buttons reflect the finished run.
			CheckSignIn();
		}
	}
	
	public void UpdateCurrentFloor()
	{
		// Uses the cached floor that Update's read of currentFloor has already refreshed.
		m_FloorText.text = Monster.instance.m_LastCachedFloor.ToString();
	}
	
	public void UpdateHeartIcon(bool warning)
	{
		m_HeartIcon.sprite = warning ? m_HeartWarningSprite : m_HeartSprite;
	}
	
	public void ShowMenuButtons()
	{
		m_Menu.SetActive(true);
		CheckSignIn();
	}
	
	public void ShowPreloader()
	{
		m_Preloader.SetActive(true);
	}
	
	public void HidePreloader()
	{
		m_Preloader.SetActive(false);
	}
	
	public void ShowMessage(string title, string message)
	{
		m_MessageTitle.text = title;
		m_MessageText.text = message;
		m_Message.SetActive(true);
	}
	
	public void EnableRemoveAdsBtn()
	{
		m_RemoveAdsBtn.interactable = true;
	}
	
	public void RemoveAds()
	{
		m_RemoveAdsBtn.gameObject.SetActive(false);
		PlayerPrefs.SetInt("RemoveAds", 1);
	}
	
	public void TrackInAppPurchase(string item)
	{
		Analytics.Log("inAppPurchase", new Dictionary<string, object>{ {"item", item} });
	}
	
	public void TrackInAppPurchaseCompleted(string item)
	{
		Analytics.Log("inAppPurchaseCompleted", new Dictionary<string, object>{ {"item", item} });
	}
	
	public void TraceUnlockCharacters(string id)
	{
		Analytics.Log("unlockCharacter", new Dictionary<string, object>{ {"id", id} });
	}
	
	public void Play()
	{
		m_Menu.SetActive(false);
		m_Hud.SetActive(true);
		// Play still works when no Loader exists.
		if (Loader.instance)
		{
			Loader.instance.FinishLoad();
		}
		Monster.instance.FirstPlay();
	}
	
	public void Pause(bool pause)
	{
		Settings.s_Instance.m_Paused = pause;
	}
	
	public void ToggleSound()
	{
		// A missing key counts as 1 (on), so `on` is the new state: with 1 stored, on is false and
		// 0 is written, muting the music.
		bool on = PlayerPrefs.GetInt("Sound", 1) == 0;
		PlayerPrefs.SetInt("Sound", on ? 1 : 0);
		GameAudio.instance.UpdateMusic();
		m_SettingsUI.ChangeSoundSpriteButton(on);
	}
	
	public void SignIn()
	{
		// CheckSignIn runs when the attempt finishes, whatever its result.
		SocialManager.s_Instance.Authenticate(CheckSignIn, false);
	}
	
	private void CheckSignIn()
	{
		m_SettingsUI.CheckGooglePlayButton(m_State);
		// Null-checked because the manager lives in the Loader scene.
		if (SocialManager.s_Instance && SocialManager.s_Instance.IsAuthenticated)
		{
			m_SettingsUI.ActiveAchievementButton();
		}
	}
}
