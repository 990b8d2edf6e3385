/*
 * Drives a full play session through the test helpers and checks the game's rules on it. Each test
 * calls Scenes.Start, optionally with a prefs file path, and usually presses Play. It then
 * advances frames with Host.Step or Host.Run and feeds touches through Host.Touch. Assertions read
 * Monster.instance, the object pools, PlayerPrefs and Social.Reports. Because that state is static
 * and shared, the tests run one at a time and Dispose clears Loader.manualStart after each one.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The play jobs (start, climb, swap, punch, police fire, obstacles, game over, new best) and the rules they rest on.
/// </summary>
public class PlayTests : IDisposable
{
	/// <summary>
	/// xUnit disposes the class instance after each test, so a test that leaves manualStart set
	/// cannot leak it into the next test.
	/// </summary>
	public void Dispose() { Loader.manualStart = false; }

	/// <summary>
	/// prefs is a path to a prefs file; a test that reuses one path keeps saved values from one
	/// game to the next.
	/// </summary>
	static Monster Play(string prefs = null)
	{
		Scenes.Start(prefs);
		Scenes.Button("Play").onClick.Invoke();
		return Monster.instance;
	}

	/// <summary>
	/// Steps one frame after each touch so the game reads every phase on its own frame, rather than
	/// only the last one queued.
	/// </summary>
	static void T(float x, float y, TouchPhase p)
	{
		Host.Touch(new Touch { position = new Vector2(x, y), phase = p });
		Host.Step();
	}

	[Fact]
	public void StartSignsInShowsMenuAndJumps()
	{
		Scenes.Start();
		Monster m = Monster.instance;
		Assert.True(Social.localUser.authenticated && Scenes.Menu.activeSelf && Loader.instance && !m.m_Move);
		// The monster starts on the left side, at x = -1.5.
		Assert.True(m.transform.position == new Vector3(-1.5f, 1, 0));
		Assert.True(GameCamera.instance.transform.position == new Vector3(.5f, 4, -14));
	}

	[Fact]
	public void PlayClimbsCappedBySpeedCurve()
	{
		Monster m = Play();
		Host.Step();
		Assert.False(Loader.instance || Loader.manualStart);
		Host.Run(3);
		// The speed cap rises 0.06 per floor; at floor 10 it is 3 + 10 * .06 = 3.6.
		int f = m.m_LastCachedFloor;
		// Curve: 3 at floor 0, 6 at floor 50.
		Assert.True(f > 3 && m.m_CurrentSpeed > 3 && m.m_CurrentSpeed <= 3 + f * .06f);
		Assert.Equal(f + "", Scenes.Hud.GetComponentInChildren<Text>().text);
		// The camera follows the monster at a fixed offset.
		Assert.True(GameCamera.instance.transform.position == m.transform.position + new Vector3(1.5f, 2, -10));
	}

	[Fact]
	public void DragAndSwipeSwapSidesNotWhilePaused()
	{
		Monster m = Play();
		T(100, 600, TouchPhase.Began);
		// A drag of 90 px to the right, from 100 to 190, is enough to switch to the right side at
		// x = 1.5.
		T(190, 600, TouchPhase.Moved);
		Assert.Equal(Side.Right, m.side);
		Assert.Equal(1.5, m.transform.position.x, 3);
		T(300, 400, TouchPhase.Began);
		// A swipe whose touch ends 100 px further left switches back to the left side.
		T(200, 500, TouchPhase.Ended);
		Assert.Equal(Side.Left, m.side);
		// While the game is paused, a swipe must not change the side.
		Scenes.Button("Pause").onClick.Invoke();
		Scenes.Swipe(100, 600, 500, 500);
		Assert.Equal(Side.Left, m.side);
	}

	[Fact]
	public void TapPunchesHealsPaysAndShakes()
	{
		Monster m = Play();
		m.transform.position = new Vector3(-1.5f, 11.8f, 0);
		m.Damage(30);
		Scenes.Tap(360, 640, true);
		Assert.True(Scenes.Person.gameObject.activeSelf);
		Scenes.Tap(360, 640);
		Assert.False(Scenes.Person.gameObject.activeSelf || Scenes.Police.gameObject.activeSelf);
		Assert.Equal(2, Pool<DeadEffect>.instance.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
		// Health is 100 - 30 = 70 before the punch, and the punch heals 10 to reach 80.
		Assert.Equal(80, m.m_Health);
		Assert.Equal(5, m.m_Coins);
		Assert.False(GameCamera.instance.m_Camera.transform.localPosition == Vector3.zero);
		Host.Run(3);
		// After 3 s, 10 hearts and 5 coins have ended inactive at their HUD icons, so their
		// animations have finished.
		Assert.Equal(10, Pool<Heart>.instance.transform.Cast<Transform>().Count(t => !t.gameObject.activeSelf && t.position == Interface.s_Instance.m_HudHealthIcon.position));
		Assert.Equal(5, Pool<Coin>.instance.transform.Cast<Transform>().Count(t => !t.gameObject.activeSelf && t.position == Interface.s_Instance.m_HudCoinIcon.position));
		// Kill writes the punch counts to PlayerPrefs: the punched police counts once and nothing
		// counts as military.
		m.Kill();
		Assert.Equal(1, PlayerPrefs.GetInt("PolicePunched"));
		Assert.Equal(0, PlayerPrefs.GetInt("MilitariesPunched"));
	}

	[Fact]
	public void PoliceShootWhenVisibleAndBulletsHurt()
	{
		Monster m = Play();
		Image h = Scenes.Hud.GetComponentInChildren<Image>();
		Host.Run(2);
		Assert.True(m.m_Health == 100 && !Scenes.Police.isVisible);
		int i = 0;
		// Shares the counter i with the later loop, so both loops together run at most 900 frames.
		while (m.m_Health == 100 && i++ < 600)
			Host.Step();
		// A single bullet takes 5 health.
		Assert.True(m.m_Health == 95 && h.sprite.name == "Heart");
		// 31 is not a multiple of 5, so the last hit must clamp health at 0.
		m.m_Health = 31;
		while (!m.m_Dead && i++ < 900)
			Host.Step();
		Assert.True(m.m_Health == 0 && h.sprite.name == "HeartWarning" && !Scenes.Obstacle.m_ShockFX.activeSelf);
	}

	[Fact]
	public void ObstacleKillsHammerSwingsPropRotates()
	{
		Monster m = Play();
		Transform h = Scenes.Hammer.transform, r = Scenes.Rotator.transform;
		// The rotation is reset so that after 0.5 s the yaw is about 45 degrees.
		r.rotation = Quaternion.identity;
		float z = h.eulerAngles.z;
		Host.Run(.5f);
		Assert.NotEqual(z, h.eulerAngles.z);
		Assert.InRange(r.eulerAngles.y, 44, 46);
		for (int i = 0; i < 900 && !m.m_Dead; i++)
			Host.Step();
		Assert.True(m.m_Dead && Scenes.Obstacle.m_ShockFX.activeSelf);
		Assert.Equal(1, m.m_MonsterRenderer.material.GetFloat("_Shock"));
		// Disabling the hammer resets its swing to 0.
		h.gameObject.SetActive(false);
		Assert.Equal(0, h.eulerAngles.z, 2);
	}

	[Fact]
	public void KillSavesReportsAndStopsCamera()
	{
		// Both rounds use one prefs file, so totals add up: Coins is 7 * d and the punch counts
		// are d. CoinsToDouble holds only the last game's 7, and play10 progress rises by 10 per
		// game.
		string f = Path.GetTempFileName();
		for (int d = 1; d < 3; d++)
		{
			Monster m = Play(f);
			Host.Run(3);
			m.m_Coins = 7;
			m.IncrementPunch(Scenes.Police);
			m.IncrementPunch(Scenes.Soldier);
			m.Kill();
			Vector3 c = GameCamera.instance.transform.position;
			Host.Run(2);
			// After Kill, the camera no longer moves.
			Assert.True(GameCamera.instance.transform.position == c);
			Assert.True(GameAudio.instance.transform.Cast<Transform>().Last().GetComponent<AudioSource>().isPlaying);
			Assert.Equal(m.m_LastCachedFloor, PlayerPrefs.GetInt("MaxScore"));
			Assert.Equal(7 * d, PlayerPrefs.GetInt("Coins"));
			Assert.Equal(7, PlayerPrefs.GetInt("CoinsToDouble"));
			Assert.Equal(d, PlayerPrefs.GetInt("PolicePunched"));
			Assert.Equal(d, PlayerPrefs.GetInt("MilitariesPunched"));
			Assert.Contains("score topscore " + m.m_LastCachedFloor, Social.Reports);
			Assert.Contains("progress play10 " + 10 * d, Social.Reports);
			// The engine saves the prefs on quit.
			PlayerPrefs.Save();
		}
		File.Delete(f);
	}

	[Fact]
	public void PassingStoredBestShowsCrownAndFireworks()
	{
		string f = Path.GetTempFileName();
		// One tab-separated line stores MaxScore as the int 5.
		File.WriteAllText(f, "MaxScore\ti\t5");
		Monster m = Play(f);
		File.Delete(f);
		GameObject c = m.m_Crown.gameObject, w = m.transform.Cast<Transform>().First(t => t.name == "Fireworks").gameObject;
		Assert.Equal("Floor 5", Scenes.Marker.highscore.text);
		Assert.Equal("Best", Scenes.Marker.bestHigh.text);
		// The crown and fireworks stay hidden until the monster passes floor 5, and appear one
		// step later.
		for (int i = 0; i < 600 && m.m_LastCachedFloor < 6; i++)
		{
			Assert.False(c.activeSelf || w.activeSelf);
			Host.Step();
		}
		Host.Step();
		Assert.True(c.activeSelf && w.activeSelf);

		// The bare Prop starts with rate 0, so TryActivate fails until m_Rate is set to 1.
		var p = new Prop();
		var g = new GameObject("Prop");
		Renderer r = g.AddComponent<MeshRenderer>();
		Material n = new Material(), hm = new Material();
		Host.Set(p, "m_GameObject", g);
		Host.Set(p, "m_NormalMaterial", n);
		Host.Set(p, "m_HighscoreMaterial", hm);
		g.SetActive(false);
		Assert.False(p.TryActivate() || g.activeSelf);
		Host.Set(p, "m_Rate", 1f);
		Assert.True(p.TryActivate() && g.activeSelf);
		p.SetHighscoreMarker();
		Assert.Same(hm, r.sharedMaterial);
		p.Disable();
		Assert.Same(n, r.sharedMaterial);
		Assert.False(g.activeSelf);
	}

	[Fact]
	public void DamageClampsAndWarnsBelowWarnAt()
	{
		Scenes.Start();
		Monster m = Monster.instance;
		Image h = Scenes.Hud.GetComponentInChildren<Image>();
		// Negative damage heals, and health is clamped at 100.
		m.Damage(-50);
		Assert.Equal(100, m.m_Health);
		m.Damage(71);
		// Health 29 shows the warning heart, and 30 shows the normal heart again, so the warning
		// starts below 30.
		Assert.True(m.m_Health == 29 && h.sprite.name == "HeartWarning");
		m.Damage(-1);
		Assert.True(m.m_Health == 30 && h.sprite.name == "Heart");
		// Damage past 0 clamps health to 0 and kills the monster.
		m.Damage(500);
		Assert.True(m.m_Health == 0 && m.m_Dead);
	}

	static bool NoPunch(float y, bool punch)
	{
		Monster m = Play();
		m.transform.position = new Vector3(-1.5f, y, 0);
		if (punch)
			Scenes.Tap(360, 640);
		m.Kill();
		int n = Social.Reports.Count;
		// The second Kill must add no reports.
		m.Kill();
		Assert.Equal(n, Social.Reports.Count);
		return Social.Reports.Contains("progress reach50NoPunch 100");
	}

	[Fact]
	public void KillRunsOnceNoPunchAchievementAtFifty()
	{
		// Floors 50 and 49.
		Assert.True(NoPunch(142.5f, false));
		// y = 139 stays below floor 50, so the no-punch achievement is not reported.
		Assert.False(NoPunch(139, false));
		Assert.False(NoPunch(142.5f, true));
	}

	[Fact]
	public void PeopleCountNeitherSoldiersNotAsPolice()
	{
		Monster m = Play();
		// Punching a person counts toward neither total, while punching a soldier counts only as
		// military.
		m.IncrementPunch(Scenes.Person);
		m.IncrementPunch(Scenes.Soldier);
		m.Kill();
		Assert.Equal(0, PlayerPrefs.GetInt("PolicePunched"));
		Assert.Equal(1, PlayerPrefs.GetInt("MilitariesPunched"));
	}

	[Fact]
	public void ShortOrVerticalDragsDoNotSwap()
	{
		Monster m = Play();
		T(100, 600, TouchPhase.Began);
		// A 75 px drag does not swap sides. The move to (180, 700) has more vertical than
		// horizontal travel and does not swap either. A 76 px level drag does swap.
		T(175, 600, TouchPhase.Moved);
		T(180, 700, TouchPhase.Moved);
		Assert.Equal(Side.Left, m.side);
		T(176, 600, TouchPhase.Moved);
		Assert.Equal(Side.Right, m.side);
	}

	[Fact]
	public void NoStoredBestNoCrown()
	{
		Monster m = Play();
		Host.Run(3);
		Assert.False(m.m_Crown.gameObject.activeSelf || m.m_NewBestScore);
	}

	[Fact]
	public void GiveCoinsAnimatesTenAndLeprechaunGetsSpecial()
	{
		Monster m = Play();
		Transform t = Pool<Coin>.instance.transform;
		// All 25 coins are credited, but only 10 coin animations play.
		m.GiveCoins(Vector3.zero, 25);
		Assert.Equal(25, m.m_Coins);
		Assert.Equal(10, t.Cast<Transform>().Count(c => c.gameObject.activeSelf));
		PlayerPrefs.SetString("Monster", "leprechaun");
		m.FirstPlay();
		for (int i = 0; i < 20; i++)
			m.GiveCoins(Vector3.zero, 1);
		// 25 + 20 = 45, so going above 45 means the leprechaun earns more than 1 per GiveCoins
		// call. At least one of those coins uses the special material.
		Assert.True(m.m_Coins > 45);
		Assert.Contains(t.Cast<Transform>(), c => c.GetComponentInChildren<Renderer>().sharedMaterial.name == "SpecialCoin");
	}

	[Fact]
	public void UberpoweredKnocksObstacleAway()
	{
		Monster m = Play();
		GameObject o = Scenes.Obstacle.gameObject;
		// Back from a pool: at rest, no gravity.
		o.SetActive(false);
		o.SetActive(true);
		var b = o.GetComponent<Rigidbody>();
		Assert.False(b.useGravity);
		m.m_Uberpowered = true;
		// y = 37 places the monster in the obstacle's path.
		m.transform.position = new Vector3(-1.5f, 37, 0);
		Host.Run(.5f);
		Assert.True(o.GetComponent<Collider>().isTrigger && !b.isKinematic && b.useGravity && !m.m_Dead);
		// Re-enabling the obstacle puts its body back at rest, kinematic, with no gravity and a
		// solid collider.
		o.SetActive(false);
		o.SetActive(true);
		Assert.True(b.isKinematic && !b.useGravity && b.velocity == Vector3.zero && !o.GetComponent<Collider>().isTrigger);
	}
}
