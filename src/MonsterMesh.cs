/*
 * Holds the renderer, crown pivot and Animator of a spawned monster model, for Monster to read.
 */
using UnityEngine;

public class MonsterMesh : MonoBehaviour
{
	public Renderer monsterRenderer;
	
	public Transform m_CrownPivot;
	
	Animator m_Animator;

	public Animator animator {
		get {
			return m_Animator;
		}
	}
	
	void Awake()
	{
		m_Animator = GetComponent<Animator>();
	}
}
