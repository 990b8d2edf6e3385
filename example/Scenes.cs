/*
 * Builds, through Host, the objects that the Loader scene, the "Game" level and their prefabs
 * would hold, and drives them with touches. Start resets Host, seeds Random, optionally loads
 * prefs, registers Game as the "Game" level and loads Loader, then steps frames until Interface
 * has woken, and finally plays the logo's animation events. Game clears Buttons and calls Pools,
 * Ui and Building, which store the pieces other code reads in the static fields. Btn records every
 * button in Buttons, and Button looks one up by name. Tap and Swipe turn coordinates into one
 * frame per touch phase.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Valrolix.InAppPurchase;

/// <summary>
/// Builds what the Loader scene, the "Game" level and their prefabs would hold; the one place that knows
/// the layout. The monster climbs the left (x -1.5) or right (x 1.5) edge of a building at x 0.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Place puts people on this layer and the puncher's mask is built from it (1 &lt;&lt; 8 =
	/// 256), so the two must stay equal.
	/// </summary>
	public const int PeopleLayer = 8;
	/// <summary>
	/// Order matters: Ids[0] is the default monster and the first catalog item, and the prices in
	/// Ui are matched to these ids by index.
	/// </summary>
	public static readonly string[] Ids = { "monster", "yeti", "robot", "dragon", "leprechaun" };

	/// <summary>
	/// Set while a level is built and replaced by each new build, so they refer to the latest
	/// objects.
	/// </summary>
	public static Monster Monster;
	public static Logo Logo;
	public static People Person;
	public static Police Police;
	public static Militar Soldier;
	public static CartelObject Obstacle;
	public static Hammer Hammer;
	public static Rotator Rotator;
	public static HighscoreObject Marker;
	public static Headlines Headline;
	public static ImageSwap ImageSwap;
	public static ParticleLayer ParticleLayer;
	public static GameObject Menu, Hud, Paused, Message, Preloader, Characters;
	/// <summary>
	/// The order in which Status prints the active panels.
	/// </summary>
	public static GameObject[] Panels;
	public static AudioSource Music;
	/// <summary>
	/// Game clears this at the start of every build, so names from an earlier build cannot match.
	/// </summary>
	public static List<Button> Buttons = new List<Button>();

	/// <summary>
	/// Starts as the player would: Loader scene, sign-in, the "Game" level, then the logo's animation events.
	/// The engine's Random starts from the seed (fixed for the tests).
	/// </summary>
	public static void Start(string prefsFile = null, int seed = 0)
	{
		Host.Reset();
		// Seeded before any level is built, so draws made while building come from this seed.
		Random.s_Random = new System.Random(seed);
		if (prefsFile != null)
			Host.LoadPrefs(prefsFile);
		// Registered under the same name that Loader's m_Level is given in Loader.
		Host.AddLevel("Game", Game);
		Host.Load(Loader);
		// Interface's Awake sets s_Instance once the Game level is up; after 60 frames the loop
		// stops trying and startup carries on.
		for (int i = 0; i < 60 && !Interface.s_Instance; i++)
			Host.Step();
		// The jump lands (1.3 s) before the buttons show.
		Logo.SendMessage("Shake");
		Host.Run(0.2f);
		Logo.SendMessage("JumpToBuilding");
		Host.Run(1.5f);
		Logo.SendMessage("ShowButtons");
		Host.Run(0.2f);
	}

	/// <summary>
	/// The active button of that name, else null.
	/// </summary>
	public static Button Button(string name)
	{
		// The first match in creation order; the null check skips destroyed buttons, and buttons
		// under a hidden panel do not count, so "Close" is found only while Characters is shown.
		return Buttons.Find(b => b && b.gameObject.activeInHierarchy && b.name == name);
	}

	/// <summary>
	/// A touch that begins and ends at one point; overUI marks it as over the UI.
	/// </summary>
	public static void Tap(float x, float y, bool overUI = false)
	{
		// Finger 0 is marked only for the two frames of this tap and unmarked afterwards, so later
		// touches are not over the UI.
		if (overUI)
			Host.OverUI.Add(0);
		// Began and Ended land on separate frames at one point; FingerGestures then measures a
		// distance of 0, under its 30-pixel limit, and sends OnTap.
		Touch(x, y, TouchPhase.Began, 0);
		Touch(x, y, TouchPhase.Ended, 1);
		Host.OverUI.Remove(0);
	}

	/// <summary>
	/// Six frames: Began, four Moved at the quarter points, then Ended. For swipe 0 0 100 0 the
	/// drag is dx 100, dy 0, so FingerGestures picks sector 0, Right.
	/// </summary>
	public static void Swipe(float x1, float y1, float x2, float y2)
	{
		Touch(x1, y1, TouchPhase.Began, 0);
		for (int i = 1; i <= 4; i++)
			Touch(x1 + (x2 - x1) * i / 4, y1 + (y2 - y1) * i / 4, TouchPhase.Moved, 0);
		Touch(x2, y2, TouchPhase.Ended, 0);
	}

	static void Touch(float x, float y, TouchPhase phase, int taps)
	{
		// The touch is queued and one frame is stepped, so it appears in Input.touches for exactly
		// that frame.
		Host.Touch(new Touch { fingerId = 0, position = new Vector2(x, y), phase = phase, tapCount = taps });
		Host.Step();
	}

	public static void Loader()
	{
		Host.Set(Add<Loader>("Loader", null), "m_Level", "Game");
		Add<SocialManager>("SocialManager", null);
		Add<PurchaseManager>("PurchaseManager", null);
		var notifications = new List<Notification>();
		// Two notifications with message keys ending 1 and 2, due one day (86400 s) and two days
		// after scheduling.
		for (int i = 1; i <= 2; i++)
		{
			var n = new Notification();
			Set(n, "title", "NOTIFY_TITLE", "message", "NOTIFY_MESSAGE_" + i, "triggerAtSecs", 86400 * i);
			notifications.Add(n);
		}
		Host.Set(Add<NotificationManager>("NotificationManager", null), "notifications", notifications);
		Add<EventSystem>("EventSystem", null);
	}

	public static void Game()
	{
		Buttons.Clear();

		// Monster prefabs: meshes and carousel previews for every catalog id.
		foreach (string id in Ids)
		{
			GameObject mesh = Host.Prefab(id);
			mesh.AddComponent<Animator>();
			var mm = mesh.AddComponent<MonsterMesh>();
			mm.monsterRenderer = Add<SkinnedMeshRenderer>("Body", mesh.transform, 0, 1, 0);
			mm.m_CrownPivot = Obj("CrownPivot", mesh.transform, 0, 2.2f, 0).transform;
			Host.AddResource("Monsters/Meshes/" + id, mesh);
			GameObject preview = Host.Prefab(id);
			preview.AddComponent<Preview>().monsterName = id == "monster" ? "Monster" : id;
			Host.AddResource("Monsters/Previews/" + id, preview);
		}

		// Monster: starts on the street and jumps onto the left edge.
		GameObject m = Obj("Monster", null, -6, 0, -4);
		m.tag = "Player";
		var cc = m.AddComponent<CharacterController>();
		// Height 2 centred at y 1 spans the monster from its feet to y 2.
		cc.height = 2;
		cc.center = new Vector3(0, 1, 0);
		cc.radius = 0.5f;
		Monster = m.AddComponent<Monster>();
		Monster.defaultMonsterId = Ids[0];
		var crown = Add<Crown>("Crown", m.transform, 0, 2.2f, 0);
		Host.Set(crown, "m_Transform", crown.transform);
		crown.gameObject.SetActive(false);
		var puncher = Add<Puncher>("Puncher", m.transform);
		// Two fists at heights 1.5 and 3.5, each of radius 1.5, created disabled.
		var fists = new[] { Add<SphereCollider>("FistLow", puncher.transform, 0.8f, 1.5f, 0), Add<SphereCollider>("FistHigh", puncher.transform, 0.8f, 3.5f, 0) };
		foreach (SphereCollider f in fists)
		{
			f.radius = 1.5f;
			f.enabled = false;
		}
		Set(puncher, "m_Colliders", fists, "m_PunchMask", (LayerMask)(1 << PeopleLayer), "m_PunchSource", puncher.gameObject.AddComponent<AudioSource>());
		GameObject fireworks = Obj("Fireworks", m.transform, 0, 4, 0);
		fireworks.SetActive(false);
		Set(Monster, "m_SpeedCurve", new AnimationCurve(new Keyframe(0, 3), new Keyframe(50, 6), new Keyframe(200, 10)),
			"m_Puncher", puncher, "m_ShootPivot", Obj("ShootPivot", m.transform, 0, 1, 0).transform,
			"m_Acceleration", 0.1f, "m_FloorHeight", 3f, "m_DeathDelay", 1f, "m_WarnAt", 30, "m_ShockTime", 0.5f,
			"m_Crown", crown, "m_Fireworks", fireworks,
			"m_JumpNodes", new[] { new Vector3(-6, 0, -4), new Vector3(-4, 3, -2), new Vector3(-1.5f, 1, 0) },
			"m_DamageFX", Inactive("DamageFX", m.transform), "m_HealFX", Inactive("HealFX", m.transform),
			"m_HitAudioSource", Add<AudioSource>("Hit", m.transform), "m_DeadAudioSource", Add<AudioSource>("Dead", m.transform),
			"m_BurnEffect", Add<ParticleSystem>("Burn", m.transform), "m_RainbowEffect", Add<ParticleSystem>("Rainbow", m.transform));

		// Camera rig following pivots on the monster; the main one centres the building.
		var gameCamera = Add<GameCamera>("GameCamera", null);
		// The camera is a child of the rig: LateUpdate moves the rig to the pivot while Shake
		// tweens the camera itself, so following does not overwrite the shake.
		var cam = Add<Camera>("MainCamera", gameCamera.transform);
		cam.tag = "MainCamera";
		Host.Set(cam.gameObject.AddComponent<ActiveFX>(), "m_SpecialEffect", Obj("SpecialEffect", cam.transform));
		// Both pivots are children of the monster, so the rig tracks it as it climbs.
		Set(gameCamera, "m_Camera", cam, "m_MainPivot", Obj("MainPivot", m.transform, 1.5f, 2, -10).transform,
			"m_SecondaryPivot", Obj("SecondaryPivot", m.transform, 2, 3, -14).transform);
		// Orthographic size 6.4 shows 12.8 units of height around the UI at (100, 0, 0), which
		// keeps the icons at y 6 in view.
		var uiCamera = Add<Camera>("UICamera", null, 100, 0, -10);
		uiCamera.orthographic = true;
		uiCamera.orthographicSize = 6.4f;
		var audio = Add<GameAudio>("GameAudio", null);
		// Kept so that Status can report its mute flag as the sound setting.
		Music = Add<AudioSource>("MenuMusic", audio.transform);
		Set(audio, "m_MenuMusic", Music, "m_GameMusic", Add<AudioSource>("GameMusic", audio.transform),
			"m_GameOverSound", Add<AudioSource>("GameOver", audio.transform));
		// FingerGestures sends OnTap and OnSwipe to its own object, so they reach the components
		// of this Settings object.
		Add<Settings>("Settings", null).gameObject.AddComponent<FingerGestures>();

		Pools();
		Ui(uiCamera);
		Building();

		Logo = Add<Logo>("Logo", null);
		Host.Set(Logo, "m_TweenTarget", Obj("LogoImage", Logo.transform, 0, 3, 0).transform);
		var particleCamera = Add<ParticleCamera>("ParticleCamera", null, 0, 0, -200);
		particleCamera.GetComponent<Camera>().orthographic = true;
		ParticleLayer = Add<ParticleLayer>("ParticleLayer", null);
		Host.Set(ParticleLayer, "_particleCamera", particleCamera.GetComponent<Camera>());
	}

	static void Pools()
	{
		Heart heart = Prefab<Heart>("Heart");
		Coin coin = Prefab<Coin>("Coin");
		Add<MeshRenderer>("Mesh", coin.transform);
		Set(coin, "m_NormalMaterial", new Material { name = "Coin" }, "m_SpecialMaterial", new Material { name = "SpecialCoin" });
		// Hearts and coins share the same fly-to-HUD timing.
		foreach (HUDObject h in new[] { heart.GetComponent<HUDObject>(), coin.GetComponent<HUDObject>() })
		{
			h.lifetime = 0.5f;
			h.force = 2;
			h.torque = 2;
			Host.Set(h, "m_JumpTime", 0.5f);
		}
		Bullet bullet = Prefab<Bullet>("Bullet");
		bullet.damage = 5;
		bullet.lifetime = 3;
		bullet.GetComponent<Rigidbody>().useGravity = false;
		var trigger = bullet.gameObject.AddComponent<SphereCollider>();
		trigger.radius = 0.2f;
		trigger.isTrigger = true;
		DeadEffect effect = Prefab<DeadEffect>("DeadEffect");
		effect.gameObject.AddComponent<ParticleSystem>();
		Pool<HeartPool, Heart>(heart, 10);
		Pool<CoinPool, Coin>(coin, 10);
		Pool<BulletPool, Bullet>(bullet, 5);
		Pool<DeadEffectPool, DeadEffect>(effect, 2);
	}

	/// <summary>
	/// The pool object is named after its type and given the prefab and the number to preload.
	/// </summary>
	static void Pool<P, T>(T prefab, int preload) where P : Pool<T> where T : Component
	{
		P pool = Add<P>(typeof(P).Name, null);
		pool.preload = preload;
		Host.Set(pool, "m_Object", prefab);
	}

	// The UI lives in the UI camera's space, around (100, 0, 0).
	static void Ui(Camera uiCamera)
	{
		// Placed at x 100, far from the building at x 0 and inside the UI camera's view.
		var ui = Add<Interface>("Interface", null, 100, 0, 0);
		Transform root = ui.transform;
		// Every panel starts hidden; the menu, the HUD and the pause handlers switch them on.
		Hud = Inactive("HUD", root);
		Menu = Inactive("Menu", root);
		Paused = Inactive("Paused", root);
		Message = Inactive("Message", root);
		Preloader = Inactive("Preloader", root);
		Characters = Inactive("Characters", root);
		var settings = Add<SettingsUI>("SettingsUI", root);
		Panels = new[] { Menu, Hud, Paused, settings.gameObject, Characters, Message, Preloader };

		var heart = Add<Image>("HeartIcon", Hud.transform, -3.5f, 6, 0);
		Set(ui, "m_HudHealthIcon", heart.transform, "m_HudCoinIcon", Obj("CoinIcon", Hud.transform, 3.5f, 6, 0).transform,
			"m_UiCamera", uiCamera, "m_FloorText", Add<Text>("Floor", Hud.transform), "m_HeartIcon", heart,
			"m_HeartSprite", Sprite("Heart"), "m_HeartWarningSprite", Sprite("HeartWarning"),
			"m_Menu", Menu, "m_Hud", Hud, "m_Preloader", Preloader, "m_Message", Message,
			"m_MessageTitle", Add<Text>("Title", Message.transform), "m_MessageText", Add<Text>("Text", Message.transform),
			"m_SettingsUI", settings);
		// Pause and Resume show and hide the Paused panel themselves, as well as setting the
		// paused flag.
		Btn("Pause", Hud, () => { ui.Pause(true); Paused.SetActive(true); });
		Btn("Resume", Paused, () => { ui.Pause(false); Paused.SetActive(false); });
		Btn("CloseMessage", Message, () => Message.SetActive(false));

		// Menu: newspaper headline, play, characters and the store buttons.
		var headline = Add<Text>("Headline", Menu.transform);
		headline.font = new Font { name = "Newspaper" };
		Headline = headline.gameObject.AddComponent<Headlines>();
		Headline.texts = System.Array.ConvertAll(new[] { "EN", "ES", "LATAM" }, l => Resources.Load<TextAsset>("Headlines/" + l));
		Btn("Play", Menu, ui.Play);
		Btn("Characters", Menu, () => { Menu.SetActive(false); Characters.SetActive(true); });
		// Declared first so that the lambda can capture the variable; it runs only after the
		// assignment.
		Button removeAds = null;
		removeAds = Btn("RemoveAds", Menu, () =>
		{
			// Disabled while a purchase runs; Interface.EnableRemoveAdsBtn turns it back on.
			removeAds.interactable = false;
			ui.ShowPreloader();
			ui.TrackInAppPurchase("RemoveAds");
			PurchaseManager.Instance.BuyItem(PurchaseManager.REMOVE_ADS_ID);
		});
		Host.Set(ui, "m_RemoveAdsBtn", removeAds);
		Btn("Restore", Menu, () => { ui.ShowPreloader(); PurchaseManager.Instance.RestoreTransation(); });
		ImageSwap = Add<ImageSwap>("Tutorial", Menu.transform);
		ImageSwap.time = 0.5f;
		Host.Set(ImageSwap, "m_Sprites", new[] { Sprite("Tap1"), Sprite("Tap2"), Sprite("Tap3") });

		// Settings: sign-in, achievements (hidden until signed in) and sound.
		Button sound = Btn("Sound", settings.gameObject, ui.ToggleSound);
		// SettingsUI swaps this image's sprite between the four sound sprites.
		sound.gameObject.AddComponent<Image>();
		Button achievements = Btn("Achievements", settings.gameObject, () => {});
		// Hidden until CheckSignIn finds the player signed in.
		achievements.gameObject.SetActive(false);
		Set(settings, "m_GooglePayBtn", Btn("SignIn", settings.gameObject, ui.SignIn), "m_GoogleAchievementBtn", achievements,
			"m_soundBtn", sound, "m_soundNormalSprite", Sprite("Sound"), "m_soundPressedSprite", Sprite("SoundPressed"),
			"m_noSoundNormalSprite", Sprite("NoSound"), "m_noSoundPressedSprite", Sprite("NoSoundPressed"));

		// Character select: the catalog and the carousel share the panel.
		var catalog = new Catalog { items = new List<CatalogItem>() };
		// Matched to Ids by index: monster 0, yeti 100, robot 250, dragon 500, leprechaun 0.
		int[] prices = { 0, 100, 250, 500, 0 };
		for (int i = 0; i < Ids.Length; i++)
			catalog.items.Add(new CatalogItem { id = Ids[i], price = prices[i] });
		// CatalogManager builds its tables on first use, so PreviewManager on the same panel may
		// read it before its Awake.
		Host.Set(Characters.AddComponent<CatalogManager>(), "catalog", catalog);
		var pm = Characters.AddComponent<PreviewManager>();
		Transform panel = Characters.transform;
		pm.text = Add<Text>("Name", panel);
		pm.coins = Add<Text>("Coins", panel);
		pm.monsters = Add<Text>("Count", panel);
		pm.extraInfo = Add<Text>("ExtraInfo", panel);
		pm.leftObject = Obj("LeftView", panel, -2, 0, 0);
		pm.leftPlusObject = Obj("LeftPlusView", panel, -4, 0, 0);
		pm.rightObject = Obj("RightView", panel, 2, 0, 0);
		pm.rightPlusObject = Obj("RightPlusView", panel, 4, 0, 0);
		pm.unlockEffect = Add<ParticleSystem>("UnlockEffect", panel);
		pm.coinRainEffect = Add<ParticleSystem>("CoinRain", panel);
		// Status reports whichever of buy, buyInApp and play is active first, in that order.
		pm.buy = Btn("Buy", Characters, pm.Buy);
		pm.buyText = Add<Text>("Price", pm.buy.transform);
		pm.buyInApp = Btn("BuyInApp", Characters, pm.BuyInAppPurchase);
		pm.play = Btn("Select", Characters, () => { pm.UseCurrent(); Characters.SetActive(false); Menu.SetActive(true); });
		Btn("Left", Characters, pm.MoveLeft);
		Btn("Right", Characters, pm.MoveRight);
		Btn("Close", Characters, () => { pm.DisableRainOfCoins(); Characters.SetActive(false); Menu.SetActive(true); });
	}

	// The building's faces: people, police, a soldier and an obstacle where the climb meets them.
	static void Building()
	{
		// People stand at x -1 or 1 at various heights; the one at height 12 is kept for the
		// tests.
		Person = Place<People>("Person", -1, 12);
		Place<People>("Person", -1, 5);
		Place<People>("Person", 1, 21);
		Place<People>("Person", -1, 27);
		Police = Place<Police>("Police", -1, 17);
		Soldier = Place<Militar>("Soldier", 1, 31);
		// The soldier goes through the same setup as the police: no healing, 5 coins for the
		// police and 10 for the soldier, overriding the heal of 10 that Place gives.
		foreach (Police p in new[] { Police, Soldier })
		{
			p.heal = 0;
			p.coins = p == Police ? 5 : 10;
			p.shots = 2;
			p.shotsDelay = 0.2f;
			p.bulletSpeed = 12;
			Transform hand = Obj("Hand", p.transform, 0, 0.5f, 0).transform;
			Set(p, "m_Hand", hand, "m_WeaponPivot", Obj("WeaponPivot", hand, 0, 0, 0.6f).transform, "m_UpdateFrequency", 3f);
		}

		// Obstacle on the left, higher up: a player who never swaps sides runs into it.
		var box = Add<BoxCollider>("Obstacle", null, -1.5f, 40, 0);
		box.size = new Vector3(1.5f, 1, 1);
		Obstacle = box.gameObject.AddComponent<CartelObject>();
		var body = box.gameObject.AddComponent<Rigidbody>();
		body.isKinematic = true;
		Obstacle.m_Renderers = new[] { Add<MeshRenderer>("SignA", box.transform), Add<MeshRenderer>("SignB", box.transform) };
		Set(Obstacle, "m_Rigidbody", body, "m_ShockFX", Inactive("ShockFX", box.transform),
			"m_Warning01", Inactive("Warning01", box.transform), "m_Warning02", Inactive("Warning02", box.transform));

		Hammer = Add<Hammer>("Hammer", null, 0, 24, -1.5f);
		Set(Hammer, "m_Duration", 1f, "m_Pivot", Hammer.transform, "m_EndRotation", new Vector3(0, 0, 90), "m_Ease", GoEaseType.SineOut);
		Rotator = Add<Rotator>("Fan", null, 0, 9, -1.5f);
		Rotator.speed = 90;

		// The best floor's marker, at that floor's height.
		Marker = Add<HighscoreObject>("Highscore", null, 0, (PlayerPrefs.GetInt("MaxScore", 0) - 2) * 3 - 2, -1.2f);
		Marker.highscore = Add<TextMesh>("Floor", Marker.transform);
		Marker.bestHigh = Add<TextMesh>("Best", Marker.transform);
	}

	static T Place<T>(string name, float x, float y) where T : People
	{
		// People layer, a renderer and a heal of 10; callers may override the heal.
		var box = Add<BoxCollider>(name, null, x, y, 0);
		box.gameObject.layer = PeopleLayer;
		box.gameObject.AddComponent<MeshRenderer>();
		T p = box.gameObject.AddComponent<T>();
		p.heal = 10;
		Host.Set(p, "m_ParticlesPivot", Obj("Particles", box.transform, 0, 0.5f, 0).transform);
		return p;
	}

	static T Prefab<T>(string name) where T : Component
	{
		return Host.Prefab(name).AddComponent<T>();
	}

	static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		// Without a parent the local position is the world position.
		if (parent)
			go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Inactive(string name, Transform parent)
	{
		GameObject go = Obj(name, parent);
		go.SetActive(false);
		return go;
	}

	static T Add<T>(string name, Transform parent, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	static Sprite Sprite(string name)
	{
		return new Sprite { name = name };
	}

	// A button whose onClick holds what the scene's persistent listeners would call.
	static Button Btn(string name, GameObject parent, UnityEngine.Events.UnityAction action)
	{
		Button b = Add<Button>(name, parent.transform);
		b.onClick.AddListener(action);
		Buttons.Add(b);
		return b;
	}

	/// <summary>
	/// The arguments alternate field name and value, and each pair goes to Host.Set in order.
	/// </summary>
	static void Set(object target, params object[] pairs)
	{
		for (int i = 0; i < pairs.Length; i += 2)
		{
			Host.Set(target, (string)pairs[i], pairs[i + 1]);
		}
	}
}
