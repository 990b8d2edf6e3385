/*
 * Base for breakable people. Break plays a sound, heals the monster at this position, spawns a
 * pooled death effect at the particles pivot, counts the punch and disables the object. OnDisable
 * returns any held effect to its pool.
 */
using UnityEngine;

public class People : MonoBehaviour
{
	[SerializeField]
	internal Transform m_ParticlesPivot;
	
	internal DeadEffect m_EffectInstance;
    internal Transform m_Transform;
	internal Renderer m_Renderer;
    public int heal;
	
    public AudioSource source;
    
	protected virtual void Awake ()
	{
		m_Transform = GetComponent<Transform>();
		m_Renderer = GetComponent<Renderer>();
    }
    
    protected virtual void Start()
    {
    }
    
    protected virtual void Update()
    {
    }
	
	protected virtual void Break ()
	{
        if (source)
        {
            source.Play();
        }

        Monster.instance.Heal(heal, m_Transform.position);
		
		DeadEffect effect = Pool<DeadEffect>.instance.New();

		effect.m_Transform.position = m_ParticlesPivot.position;
		effect.m_Transform.rotation = m_ParticlesPivot.rotation;
		effect.m_Transform.localScale = m_ParticlesPivot.localScale;

        // IncrementPunch compares exact types, so only direct Police and Militar instances add to
        // the counts.
        Monster.instance.IncrementPunch(this);

		gameObject.SetActive(false);
		// Kept only after this person is disabled, so the effect plays on; the next OnDisable stores it.
		m_EffectInstance = effect;
	}
	
	protected virtual void OnEnable()
	{
	}
	
	protected virtual void OnDisable ()
	{
		if (m_EffectInstance && Pool<DeadEffect>.s_Instance)
		{
			Pool<DeadEffect>.s_Instance.Store(m_EffectInstance);
		}
		m_EffectInstance = null;
	}
}
