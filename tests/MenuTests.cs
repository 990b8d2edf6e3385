/*
 * Runs xUnit tests that drive the menus through the stub engine. Each test starts the scenes,
 * clicks buttons by invoking their onClick listeners, advances the host with Step or Run, and then
 * checks scene objects, PlayerPrefs and the calls recorded by the Android and Social stubs.
 * Purchase answers, owned items and the current culture are static, so tests that change them
 * restore them in finally blocks.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Unibill;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// A button that the menu is not showing comes back as null, so Press on such a name would
	/// throw.
	/// </summary>
	static Button B(string n) => Scenes.Button(n);
	static void Press(string n) => B(n).onClick.Invoke();
	/// <summary>
	/// Reads the red channel of the first skinned renderer's own material; an owned monster reads 1
	/// and a locked one reads 150/255.
	/// </summary>
	static float Tint(GameObject v) => v.GetComponentInChildren<SkinnedMeshRenderer>().material.color.r;
	/// <summary>
	/// Transform enumerates a copy of its child list, so this array stays valid if children move
	/// later.
	/// </summary>
	static Transform[] Kids(Component c) => c.transform.Cast<Transform>().ToArray();

	[Fact]
	public void CharacterSelectBuysAndSelects()
	{
		string f = Path.GetTempFileName();
		// Writes a prefs file in the tab-separated form that PlayerPrefs.Save writes: 300 coins,
		// with only leprechaun unlocked.
		File.WriteAllText(f, "Coins\ti\t300\nUnlocked\ts\tleprechaun");
		Scenes.Start(f);
		Press("Characters");
		Host.Step();
		var pm = PreviewManager.instance;
		Assert.True(Scenes.Characters.activeSelf);
		Assert.Equal("MONSTER", pm.text.text);
		// Two of the five monsters are owned: monster and leprechaun.
		Assert.Equal("2/5", pm.monsters.text);
		// The left neighbour is leprechaun (owned, full tint) and the right one is yeti (locked,
		// dimmed).
		Assert.Equal(1, Tint(pm.leftObject));
		Assert.Equal(150 / 255f, Tint(pm.rightObject));
		Press("Right");
		Host.Step();
		Assert.Equal("YETI", pm.text.text);
		// Yeti costs 100, so coins go from 300 to 200. The new id is appended to the unlocked
		// list, and both are already on disk when the file is read back.
		Press("Buy");
		string p = File.ReadAllText(f);
		Assert.Contains("Coins\ti\t200", p);
		Assert.Contains("Unlocked\ts\tmonster,leprechaun,yeti", p);
		Assert.Equal("3/5", pm.monsters.text);
		Assert.Equal("200", pm.coins.text);
		Press("Select");
		Assert.Contains("Monster\ts\tyeti", File.ReadAllText(f));
		// Selecting re-parents the monster's renderer under the chosen model, so the parent's name
		// starts with that id.
		Assert.StartsWith("yeti", Scenes.Monster.m_MonsterRenderer.transform.parent.name);
		// The camera's first child is hidden while yeti is selected and shown again for
		// leprechaun.
		GameObject fx = Kids(Camera.main)[0].gameObject;
		Assert.False(fx.activeSelf);
		Press("Characters");
		Press("Left");
		Press("Left");
		Assert.Equal("LEPRECHAUN", pm.text.text);
		Press("Select");
		Assert.StartsWith("leprechaun", Scenes.Monster.m_MonsterRenderer.transform.parent.name);
		Assert.True(fx.activeSelf);
		File.Delete(f);
	}

	[Fact]
	public void CarouselNeighboursWrapBothWays()
	{
		Scenes.Start();
		Press("Characters");
		var pm = PreviewManager.instance;
		// Maps the four neighbours to their index in Scenes.Ids by dropping the last seven
		// characters of the mesh name, then appends the selected index. For example, "34120" means
		// left-plus 3, left 4, right 1, right-plus 2, selected 0.
		string Row() => string.Concat(new[] { pm.leftPlusObject, pm.leftObject, pm.rightObject, pm.rightPlusObject }
			.Select(g => Array.IndexOf(Scenes.Ids, g.GetComponentInChildren<MonsterMesh>().name[..^7]))) + pm.selected;
		Assert.Equal("34120", Row());
		// Each MoveRight adds 1 modulo 5 to every digit, for example 3,4,1,2,0 → 4,0,2,3,1; the
		// fifth move returns to the start.
		foreach (string r in new[] { "40231", "01342", "12403", "23014", "34120" })
		{
			pm.MoveRight();
			Assert.Equal(r, Row());
		}
		pm.MoveLeft();
		Assert.Equal("23014", Row());
		pm.MoveLeft();
		Assert.Equal("12403", Row());
	}

	[Fact]
	public void BuyNeedsCoinsAndLeprechaunIsInAppOnly()
	{
		Scenes.Start();
		PlayerPrefs.SetInt("Coins", 100);
		Press("Characters");
		var pm = PreviewManager.instance;
		pm.MoveRight();
		// With exactly 100 coins, yeti's price of 100 is affordable; the next monster is not.
		Assert.True(B("Buy").interactable);
		Assert.Equal("100", pm.buyText.text);
		Assert.Null(B("BuyInApp"));
		pm.MoveRight();
		Assert.False(B("Buy").interactable);
		pm.MoveLeft();
		// Three moves left from index 2 go 1 → 0 → 4, which is leprechaun; only the in-app buy is
		// offered for it.
		pm.MoveLeft();
		pm.MoveLeft();
		Assert.Equal("LEPRECHAUN", pm.text.text);
		Assert.Null(B("Buy"));
		Assert.Null(B("Select"));
		Assert.True(B("BuyInApp").interactable);
	}

	[Fact]
	public void InAppPurchasesFailUnpaidAndApplyWhenPaid()
	{
		Scenes.Start();
		try
		{
			Press("Characters");
			Press("Left");
			Press("BuyInApp");
			Assert.False(Scenes.Preloader.activeSelf);
			Assert.True(Scenes.Message.activeSelf);
			Assert.Equal("The purchase has failed", GameObject.Find("Text").GetComponent<Text>().text);
			Assert.DoesNotContain("leprechaun", CatalogManager.instance.unlocked);
			Unibiller.s_AnswerPaid = true;
			Press("BuyInApp");
			Assert.False(Scenes.Preloader.activeSelf);
			Assert.Contains("leprechaun", PlayerPrefs.GetString("Unlocked"));
			Assert.Equal("2/5", PreviewManager.instance.monsters.text);
			Assert.NotNull(B("Select"));
			Press("Close");
			Press("CloseMessage");
			// This purchase fails, so the paid answer set above covered only the leprechaun
			// purchase; it is set again before retrying.
			Press("RemoveAds");
			Assert.True(Scenes.Message.activeSelf);
			Assert.False(Scenes.Preloader.activeSelf);
			Assert.True(B("RemoveAds").interactable);
			Unibiller.s_AnswerPaid = true;
			Press("RemoveAds");
			Assert.Null(B("RemoveAds"));
			Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
		}
		finally
		{
			// These fields are static and would otherwise carry purchases into later tests.
			Unibiller.s_Owned.Clear();
			Unibiller.s_AnswerPaid = false;
		}
	}

	[Fact]
	public void BillerReadyAndRestoreReapplyOwnedItems()
	{
		Scenes.Start();
		try
		{
			Press("Restore");
			Assert.False(Scenes.Preloader.activeSelf);
			Assert.NotNull(B("RemoveAds"));
			// Marking item 001 as owned makes Restore remove the ads button. Restarting the scenes
			// keeps it removed.
			Unibiller.s_Owned["001"] = 1;
			Press("Restore");
			Assert.Null(B("RemoveAds"));
			Scenes.Start();
			Assert.Null(B("RemoveAds"));
		}
		finally
		{
			Unibiller.s_Owned.Clear();
		}
	}

	[Fact]
	public void SettingsPanelSignInAndSound()
	{
		Scenes.Start();
		SettingsUI s = Interface.s_Instance.m_SettingsUI;
		Assert.Null(B("SignIn"));
		// The Social stub signs in at once during Start, so the sign-out is needed before the
		// sign-in button can appear.
		Social.SignOut();
		// The achievements button is hidden by hand so that ShowMenuButtons has to recompute both
		// buttons.
		s.m_GoogleAchievementBtn.gameObject.SetActive(false);
		Interface.s_Instance.ShowMenuButtons();
		Assert.NotNull(B("SignIn"));
		Assert.Null(B("Achievements"));
		Press("SignIn");
		Assert.Null(B("SignIn"));
		Assert.NotNull(B("Achievements"));
		Scenes.Monster.Kill();
		Host.Step();
		Assert.NotNull(B("SignIn"));
		AudioSource music = GameAudio.instance.GetComponentInChildren<AudioSource>();
		// Each press toggles the state: the first mutes the music and shows the NoSound sprites,
		// the second restores both.
		foreach (string n in new[] { "NoSound", "Sound" })
		{
			Press("Sound");
			Assert.Equal(n, s.m_soundBtn.GetComponent<Image>().sprite.name);
			Assert.Equal(n + "Pressed", s.m_soundBtn.spriteState.pressedSprite.name);
			Assert.Equal(n == "NoSound", music.mute);
		}
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestarts()
	{
		Scenes.Start();
		Press("Play");
		Host.Run(1);
		Press("Pause");
		Host.Step();
		float y = Scenes.Monster.transform.position.y;
		Host.Run(1);
		Assert.Equal(y, Scenes.Monster.transform.position.y);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, AudioListener.volume);
		Press("Resume");
		Host.Run(0.5f);
		Assert.True(Scenes.Monster.transform.position.y > y);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void TextsFollowTheLocale()
	{
		CultureInfo c = CultureInfo.CurrentCulture;
		string[] cultures = { "en-US", "es-ES", "es-MX" };
		try
		{
			for (int i = 0; i < 3; i++)
			{
				CultureInfo.CurrentCulture = new CultureInfo(cultures[i]);
				Scenes.Start();
				// The culture index i picks the matching headline text asset. The shown headline
				// must be one of its upper-cased lines. The stub's systemLanguage reads only the
				// two-letter code, so es-ES and es-MX both give Spanish.
				Assert.Contains(Scenes.Headline.GetComponent<Text>().text, Scenes.Headline.texts[i].text.ToUpperInvariant().Split('\n'));
				Assert.Equal(i > 0 ? "Mejor" : "Best", Scenes.Marker.bestHigh.text);
				Assert.StartsWith(i > 0 ? "Piso " : "Floor ", Scenes.Marker.highscore.text);
			}
		}
		finally
		{
			CultureInfo.CurrentCulture = c;
		}
	}

	[Fact]
	public void NotificationsNumberedCancelledThenScheduled()
	{
		Scenes.Start();
		var c = AndroidJavaClass.Calls;
		// Start makes four calls: cancel 1, set 1, cancel 2, set 2. Index [0] is the method and
		// [1] the notification number (i / 2 + 1).
		Assert.Equal(4, c.Count);
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(i % 2 == 0 ? "CancelNotification" : "SetNotification", c[i][0]);
			Assert.Equal(i / 2 + 1, c[i][1]);
		}
		// Element [3] is the third argument: 86400000 ms is 24 h for the first notification and
		// 172800000 ms is 48 h for the second.
		Assert.Equal(86400000L, c[1][3]);
		Assert.Equal(172800000L, c[3][3]);
		Assert.Equal(Language.Get("NOTIFY_MESSAGE_2"), c[3][5]);
		Assert.Equal(0xFF4444, c[1][12]);
	}

	[Fact]
	public void PickupsBurstFlyAndReturnToPools()
	{
		Scenes.Start();
		Component[] pools = { Pool<Heart>.instance, Pool<Coin>.instance };
		// Each pool starts with ten inactive children.
		Assert.All(pools, p => Assert.Equal(10, Kids(p).Count(t => !t.gameObject.activeSelf)));
		Scenes.Monster.Heal(3, Scenes.Person.transform.position);
		Scenes.Monster.GiveCoins(Scenes.Police.transform.position, 2);
		Host.Step();
		Transform[] out_ = pools.SelectMany(Kids).Where(t => t.gameObject.activeSelf).ToArray();
		// Three hearts plus two coins make five active pickups, each spun by a nonzero angular
		// velocity.
		Assert.Equal(5, out_.Length);
		Assert.All(out_, t => Assert.NotEqual(Vector3.zero, t.GetComponent<Rigidbody>().angularVelocity));
		Host.Run(0.3f);
		Assert.All(out_, t => Assert.True(t.gameObject.activeSelf));
		Host.Run(1.5f);
		Assert.All(pools, p => Assert.Equal(10, Kids(p).Count(t => !t.gameObject.activeSelf)));
		// After 1.8 s all five are back inactive and neither pool grew past ten, so New reuses an
		// earlier pickup.
		Assert.All(pools, p => Assert.Equal(10, Kids(p).Length));
		Heart h = Pool<Heart>.instance.New();
		Assert.Contains(h.transform, out_);
		Assert.True(h.gameObject.activeSelf);
	}

	[Fact]
	public void SmallViewsSwapSpritesAndShowParticles()
	{
		Scenes.Start();
		Scenes.ImageSwap.ResetTime();
		Image img = Scenes.ImageSwap.GetComponent<Image>();
		Assert.Equal("Tap1", img.sprite.name);
		foreach (string n in new[] { "Tap2", "Tap3", "Tap1" })
		{
			// Each 0.55 s run advances one sprite; three runs wrap back to Tap1.
			Host.Run(0.55f);
			Assert.Equal(n, img.sprite.name);
		}
		var t = (RenderTexture)Scenes.ParticleLayer.GetComponent<RawImage>().texture;
		Assert.Equal(720, t.width);
		Assert.Equal(1280, t.height);
		// An orthographic size is half the view height, so 640 matches half of the texture's 1280.
		Assert.Equal(640, GameObject.Find("ParticleCamera").GetComponent<Camera>().orthographicSize);
	}

	[Fact]
	public void IncrementalProgressCapsAt100()
	{
		Scenes.Start();
		Social.Reports.Clear();
		// Six of ten gives 60. The stored running total then reaches 12 of 10, and the report is
		// capped at 100.
		SocialManager.s_Instance.ReportIncrementalProgress("p", 6, 10);
		SocialManager.s_Instance.ReportIncrementalProgress("p", 6, 10);
		Assert.Equal(new[] { "progress p 60", "progress p 100" }, Social.Reports);
		Assert.Equal(12, PlayerPrefs.GetInt("p"));
	}
}
