using UnityEngine;

/// <summary>
/// Menu and game music, muted by the "Sound" setting, and the game-over sound.
/// </summary>
public class GameAudio : Singleton<GameAudio>
{
	[SerializeField]
	private AudioSource m_MenuMusic;
	
	[SerializeField]
	private AudioSource m_GameMusic;
	
	[SerializeField]
	private AudioSource m_GameOverSound;
	
	public void UpdateMusic()
	{
		bool mute = PlayerPrefs.GetInt("Sound", 1) == 0;
		m_MenuMusic.mute = mute;
		m_GameMusic.mute = mute;
	}
	
	public void InGame()
	{
		m_MenuMusic.Stop();
		m_GameMusic.Play();
	}
	
	public void GameOver()
	{
		m_GameMusic.Stop();
		m_GameOverSound.Play();
	}
}
