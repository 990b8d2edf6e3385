/*
 * Serializable description of an optional scene object that can be switched on by chance and shown
 * with either a normal or a highscore material.
 */
using System;
using UnityEngine;

[Serializable]
public class Prop
{
	[SerializeField]
	private GameObject m_GameObject;

	public GameObject gameObject { get { return this.m_GameObject; } }

	[SerializeField, Range(0f, 1f)]
	private float m_Rate;

    [SerializeField]
    private Material m_NormalMaterial;

    [SerializeField]
    private Material m_HighscoreMaterial;

    public bool TryActivate ()
	{
		// Random.value lies in 0..1 inclusive, so a rate of 1 always activates and 0.3 activates
		// about 30% of the time. Success is reported even when no object is assigned.
		if (UnityEngine.Random.value <= this.m_Rate)
		{
			if (this.m_GameObject)
			{
				this.m_GameObject.SetActive(true);
			}
			return true;
		}
		return false;
	}

    public void Disable()
    {
        if (this.m_GameObject)
        {
            Renderer renderer = m_GameObject.GetComponent<Renderer>();

            if (renderer)
            {
                renderer.material = m_NormalMaterial;
            }

            this.m_GameObject.SetActive(false);
        }
    }

    public void SetHighscoreMarker()
    {
    	if (this.m_GameObject)
        {
        	this.m_GameObject.SetActive(true);
            Renderer renderer = m_GameObject.GetComponent<Renderer>();

            if (renderer)
            {
                renderer.material = m_HighscoreMaterial;
            }
        }
    }
}
