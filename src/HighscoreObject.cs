/*
 * Fills two text meshes with localized labels and the Monster's last highscore each time it is
 * enabled.
 */
using UnityEngine;

public class HighscoreObject : MonoBehaviour
{
	//Transform
	internal Transform m_Transform;
	public TextMesh highscore;
	public TextMesh bestHigh;
	
	private void Awake()
	{
		m_Transform = GetComponent<Transform>();
	}
	
	private void OnEnable()
	{
		// The texts stay unchanged when either is missing.
		if(highscore && Singleton<Monster>.instance)
		{
			bestHigh.text  = Language.Get("BEST_HIGHSCORE");
			highscore.text = Language.Get("FLOOR") + " " + Singleton<Monster>.instance.m_MyLastHighscore;
		}
	}
}
