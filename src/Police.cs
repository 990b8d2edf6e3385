/*
 * Enemy that, once the monster exists and is alive and ready, turns its hand toward the monster's
 * shoot pivot each frame. At randomized intervals it starts a burst of pooled bullets, but only
 * when the main camera can see it and shooting is not blocked. Break pays out coins before the
 * base breaking logic runs.
 */
using System.Collections;
using UnityEngine;

public class Police : People
{
    [SerializeField]
    internal Transform m_Hand;

    [SerializeField]
    internal float m_UpdateFrequency;

    [SerializeField]
    internal Transform m_WeaponPivot;

    [SerializeField]
    internal bool m_BlockShooting;

    private float m_LastUpdate;

    public float bulletSpeed;

    public int coins;

    private float m_RandomFrequency;

    public int shots;

    public float shotsDelay;

    protected override void Start()
    {
        this.m_LastUpdate = Time.time;
        // The configured frequency is scaled by 0.2 to 1, so with m_UpdateFrequency 2 the wait is
        // 0.4 to 2 seconds. A frequency of 0 makes Update return before aiming.
        this.m_RandomFrequency = this.m_UpdateFrequency * Mathf.Clamp(Random.value, 0.2f, 1f);
    }

    public bool isVisible
    {
        get
        {
            return GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(Camera.main), this.m_Renderer.bounds);
        }
    }

    protected override void Update()
    {
        if (!Singleton<Monster>.instance)
        {
            return;
        }
        if (Singleton<Monster>.instance.m_Dead || !Singleton<Monster>.instance.m_Ready)
        {
            return;
        }
        if (this.m_RandomFrequency == 0f)
        {
            return;
        }
        this.ArmLookAt();
        // The timer restarts even when the enemy is off-screen, so an unseen enemy skips that shot
        // instead of firing as soon as it reappears.
        if (Time.time - this.m_LastUpdate > this.m_RandomFrequency)
        {
            this.m_RandomFrequency = this.m_UpdateFrequency * Mathf.Clamp(Random.value, 0.2f, 1f);
            if (this.isVisible)
            {
                base.StartCoroutine(this.Shoot());
            }
            this.m_LastUpdate = Time.time;
        }
    }

    protected virtual void ArmLookAt()
    {
        Vector3 toTarget = Singleton<Monster>.instance.m_ShootPivot.position - this.m_Hand.position;
        // Zeroing z keeps the aim in the XY plane.
        toTarget.z = 0f;
        // At 60 fps the lerp factor is about 0.05, so the arm eases toward the target rather than
        // snapping.
        this.m_Hand.rotation = Quaternion.Lerp(this.m_Hand.rotation, Quaternion.LookRotation(toTarget, Vector3.up), 3f * Time.smoothDeltaTime);
    }

    protected virtual IEnumerator Shoot()
    {
        if (this.m_BlockShooting)
        {
            yield break;
        }
        int i = 0;
        while (i < this.shots)
        {
            Bullet bullet = Singleton<Pool<Bullet>>.instance.New();
            bullet.m_Transform.position = this.m_WeaponPivot.position;
            bullet.m_Transform.LookAt(Singleton<Monster>.instance.m_ShootPivot);
            // Each bullet's direction is recomputed at fire time, so a burst tracks a moving
            // monster.
            Vector3 dir = Singleton<Monster>.instance.m_ShootPivot.position - this.m_WeaponPivot.position;
            dir.Normalize();
            bullet.m_Rigidbody.AddForce(dir * this.bulletSpeed, ForceMode.Impulse);
            yield return new WaitForSeconds(this.shotsDelay);
            i++;
        }
    }

    protected override void Break()
    {
        Singleton<Monster>.instance.GiveCoins(this.m_Transform.position, this.coins, false);
        base.Break();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Cleared so that a re-enabled instance can shoot again.
        this.m_BlockShooting = false;
    }
}
