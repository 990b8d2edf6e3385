/*
 * Controls whether the social sign-in and achievement buttons are shown, and swaps the sound
 * button's normal and pressed sprites to match the sound setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsUI : MonoBehaviour
{
    [SerializeField]
    internal Button m_GooglePayBtn;

    [SerializeField]
    internal Button m_GoogleAchievementBtn;

    [SerializeField]
    internal Button m_soundBtn;
    internal Image m_soundImg;
    [SerializeField]
    internal Sprite m_soundNormalSprite;
    [SerializeField]
    internal Sprite m_soundPressedSprite;
    [SerializeField]
    internal Sprite m_noSoundNormalSprite;
    [SerializeField]
    internal Sprite m_noSoundPressedSprite;

    public void CheckGooglePlayButton (Interface.State gameState = Interface.State.Main)
    {
        // In the End state the sign-in button is always shown. Otherwise it is shown only when a
        // social manager exists and is not authenticated, and it stays unchanged when there is no
        // social manager.
        if (gameState == Interface.State.End)
        {
            SetGooglePlayButtonActive (true, Interface.State.End);
        }
        else if (SocialManager.s_Instance)
        {
            SetGooglePlayButtonActive (!SocialManager.s_Instance.IsAuthenticated);
        }
    }

    public void ActiveAchievementButton ()
    {
        m_GoogleAchievementBtn.gameObject.SetActive (true);
    }

    public void SetGooglePlayButtonActive (bool active, Interface.State gameState = Interface.State.Main)
    {
        if (gameState == Interface.State.End)
        {
            m_GooglePayBtn.gameObject.SetActive (true);
        }
        else
        {
            m_GooglePayBtn.gameObject.SetActive (active);
        }
    }

    public void ChangeSoundSpriteButton (bool soundActive)
    {
        if (m_soundImg == null)
        {
            // Looked up and cached on first use, because this field is not serialized.
            m_soundImg = m_soundBtn.gameObject.GetComponent<Image> ();
        }

        // SpriteState is a struct, so the edited copy must be assigned back to take effect.
        SpriteState state = m_soundBtn.spriteState;

        if (soundActive)
        {
            m_soundImg.sprite = m_soundNormalSprite;
            state.pressedSprite = m_soundPressedSprite;
        }
        else
        {
            m_soundImg.sprite = m_noSoundNormalSprite;
            state.pressedSprite = m_noSoundPressedSprite;
        }

        m_soundBtn.spriteState = state;
    }
}
