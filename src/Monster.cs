/*
 * Drives the monster that climbs the building. Update turns horizontal swipes into side swaps,
 * pushes the CharacterController upward until it reaches a speed cap that depends on the floor,
 * and fades the damage flash. Start plays a spline jump onto the building unless
 * Loader.manualStart is set. FirstPlay, called directly or when that jump completes, sets m_Ready
 * and m_Move, but only once the jump is done. Damage, Heal and Kill share m_Health and m_Dead, and
 * Kill saves and reports the run's results. Coins and hearts appear as pooled HUD objects whose
 * delays are staggered by m_HudObjectAmount, which Update resets each frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(CharacterController))]
public class Monster : Singleton<Monster>
{
	/// <summary>
	/// Used when PlayerPrefs has no "Monster" key; also the prefab name under
	/// Resources/Monsters/Meshes.
	/// </summary>
	public string defaultMonsterId;
	
	Animator m_Animator;
	CharacterController m_CharacterController;
	Transform m_Transform;
	[SerializeField]
	AnimationCurve m_SpeedCurve;
	[SerializeField]
	[UnityEngine.Serialization.FormerlySerializedAs("move")]
	internal bool m_Move;
	bool m_LastMove;
	
	internal Renderer m_MonsterRenderer;
	[SerializeField]
	Material[] m_Skins;
	[SerializeField]
	internal Transform m_ShootPivot;
	[SerializeField]
	internal Puncher m_Puncher;
	[SerializeField]
	float m_Acceleration;
	[SerializeField]
	Side m_Side;
	[SerializeField]
	GameObject m_DamageFX;
	[SerializeField]
	GameObject m_HealFX;
	/// <summary>
	/// World height of one floor; currentFloor divides the y position by it.
	/// </summary>
	[SerializeField]
	float m_FloorHeight;
	/// <summary>
	/// Seconds after Kill before gravity starts pulling the dead monster down.
	/// </summary>
	[SerializeField]
	internal float m_DeathDelay;
	/// <summary>
	/// Health below this turns on the _Blink shader value and the warning heart icon.
	/// </summary>
	[SerializeField]
	[Range(0, 100)]
	internal int m_WarnAt;
	/// <summary>
	/// How long DoShock keeps _Shock at 1.
	/// </summary>
	[SerializeField]
	float m_ShockTime;
	[SerializeField]
	AudioSource m_HitAudioSource;
	[SerializeField]
	AudioSource m_DeadAudioSource;
	[SerializeField]
	AudioSource m_Hit2AudioSource;
	[SerializeField]
	AudioSource m_Dead2AudioSource;
	[SerializeField]
	internal Crown m_Crown;
	
	/// <summary>
	/// Path points for the spline tween that carries the monster onto the building.
	/// </summary>
	[SerializeField]
	Vector3[] m_JumpNodes;
	
	[SerializeField]
	GameObject m_Fireworks;
	
	[SerializeField]
	ParticleSystem m_BurnEffect;
	[SerializeField]
	ParticleSystem m_RainbowEffect;

	internal bool m_Uberpowered;
	internal int m_Health;
	/// <summary>
	/// Coins earned this run; Kill adds them to the saved total, then resets this to 0.
	/// </summary>
	internal int m_Coins;
	
	/// <summary>
	/// Upward speed in units per second, capped every frame by m_SpeedCurve at the cached floor.
	/// </summary>
	internal float m_CurrentSpeed;
	float m_MaxSpeed;
	
	Vector3[] m_MovementPoints;
	Vector3[] m_MovementTangents;
	
	float m_DeadTime;
	/// <summary>
	/// Set to 1 by Damage and eased toward 0 in Update; written to the _Invert shader value.
	/// </summary>
	float m_DamageNormalizedTime;
	
	internal bool m_NewBestScore;
	internal bool m_Dead;
	internal bool m_Ready;
	/// <summary>
	/// -1 means no stored best; the crown check in Update needs a positive value.
	/// </summary>
	internal int m_MyLastHighscore = -1;
	internal bool m_DidJump;
	internal bool m_specialMonster;
    /// <summary>
    /// Floor from the last live read of currentFloor; it stops changing once the monster is dead or
    /// not ready.
    /// </summary>
    internal int m_LastCachedFloor;
	
	// Mesh
	MonsterMesh m_MonsterMesh;
	
    /// <summary>
    /// Pixels a touch must travel on either axis before it counts as a swipe.
    /// </summary>
    private float dragDistance = 75f;
    
	public int TIMES_TO_PLAY_TUTORIAL = 3;
	
	/// <summary>
	/// Replaces the current model with a new instance of the Resources prefab for id, parented at
	/// the monster's origin. It then rebinds the Animator and renderer and moves the crown onto the
	/// new crown pivot. The rainbow effect is stopped unless the saved monster is the leprechaun.
	/// </summary>
	public void UseMonsterMesh (string id)
	{
		GameObject go = Resources.Load<GameObject>("Monsters/Meshes/"+id);
		MonsterMesh mesh = null;
		if (go)
		{
			mesh = go.GetComponent<MonsterMesh>();
		}
		else
		{
			Debug.LogError("No monster named " + id + " found!");
		}
		
		if (!mesh)
		{
			Debug.LogError("Something very bad happened for "+id);
		}
		
		if (m_MonsterMesh)
		{
			Destroy(m_MonsterMesh.gameObject);
		}
		
		m_MonsterMesh = Instantiate(mesh, Vector3.zero, Quaternion.identity) as MonsterMesh;
		m_MonsterMesh.transform.parent = m_Transform;
		Transform t = m_MonsterMesh.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		// Setting parent keeps the world scale, so the local scale is reset to the prefab's own
		// value.
		t.localScale = mesh.transform.localScale;
		
		m_Animator = m_MonsterMesh.animator;
		m_MonsterRenderer = m_MonsterMesh.monsterRenderer;
		
		// The crown follows the model, so it has to be re-parented every time the mesh changes.
		m_Crown.m_Transform.parent = m_MonsterMesh.m_CrownPivot;
		m_Crown.m_Transform.localPosition = Vector3.zero;
		m_Crown.m_Transform.localRotation = Quaternion.identity;
		m_Crown.m_Transform.localScale = Vector3.one;
		
        if (!IsSpecialCharacter())
            m_RainbowEffect.Stop();
	}
	
	public int currentFloor {
		get {
			// Center and radius are added after the division, in floor units. Example: y 20,
			// height 2, floor height 4, center.y 0, radius 0.5 gives 22/4 + 0 + 1 = 6.5, which
			// floors to 6. While alive and ready, the getter caches the value and tells the
			// interface when it rises; otherwise it returns the cached floor.
			int value = Mathf.FloorToInt((m_Transform.position.y + m_CharacterController.height) / m_FloorHeight + m_CharacterController.center.y + m_CharacterController.radius*2f);
            if (!m_Dead && m_Ready)
            {
                bool change = value > m_LastCachedFloor;
                m_LastCachedFloor = value;

                if (change)
                {
                    Interface.s_Instance.UpdateCurrentFloor();
                }
            }
            return m_LastCachedFloor;
		}
	}

	public string currentMonsterId {
		get {
			return PlayerPrefs.GetString("Monster", defaultMonsterId);
		}
	}

	public Side side
	{
		get
		{
			return m_Side;
		}
	}

	public Transform cachedTransform {
		get {
			return m_Transform;
		}
	}
	
	/// <summary>
	/// Counts HUD objects spawned since Update last reset it; each new object's m_DeadTime is
	/// pushed back by its place in that count.
	/// </summary>
	internal int m_HudObjectAmount;
    
	/// <summary>
	/// Maps the world position through the game camera to screen space, then into the UI camera's
	/// world space, so the HUD coin starts at the pickup. The nth coin of a frame gets 0.1·n
	/// seconds added.
	/// </summary>
	public void GiveCoin (Vector3 position, bool specialCoin = false)
	{
		m_Coins++;
				 
		var item = Pool<Coin>.instance.New();
        item.SetCoinMaterial(specialCoin);
		Vector3 screenPoint = Singleton<GameCamera>.instance.m_Camera.WorldToScreenPoint(position);
		Vector3 hudPoint = Interface.s_Instance.m_UiCamera.ScreenToWorldPoint(screenPoint);
		item.m_HudObject.m_Transform.position = hudPoint;
		item.m_HudObject.m_DeadTime += m_HudObjectAmount*0.1f;
		m_HudObjectAmount++;
	}
	
	/// <summary>
	/// Adds every coin to the count but spawns at most 10 HUD coins. Example: 25 coins on a frame
	/// that already showed 3 gives delays of 0.3 to 1.2 s and leaves the counter at 13. The special
	/// monster then has a 2-in-10 chance of an extra special coin through GiveCoin, which also adds
	/// one to m_Coins.
	/// </summary>
	public void GiveCoins (Vector3 position, int coins, bool specialCoin = false)
	{
		m_Coins += coins;

        int len = Mathf.Min(coins, 10);
		for (int i = 0; i < len; i++)
        {
		    var item = Pool<Coin>.instance.New();
            item.SetCoinMaterial(specialCoin);
            Vector3 screenPoint = Singleton<GameCamera>.instance.m_Camera.WorldToScreenPoint(position);
            Vector3 hudPoint = Interface.s_Instance.m_UiCamera.ScreenToWorldPoint(screenPoint);
            item.m_HudObject.m_Transform.position = hudPoint;
            item.m_HudObject.m_DeadTime += (m_HudObjectAmount+i)*0.1f;
        }
		m_HudObjectAmount+=len;

        if (m_specialMonster && UnityEngine.Random.Range(0, 10) < 2)
        {
            GiveCoin(position, true);
        }
    }
	
	/// <summary>
	/// Moves the monster along a non-looping spline through m_JumpNodes in 0.3 s, after a 1 s
	/// delay, then calls OnJumpToBuilding.
	/// </summary>
	public void JumpToBuilding ()
	{
		GoSpline spline = new GoSpline(m_JumpNodes, false);
		
		GoTweenConfig tween = new GoTweenConfig()
			.setDelay(1f)
			.positionPath(spline)
			.setIterations (1)
			.setEaseType(GoEaseType.SineOut)
			.onComplete(OnJumpToBuilding)
		;
		
		Go.to (m_Transform, 0.3f, tween);
	}

    /// <summary>
    /// True only for the exact saved id "leprechaun"; this reads PlayerPrefs, not the mesh that is
    /// loaded.
    /// </summary>
    private bool IsSpecialCharacter()
    {
        if (PlayerPrefs.GetString("Monster") == "leprechaun")
        {
            return true;
        }

        return false;
    }
    
	/// <summary>
	/// Music switches to in-game on every call. Camera pivot, climbing, the punch flag and the
	/// rainbow effect change only after the jump has finished.
	/// </summary>
	public void FirstPlay()
	{
		Singleton<GameAudio>.instance.UpdateMusic();
		Singleton<GameAudio>.instance.InGame();
		
		if (m_DidJump)
		{
            Singleton<GameCamera>.instance.UseMainPivot();
            m_Ready = m_Move = true;
            m_specialMonster = IsSpecialCharacter();
			m_Punched = false; 

            if (m_specialMonster)
                m_RainbowEffect.Play();
            else
                m_RainbowEffect.Stop();
        }
	}


	/// <summary>
	/// With a manual start, the camera moves to the secondary pivot and play waits for a later
	/// FirstPlay call.
	/// </summary>
	void OnJumpToBuilding (AbstractGoTween tween)
	{
		m_DidJump = true;
		
		if (Loader.manualStart)
		{
            Singleton<GameCamera>.instance.UseSecondaryPivot();
        }
        else
        {
            FirstPlay();
        }
	}
	
	/// <summary>
	/// m_Ready gates Swap, Punch and floor caching; m_Move gates climbing and touch handling.
	/// </summary>
	public void PauseMonster (bool pause)
	{
		m_Ready = !pause;
		m_Move = !pause;
	}
	
	/// <summary>
	/// Awake runs first and sets m_Transform, which UseMonsterMesh needs. The best score is re-read
	/// here for the crown check.
	/// </summary>
	protected override void OnEnable()
	{
		base.OnEnable();
		
		UseMonsterMesh(PlayerPrefs.GetString("Monster", defaultMonsterId));
				
		m_MonsterRenderer.material.SetFloat("_Blink", 0f);
		
		m_MyLastHighscore = PlayerPrefs.GetInt("MaxScore", -1);
	}
	
	void Awake ()
	{
		m_CharacterController = GetComponent<CharacterController>();
		m_Transform = GetComponent<Transform>();
		
		// Starting equal means Update writes to the Animator only when m_Move later changes.
		m_LastMove = m_Move;
		m_Health = 100;
	}
	
	void Start ()
	{		
		if (!Loader.manualStart)
		{
			JumpToBuilding();
		}
	}

    /// <summary>
    /// Start point and latest point of the current touch, in screen pixels.
    /// </summary>
    private Vector3 m_FirstPoint;
	private Vector3 m_LastPoint;
    /// <summary>
    /// Punch counts for this run, added to the saved totals by Kill.
    /// </summary>
    private int m_policePunched = 0;
    private int m_militariesPunched = 0;
    /// <summary>
    /// Set by Punch and cleared by FirstPlay; Kill uses it for the reach50NoPunch achievement.
    /// </summary>
    private bool m_Punched = false;

	void Update ()
	{
		// While paused, nothing below runs, including the HUD counter reset.
		if (Settings.s_Instance && Settings.s_Instance.m_Paused)
		{
			return;
		}
		
		m_HudObjectAmount = 0;
		
		#region Movement
		if (m_Move != m_LastMove)
		{
			m_Animator.SetBool("Move", m_Move);
			m_LastMove = m_Move;
		}
		if (m_Move)
		{
			if (m_Dead)
			{
				// A dead monster falls only after m_DeathDelay and while airborne. Gravity is
				// added once per frame, not scaled by time.
				if (Time.time - m_DeadTime > m_DeathDelay && !m_CharacterController.isGrounded)
				{
					m_CurrentSpeed += Physics.gravity.y;
				}
			}
			else
			{
				foreach(Touch touch in Input.touches)
				{
					// An ending touch whose tapCount is 1 is skipped entirely.
					if (touch.phase == TouchPhase.Ended && touch.tapCount == 1)
					{
						continue;
					}

				    if (touch.phase == TouchPhase.Began)
				    {
				        //save began touch 2d point
				        m_FirstPoint = touch.position;
				        m_LastPoint = touch.position;
				    }

				    if (touch.phase == TouchPhase.Moved)
				    {
				        m_LastPoint = touch.position;

				        // A swipe must pass dragDistance on either axis and be mostly horizontal
				        // to swap. Example: 80 px right and 20 px up swaps right, since 80 > 75
				        // and 80 > 20; vertical swipes do nothing.
				        if (Mathf.Abs(m_LastPoint.x - m_FirstPoint.x) > dragDistance ||
				            Mathf.Abs(m_LastPoint.y - m_FirstPoint.y) > dragDistance)
				        {
				            //It's a drag
				            //check if the drag is vertical or horizontal
				            if (Mathf.Abs(m_LastPoint.x - m_FirstPoint.x) > Mathf.Abs(m_LastPoint.y - m_FirstPoint.y))
				            {
				                //If the horizontal movement is greater than the vertical movement...
				                if (m_LastPoint.x > m_FirstPoint.x) //If the movement was to the right)
				                {
				                    m_FirstPoint = m_LastPoint = touch.position; //With this, we allow multi-jumps
				                    Swap(Side.Right);
				                }
				                else
				                {
				                    //Else go left
				                    m_FirstPoint = m_LastPoint = touch.position; //With this, we allow multi-jumps
				                    Swap(Side.Left);
				                }
				            }
				        }
				    }
				    if (touch.phase == TouchPhase.Ended)
				    {
				        if (Mathf.Abs(m_LastPoint.x - m_FirstPoint.x) > dragDistance ||
				            Mathf.Abs(m_LastPoint.y - m_FirstPoint.y) > dragDistance)
				        {
				            //It's a drag
				            //check if the drag is vertical or horizontal
				            if (Mathf.Abs(m_LastPoint.x - m_FirstPoint.x) > Mathf.Abs(m_LastPoint.y - m_FirstPoint.y))
				            {
				                //If the horizontal movement is greater than the vertical movement...
				                if (m_LastPoint.x > m_FirstPoint.x) //If the movement was to the right)
				                {
				                    m_FirstPoint = m_LastPoint = touch.position; //With this, we allow multi-jumps
				                    Swap(Side.Right);
				                }
				                else
				                {
				                    //Else go left
				                    m_FirstPoint = m_LastPoint = touch.position; //With this, we allow multi-jumps
				                    Swap(Side.Left);
				                }
				            }
				        }
				    }
				}
				
				// Acceleration is added once per frame, not scaled by time.
				m_CurrentSpeed += m_Acceleration;
			}
		}
		else
		{
			m_CurrentSpeed = 0f;
		}
		#endregion
		
		// Shows the crown and fireworks once per run when the floor passes a positive stored best.
		// currentFloor is read only after the first two checks pass.
		if (!m_NewBestScore && m_MyLastHighscore > 0 && currentFloor > m_MyLastHighscore && m_Crown)
		{
			m_Crown.gameObject.SetActive(true);
			m_Fireworks.SetActive(true);
			m_NewBestScore = true;
		}
		
		// The cap follows m_LastCachedFloor, which changes only when currentFloor is read.
		m_MaxSpeed = m_SpeedCurve.Evaluate(m_LastCachedFloor);
		m_CurrentSpeed = Mathf.Min(m_CurrentSpeed, m_MaxSpeed);
		
		m_CharacterController.Move(m_CurrentSpeed*Vector3.up*Time.smoothDeltaTime);

		// Snaps near-zero values to exactly 0, so the fade below stops writing to the shader.
		if (Mathf.Approximately(m_DamageNormalizedTime, 0f))
		{
			m_DamageNormalizedTime = 0f;
		}
		
		if (m_DamageNormalizedTime != 0)
		{
			// Example: at 60 fps, 1 becomes 1 − 3/60 = 0.95 in the first frame.
			m_DamageNormalizedTime = Mathf.Lerp(m_DamageNormalizedTime, 0f, 3f*Time.smoothDeltaTime);
			m_MonsterRenderer.material.SetFloat("_Invert", m_DamageNormalizedTime);
		}
	}
	
	/// <summary>
	/// Mirrors x across zero and turns the monster 180° in place; while dead, only m_Side changes.
	/// Nothing happens on the same side or when not ready.
	/// </summary>
	public void Swap (Side side)
	{
		if (side != m_Side && m_Ready)
		{			
			if (!m_Dead)
			{
				Vector3 pos = m_Transform.position;
				pos.x = -pos.x;
				m_Transform.position = pos;
				m_Transform.RotateAround(m_Transform.position, Vector3.up, 180f);
			}
			
			m_Side = side;
		}
	}
	
	public void Shock ()
	{
		StartCoroutine(DoShock());
	}
	
	/// <summary>
	/// If shocks overlap, the first one to finish sets _Shock back to 0.
	/// </summary>
	IEnumerator DoShock ()
	{
		m_MonsterRenderer.material.SetFloat("_Shock", 1f);
		yield return new WaitForSeconds(m_ShockTime);
		m_MonsterRenderer.material.SetFloat("_Shock", 0f);
	}

    /// <summary>
    /// Runs once per death. It saves a new best plus the run's coins and punch totals, and stores
    /// this run's coins as CoinsToDouble. When a SocialManager exists, it reports the score and
    /// achievements. It logs analytics, then clears m_Coins. Floor reads before m_Dead is set may
    /// still refresh the cache; later reads return the frozen value.
    /// </summary>
    public void Kill()
	{
		if (!m_Dead)
		{
            m_CharacterController.detectCollisions = false;
			m_Health = 0;
			m_MonsterRenderer.material.SetFloat("_Blink", 0f);
			int maxScore = PlayerPrefs.GetInt("MaxScore", 0);
									
			if (currentFloor > maxScore) {
				m_NewBestScore = true;
				maxScore = currentFloor;
				PlayerPrefs.SetInt("MaxScore", currentFloor);
				Analytics.Log("achievedBest", new Dictionary<string, object>{ {"floors",currentFloor} });
			}

			if (m_DeadAudioSource)
			{
				m_DeadAudioSource.Play();
			}

			if (m_Dead2AudioSource)
			{
				m_Dead2AudioSource.Play();
			}

			Singleton<GameAudio>.instance.GameOver();
			
			m_Dead = true;
			m_DeadTime = Time.time;
			m_Animator.SetBool("Dead", true);
			Singleton<GameCamera>.instance.m_Follow = false;
			
			Analytics.Log("recollectedMoney", new Dictionary<string, object>{ {"money",m_Coins} });
			PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + m_Coins);
			PlayerPrefs.SetInt("CoinsToDouble", m_Coins);

            PlayerPrefs.SetInt("PolicePunched", PlayerPrefs.GetInt("PolicePunched", 0) + m_policePunched);

            PlayerPrefs.SetInt("MilitariesPunched", PlayerPrefs.GetInt("MilitariesPunched", 0) + m_militariesPunched);

			PlayerPrefs.Save();	

			// Earned when no punch was thrown since FirstPlay and the run reached floor 50.
			bool reach50NoPunch = false;
			if(!m_Punched && currentFloor >= 50)
				reach50NoPunch = true;

			if(SocialManager.s_Instance != null) {
				SocialManager.s_Instance.ReportScore("topscore", currentFloor);
				SocialManager.s_Instance.ReportProgress("reach100", currentFloor >= 100);
				SocialManager.s_Instance.ReportProgress("reach300", currentFloor >= 300);
				SocialManager.s_Instance.ReportProgress("reach500", currentFloor >= 500);
				SocialManager.s_Instance.ReportProgress("reach1313", currentFloor >= 1313);
				SocialManager.s_Instance.ReportProgress("reach50NoPunch", reach50NoPunch);
				// Each death counts as one play toward 10, 50 and 100.
				SocialManager.s_Instance.ReportIncrementalProgress("play10", 1, 10);
				SocialManager.s_Instance.ReportIncrementalProgress("play50", 1, 50);
				SocialManager.s_Instance.ReportIncrementalProgress("play100", 1, 100);
				SocialManager.s_Instance.ReportIncrementalProgress("get1000Coins", m_Coins, 1000);
				SocialManager.s_Instance.ReportIncrementalProgress("eliminate100Cops", m_policePunched, 100);
				SocialManager.s_Instance.ReportIncrementalProgress("eliminate100Soldiers", m_militariesPunched, 100);
			}	
			
			Analytics.Log("gameOver", new Dictionary<string, object>{ {"floors",currentFloor}, {"coins",m_Coins}, {"best",maxScore} });
			m_Coins = 0;
		}
	}
	
	/// <summary>
	/// Sends an optional OnCollided message, with this monster as the argument, to whatever the
	/// controller touches.
	/// </summary>
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		hit.gameObject.SendMessage("OnCollided", this, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Triggers the punch animation and the puncher together and marks the run as punched.
	/// </summary>
	public void Punch ()
	{
		if (!m_Dead && m_Ready)
		{
			m_Animator.SetTrigger("Punch");
			m_Puncher.Punch();
			m_Punched = true;
		}
	}
	
	/// <summary>
	/// Restarts the damage FX by toggling it off and on, and clamps health to 0–100. It also
	/// updates the heart icon and blink against m_WarnAt, starts the invert flash, and kills at 0.
	/// Example: 30 health taking 40 damage clamps to 0 and calls Kill.
	/// </summary>
	public void Damage (int damage, bool byFire = false)
	{
		if (!m_Dead)
		{
			if (m_HitAudioSource)
			{
				m_HitAudioSource.Play();
			}

			if (m_Hit2AudioSource)
			{
				m_Hit2AudioSource.Play();
			}
			
			if (m_DamageFX)
			{
				m_DamageFX.SetActive(false);
				m_DamageFX.SetActive(true);
			}
			
			if (byFire) {
				m_BurnEffect.Play();
			}
			
			m_Health = Mathf.Clamp(m_Health - damage, 0, 100);
			
			if (Interface.s_Instance)
			{
				Interface.s_Instance.UpdateHeartIcon(m_Health < m_WarnAt);
			}
			
			m_MonsterRenderer.material.SetFloat("_Blink", m_Health < m_WarnAt ? 1f : 0f);
			m_DamageNormalizedTime = 1f;
			
			if (m_Health <= 0)
			{				
				Kill ();
			}
		}
	}
	
	/// <summary>
	/// Clamps health to 100 and spawns up to 10 HUD hearts, 0.05 s apart; healing 25 spawns 10
	/// hearts.
	/// </summary>
	public void Heal (int health, Vector3 position)
	{
		if (m_HealFX)
		{
			m_HealFX.SetActive(false);
			m_HealFX.SetActive(true);
		}

		m_Health = Mathf.Clamp(m_Health + health, 0, 100);

		int len = Mathf.Min (health, 10);
		for (int i = 0; i < len; i++)
		{
			Heart newHeart = Pool<Heart>.instance.New();
			Vector3 screenPoint = Singleton<GameCamera>.instance.m_Camera.WorldToScreenPoint(position);
			Vector3 hudPoint = Interface.s_Instance.m_UiCamera.ScreenToWorldPoint(screenPoint);
			newHeart.m_HudObject.m_Transform.position = hudPoint;
			newHeart.m_HudObject.m_DeadTime += (m_HudObjectAmount+i)*0.05f;
		}		
		m_HudObjectAmount+=len;
	}
	
	public void Heal (int health)
	{
		Heal(health, cachedTransform.position);
	}

    /// <summary>
    /// Matches exact runtime types, so a Militar counts only as a soldier and other People are not
    /// counted.
    /// </summary>
    public void IncrementPunch(People people)
    {
        if (people.GetType() == typeof(Police))
        {
            m_policePunched ++;
        }
        else if (people.GetType() == typeof(Militar))
        {
            m_militariesPunched ++;
        }
    }
}
