/*
 * Cycles an Image through a sprite list, advancing whenever more than time seconds pass.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Image))]
public class ImageSwap : MonoBehaviour 
{
	private Image m_Image;
	public float time;
	
	[SerializeField]
	private Sprite[] m_Sprites;
	
	private float m_LastTime;
	/// <summary>
	/// Starts at -1 so the first Next shows sprite 0.
	/// </summary>
	private int m_Index = -1;
	
	private void Awake()
	{
		m_Image = GetComponent<Image>();
	}
	
	private void Start()
	{
		m_LastTime = Time.time;

		Next();
	}
	
	public void ResetTime()
	{
		m_Index = -1;
		m_LastTime = Time.time;
		Next();
	}
	
	private void Update()
	{
		if(Time.time - m_LastTime > time)
		{
			Next();
			m_LastTime = Time.time;
		}
	}

	private void Next()
	{
		// With three sprites the index goes 0, 1, 2, then wraps to 0.
		m_Index = (m_Index + 1) % m_Sprites.Length;
		
		if(m_Index < m_Sprites.Length)
		{
			m_Image.sprite = m_Sprites[m_Index];
		}
	}
}
