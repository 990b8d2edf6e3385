/*
 * Obstacle that shows one random visual variant when enabled and reacts when an object tagged
 * Player hits it. If the Monster singleton is uberpowered, the obstacle becomes a trigger and is
 * thrown by physics; otherwise it shows a shock effect and kills the Monster. Disabling undoes
 * those physics and collider changes, so a reused instance starts kinematic and solid.
 */
using UnityEngine;

[RequireComponent (typeof(Collider))]
public class CartelObject : MonoBehaviour {
    internal Transform m_Transform;
    [SerializeField]
    private Rigidbody m_Rigidbody;
    private BoxCollider m_Collider;
    public MeshRenderer[] m_Renderers;
    [SerializeField]
    internal GameObject m_ShockFX;
    [SerializeField]
    internal GameObject m_Warning01;
    [SerializeField]
    internal GameObject m_Warning02;
    
    void Awake() {
        m_Transform = GetComponent<Transform>();
        // An Inspector-assigned Rigidbody takes priority over this lookup.
        if (!m_Rigidbody)
            m_Rigidbody = GetComponent<Rigidbody>();
        m_Collider = GetComponent<BoxCollider>();
    }

    protected virtual void OnEnable() {
        // The integer Random.Range excludes its maximum, so three renderers give index 0, 1 or 2,
        // and only that one is shown.
        var chosenRendererIndex = Random.Range(0, m_Renderers.Length);
        for (var i = 0; i < m_Renderers.Length; i++)
            m_Renderers[i].gameObject.SetActive(i == chosenRendererIndex);
    }

    public void ActiveWarnings()
    {
        m_Warning01.SetActive(true);
        m_Warning02.SetActive(true);
    }

    public void DisableWarnings()
    {
        m_Warning01.SetActive(false);
        m_Warning02.SetActive(false);
    }
 

    protected virtual void OnDisable() {
        if (m_Rigidbody) {
            // Velocities are cleared while the body is still dynamic, stopping the launch applied
            // in OnCollided.
            if (!m_Rigidbody.isKinematic) {
                m_Rigidbody.velocity = Vector3.zero;
                m_Rigidbody.angularVelocity = Vector3.zero;
                m_Rigidbody.isKinematic = true;
            }
            m_Rigidbody.useGravity = false;
        }
        // OnCollided may have made the collider a trigger.
        m_Collider.isTrigger = false;
        if (m_ShockFX)
            m_ShockFX.gameObject.SetActive(false);
    }

    protected virtual void OnCollided() {
        if (Monster.instance) {
            // This check does not return, so the branches below still run.
            if (Monster.instance.m_Dead)
                m_Collider.isTrigger = true;
            if (Monster.instance.m_Uberpowered) {
                m_Collider.isTrigger = true;
                if (m_Rigidbody) {
                    m_Rigidbody.isKinematic = false;
                    m_Rigidbody.useGravity = true;
                    // With speed 5, the upward push is 500, plus up to 20 in a random direction
                    // and 40 against the obstacle's forward.
                    m_Rigidbody.AddForce(100 * Vector3.up * Monster.instance.m_CurrentSpeed + 20 * Random.insideUnitSphere + 40 * -m_Transform.forward);
                    m_Rigidbody.AddTorque(Monster.instance.m_CurrentSpeed * Random.insideUnitSphere);
                }
            }
            else {
                if (m_ShockFX)
                    m_ShockFX.gameObject.SetActive(true);
                Monster.instance.Shock();
                Monster.instance.Kill();
            }
        }
    }

    protected virtual void OnCollisionEnter(Collision collision) {
        // Only Player-tagged collisions trigger a reaction.
        if (collision.gameObject.tag == "Player")
            OnCollided();
    }
}
