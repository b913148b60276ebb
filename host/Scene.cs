// The scene as Unity would load it: every object the scripts find or take an Instance of, with its components,
// names, layers and colliders, and the prefabs that Resources.Load returns. Each part is built inactive and woken
// at the end, as a loaded scene wakes: the game manager last, once every other object is awake.
using System;
using AppAdvisory.VSGIF;
using Stubs;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// Game.Show and Game.Find look up the UI under this root name, so every UI path a player types
	/// starts with "Canvas/".
	/// </summary>
	public const string UiRoot = "Canvas";

	public static void Build()
	{
		// The prefabs are registered under their Resources paths before any root below is set
		// active. Any script that loads one while waking therefore finds it.
		Prefabs();

		// Every root is made inactive here and stays so until the loop at the end of Build. Until
		// then, no object of the scene wakes while parts are still missing.
		GameObject canvas = Root(UiRoot, true);
		canvas.AddComponent<LORVOVIOContainer>();
		BuildUi(canvas.transform);

		GameObject world = Root("World", false);
		world.AddComponent<ALMENIXContainer>();
		BuildWorld(world.transform);

		GameObject cam = Root("Main Camera", false);
		cam.transform.position = new Vector3(4f, 8f, -14f);
		cam.AddComponent<ALMENIXCamera>();
		cam.AddComponent<BeautifyEffect.Beautify>();
		// The GIFElement is kept so it can be handed to DMGameManager below, before that object
		// wakes.
		GIFElement gif = cam.AddComponent<GIFElement>();

		GameObject sky = Root("Skybox", false);
		sky.AddComponent<ALMENIXSkybox>().mat = new Material(Shader.Find("Skybox/Gradient"));

		// Game.Hold builds its PointerEventData from EventSystem.current, so this object must
		// exist before the play screen can be held.
		Root("EventSystem", false).AddComponent<EventSystem>();

		// All DM managers share this one object. DMGameManager is added last, and its gifElement
		// is set before the object is activated, so the field is already filled when it wakes.
		GameObject gm = Root("Game Manager", false);
		gm.AddComponent<AudioSource>();
		gm.AddComponent<DMAnalyticsManager>();
		gm.AddComponent<DMDataManager>();
		gm.AddComponent<DMDailyChallengeManager>();
		gm.AddComponent<DMPlayManager>();
		gm.AddComponent<DMSoundManager>();
		gm.AddComponent<DMGameServiceManager>();
		gm.AddComponent<DMIAPManager>();
		gm.AddComponent<DMNotificationManager>();
		gm.AddComponent<DMADBannerManager>();
		gm.AddComponent<DMADInterstitialManager>();
		gm.AddComponent<DMADRewardVideoManager>();
		gm.AddComponent<DMGameManager>().gifElement = gif;

		// Roots wake in this order, so the game manager wakes after the canvas, world, camera,
		// skybox and EventSystem. The EventSystem root was not kept in a variable, so it is found
		// by name.
		foreach (GameObject root in new[] { canvas, world, cam, sky, Engine.Find("EventSystem"), gm })
		{
			root.SetActive(true);
		}
	}

	// ---- the 3D world: the cube and its bar, footprint and dead effect; the platform columns, the wall, the coin ----

	static void BuildWorld(Transform world)
	{
		Transform user = Go(world, "User Container", false).transform;
		user.gameObject.AddComponent<ALMENIXUserContainer>();
		Particles(user, "Dead Effect", 2f);
		GameObject bar = Go(user, "Jump Distance Bar", false);
		bar.AddComponent<LineRenderer>();
		bar.AddComponent<ALMENIXJumpDistanceBar>();
		GameObject footprint = Particles(user, "Footprint", 5f).gameObject;
		footprint.AddComponent<ALMENIXUserFootprint>();
		// The character cube gets its own layer, a box collider and a rigidbody. The coin and
		// score objects are given other layers.
		GameObject cube = Solid(user, "Character", DMGameManager.LayerCharacter);
		cube.GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Character"));
		cube.AddComponent<BoxCollider>();
		cube.AddComponent<Rigidbody>();
		cube.AddComponent<ShadowProjector>();
		cube.AddComponent<ALMENIXCharacter>();

		// The columns' tops are the ground at y = 0: the cube (1 high) rolls on it, a wall's blocks stack from it.
		Transform platforms = Go(world, "Platform Container", false).transform;
		// With an unscaled unit brick at the container's origin, the brick spans y -1 to 0, so its
		// top is the ground at 0.
		platforms.localPosition = new Vector3(0f, -0.5f, 0f);
		platforms.gameObject.AddComponent<ALMENIXPlatformContainer>();
		// The wall is a child of the platform container, so it shares the -0.5 offset with the
		// columns.
		Transform wall = Go(platforms, "Obstacle Container", false).transform;
		wall.gameObject.AddComponent<ALMENIXObstacleContainer>();
		// A thin capsule through the wall's middle: the cube meets a block's box before it, so only a pass scores.
		GameObject score = Go(wall, "Score", false);
		score.layer = DMGameManager.LayerScore;
		score.AddComponent<CapsuleCollider>().radius = 0.1f;
		Transform coins = Go(wall, "Coin Container", false).transform;
		coins.gameObject.AddComponent<ALMENIXCoinContainer>();
		// The coin keeps layer 0. Scaled by 0.6, its unit mesh spans 0.6 on each axis.
		GameObject coin = Solid(coins, "Coin", 0);
		coin.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		coin.AddComponent<SphereCollider>();
		coin.AddComponent<ALMENIXCoin>();
		Particles(platforms, "Coin Add PS", 1f).gameObject.AddComponent<DMTDPS>();

		Transform bg = Go(world, "Bg PS Container", false).transform;
		bg.gameObject.AddComponent<ALMENIXBgPSContainer>();
		// The three background particle systems differ only in name; each runs 5 seconds and
		// carries its own ALMENIXBgPS.
		foreach (string name in new[] { "Big PS", "Middle PS", "Small PS" })
		{
			Particles(bg, name, 5f).gameObject.AddComponent<ALMENIXBgPS>();
		}
	}

	/// <summary>
	/// Only the Resources prefabs are built here. They are not parented under any scene root and
	/// are not deactivated by this code.
	/// </summary>
	static void Prefabs()
	{
		GameObject col = Prefab("Prefabs/TD/Platform Col");
		col.AddComponent<ALMENIXPlatformColumn>();
		foreach (string name in new[] { "Platform Brick", "Platform Brick Top" })
		{
			GameObject brick = Prefab("Prefabs/TD/" + name);
			brick.AddComponent<MeshFilter>().sharedMesh = CubeMesh();
			brick.AddComponent<MeshRenderer>();
			brick.AddComponent<ALMENIXPlatformBrick>();
		}
		GameObject obstacle = Prefab("Prefabs/TD/Obstacle");
		obstacle.layer = DMGameManager.LayerObstacle;
		obstacle.AddComponent<MeshFilter>().sharedMesh = CubeMesh();
		obstacle.AddComponent<MeshRenderer>();
		obstacle.AddComponent<BoxCollider>();
		obstacle.AddComponent<ALMENIXObstacle>();

		// The character item is a UI prefab (RectTransform). Game.Find renames its clones after
		// their sprite so that each gets its own path.
		GameObject item = Prefab("Prefabs/UI/Character Item Btn", true);
		Img(item.transform, "Image");
		Txt(Go(item.transform, "Lock Container").transform, "Price");
		// The select icon is inactive in the prefab, so each clone starts without it.
		Img(item.transform, "Select Icon").gameObject.SetActive(false);
		Wire(item, item.AddComponent<LORVOVIOCharacterItemBtn>(), "OnClick");
	}

	/// <summary>
	/// The object is named after the last path segment, so "Prefabs/TD/Platform Col" gives
	/// "Platform Col", while the full path is the Resources key.
	/// </summary>
	static GameObject Prefab(string path, bool ui = false)
	{
		GameObject go = ui ? new GameObject(path.Substring(path.LastIndexOf('/') + 1), typeof(RectTransform))
			: new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		Engine.RegisterResource(path, go);
		return go;
	}

	// A 1x1x1 box centred on its pivot (the bricks colour their upper and lower corners apart).
	static Mesh CubeMesh()
	{
		Vector3[] v = new Vector3[8];
		for (int i = 0; i < 8; i++)
		{
			// Bit 0 of i gives x, bit 1 gives y and bit 2 gives z, each -0.5 or +0.5. For example,
			// i = 6 (binary 110) gives (-0.5, 0.5, 0.5).
			v[i] = new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f);
		}
		// Each call builds a new Mesh, so no two objects share one. Only vertices are set.
		return new Mesh { name = "Cube", vertices = v };
	}

	/// <summary>
	/// Solid adds no collider; each caller adds the one it needs (a box for the character, a sphere
	/// for the coin).
	/// </summary>
	static GameObject Solid(Transform parent, string name, int layer)
	{
		GameObject go = Go(parent, name, false);
		go.layer = layer;
		go.AddComponent<MeshFilter>().sharedMesh = CubeMesh();
		go.AddComponent<MeshRenderer>();
		return go;
	}

	static ParticleSystem Particles(Transform parent, string name, float duration)
	{
		ParticleSystem ps = Go(parent, name, false).AddComponent<ParticleSystem>();
		ParticleSystem.MainModule main = ps.main;
		// Durations are in seconds: 2 for the dead effect, 5 for the footprint and background
		// systems, 1 for the coin add effect.
		main.duration = duration;
		return ps;
	}

	// ---- the UI ----

	static void BuildUi(Transform c)
	{
		Transform score = Go(c, "Score Canvas").transform;
		score.gameObject.AddComponent<ALMENIXCanvas>();
		LText(score, "Curr Score").gameObject.AddComponent<ALMENIXCanvasPlayCurrScore>();

		Transform home = Panel<LORVOVIOHomePanel>(c, "Home Panel", false);
		Btn<LORVOVIOHomeToPlayBtn>(home, "Play Btn");
		Transform bottom = Go(home, "Bottom Container").transform;
		Btn<LORVOVIOHomeCharacterBtn>(bottom, "Character Btn");
		Btn<LORVOVIOLeaderboardBtn>(bottom, "Leaderboard Btn");
		Btn<LORVOVIOAchievementBtn>(bottom, "Achievement Btn");

		Transform play = Panel<LORVOVIOPlayPanel>(c, "Play Panel", false);
		// The play screen has an Image but no Button. Game.Hold drives it through OnPointerDown
		// and OnPointerUp, and Game.Click on it answers that it is not a button.
		Img(play, "Play Screen Btn").gameObject.AddComponent<LORVOVIOPlayScreenBtn>();
		Transform pause = Go(play, "Pause Container").transform;
		Txt(pause, "Title", "Paused");
		// The Resume Btn's Button calls OnClick on the Pause Container's script, not on a script
		// of its own.
		Wire(Go(pause, "Resume Btn"), pause.gameObject.AddComponent<LORVOVIOPlayPauseContainer>(), "OnClick");

		BuildResult(Panel<LORVOVIOResultPanel>(c, "Result Panel", false));

		Transform navi = Go(c, "Navi Container").transform;
		navi.localPosition = new Vector3(0f, 860f, 0f);
		navi.gameObject.AddComponent<CanvasGroup>();
		navi.gameObject.AddComponent<LORVOVIONaviContainer>();
		Btn<LORVOVIOSettingsBtn>(navi, "Settings Btn");
		Btn<LORVOVIONaviBackBtn>(navi, "Back Btn");
		Transform best = Go(navi, "Best Container").transform;
		best.gameObject.AddComponent<CanvasGroup>();
		LText(best, "Score");
		best.gameObject.AddComponent<LORVOVIONaviBestScoreContainer>();
		Transform coin = Go(navi, "Coin Container").transform;
		Txt(coin, "Curr Coin Count");
		Img(coin, "Curr Coin Icon");
		Transform add = Go(coin, "Add Container").transform;
		add.gameObject.AddComponent<CanvasGroup>();
		Txt(add, "Count");
		add.gameObject.AddComponent<LORVOVIONaviCoinAddContainer>();
		Btn<LORVOVIONaviShopBtn>(coin, "Shop Btn");
		coin.gameObject.AddComponent<LORVOVIONaviCoinContainer>();

		Transform menu = Go(c, "Btm Menu Container").transform;
		menu.gameObject.AddComponent<CanvasGroup>();
		menu.gameObject.AddComponent<LORVOVIOBtmMenuContainer>();
		MenuBtn<LORVOVIOHomeDailyRewardBtn>(menu, "Daily Reward Btn");
		MenuBtn<LORVOVIODailyChallengeBtn>(menu, "Daily Challenge Btn");

		// Children of the canvas follow this build order. Game.Show lists panels and texts in the
		// same order, so moving a build step changes what Show prints.
		BuildCharacters(c);

		Transform shop = Panel<LORVOVIOShopPanel>(c, "Shop Panel", true);
		// The three coin buttons share one script and differ only by name, each with a Price text
		// under it.
		foreach (string name in new[] { "Coin01 Btn", "Coin03 Btn", "Coin06 Btn" })
		{
			Txt(Btn<LORVOVIOShopCoinBtn>(shop, name).transform, "Price");
		}
		// No Ads Btn and Restore Purchases Btn are built in both the shop and the settings panel,
		// so their paths differ only by panel, such as "Canvas/Shop Panel/No Ads Btn" and
		// "Canvas/Settings Panel/No Ads Btn".
		Txt(Btn<LORVOVIONoAdsBtn>(shop, "No Ads Btn").transform, "Price");
		Btn<LORVOVIORestorePurchasesBtn>(shop, "Restore Purchases Btn");

		// LORVOVIOSettingsPanel.Create looks up the "Bg" child and its Image, so this panel must
		// be built with bg true.
		Transform settings = Panel<LORVOVIOSettingsPanel>(c, "Settings Panel", true);
		Txt(Btn<LORVOVIOSoundBtn>(settings, "Sound Btn").transform, "Text");
		Btn<LORVOVIORateUsBtn>(settings, "Rate Us Btn");
		Btn<LORVOVIOFbLikeBtn>(settings, "Fb Like Btn");
		Btn<LORVOVIOShareBtn>(settings, "Share Btn");
		Btn<LORVOVIORestorePurchasesBtn>(settings, "Restore Purchases Btn");
		Btn<LORVOVIONoAdsBtn>(settings, "No Ads Btn");
		Btn<DMUIDMONGSSiteBtn>(settings, "Site Btn");
		Btn<DMUIDMONGSStoreBtn>(settings, "Store Btn");

		BuildDaily(c);

		// This panel is not built through Panel<T>. Its CanvasGroup is added by hand, and its two
		// buttons call OnClickVideo and OnClickClose on the panel's own script.
		Transform sudden = Go(c, "Sudden Reward Ad Panel").transform;
		sudden.gameObject.AddComponent<CanvasGroup>();
		Txt(sudden, "Reward Text");
		LORVOVIOSuddenRewardAdPanel suddenPanel = sudden.gameObject.AddComponent<LORVOVIOSuddenRewardAdPanel>();
		Wire(Go(sudden, "Video Btn"), suddenPanel, "OnClickVideo");
		Wire(Go(sudden, "Close Btn"), suddenPanel, "OnClickClose");

		// The screen block is built after every panel, so it comes later in scene order.
		// Game.Click and Game.Hold refuse any touch while it is active.
		Img(c, "Screen Block Btn").gameObject.AddComponent<LORVOVIOScreenBlockBtn>();

		Transform splash = Img(c, "Splash Panel").transform;
		Go(splash, "Logo").AddComponent<CanvasGroup>();
		splash.gameObject.AddComponent<LORVOVIOSplashPanel>();
	}

	static void BuildResult(Transform result)
	{
		Transform score = Go(result, "Curr Score Container").transform;
		score.gameObject.AddComponent<CanvasGroup>();
		Txt(score, "Score");
		score.gameObject.AddComponent<LORVOVIOResultCurrScoreContainer>();

		Transform cont = Go(result, "Continue Container").transform;
		cont.gameObject.AddComponent<CanvasGroup>();
		Transform title = Go(cont, "Title Bar").transform;
		Transform count = Go(title, "Continue Count").transform;
		Txt(count, "Curr");
		Txt(count, "Max");
		title.gameObject.AddComponent<LORVOVIOResultContinueTitleBar>();
		Transform coinBtn = Btn<LORVOVIOResultContinueCoinBtn>(cont, "Coin Btn").transform;
		Txt(coinBtn, "Coin Amount");
		Go(coinBtn, "Fg");
		Go(Btn<LORVOVIOResultContinueVideoADBtn>(cont, "Reward Video Btn").transform, "Fg");
		Btn<LORVOVIOResultToHomeBtn>(cont, "Close Btn");
		foreach (string name in new[] { "Coin Btn", "Reward Video Btn", "Close Btn" })
		{
			// Transform.Find looks only among direct children. Each name must match a button built
			// just above, or Find gives null and this line throws.
			cont.Find(name).gameObject.AddComponent<CanvasGroup>();
		}
		cont.gameObject.AddComponent<LORVOVIOResultContinueContainer>();

		Transform gif = Btn<LORVOVIOResultGIFShareContainerBtn>(result, "GIF Share Container Btn").transform;
		gif.gameObject.AddComponent<CanvasGroup>();
		Img(gif, "Image");
		// Both share icons use one script and are told apart only by shareType. The field is set
		// after wiring, which is fine because the listener calls the script only at click time.
		Btn<LORVOVIOResultGIFShareIconBtn>(result, "GIF Facebook Btn").shareType = ShareType.Facebook;
		Btn<LORVOVIOResultGIFShareIconBtn>(result, "GIF Twitter Btn").shareType = ShareType.Twitter;
	}

	static void BuildCharacters(Transform c)
	{
		Transform panel = Panel<LORVOVIOCharacterPanel>(c, "Character Panel", true);
		LText(panel, "Item Count");
		Transform view = Go(panel, "Scroll View").transform;
		// The grid's Content object is nested two levels down, as Scroll View/Viewport/Content.
		Go(Go(view, "Viewport").transform, "Content").AddComponent<GridLayoutGroup>();
		view.gameObject.AddComponent<LORVOVIOCharacterScrollView>();

		Transform buy = Panel<LORVOVIOCharacterBuyConfirmPanel>(c, "Character Buy Confirm Panel", true);
		// The buy-confirm and unlock-share panels get the same Content Container/Content layout
		// from CharacterContent, with a different script on the container.
		CharacterContent(buy).AddComponent<LORVOVIOCharacterBuyConfirmContentContainer>();
		Txt(Btn<LORVOVIOCharacterBuyConfirmYesBtn>(buy, "Yes Btn").transform, "Price");

		Transform unlock = Panel<LORVOVIOCharacterUnlockSharePanel>(c, "Character Unlock Share Panel", true);
		CharacterContent(unlock).AddComponent<LORVOVIOCharacterUnlockShareContentContainer>();
		Go(Btn<LORVOVIOCharacterUnlockShareFBBtn>(unlock, "FB Btn").transform, "Fg");
		Go(Btn<LORVOVIOCharacterUnlockShareTWBtn>(unlock, "TW Btn").transform, "Fg");
		Btn<LORVOVIOCharacterUnlockShareSheetBtn>(unlock, "Share Sheet Btn");
	}

	static GameObject CharacterContent(Transform panel)
	{
		GameObject container = Go(panel, "Content Container");
		Transform content = Go(container.transform, "Content").transform;
		Img(content, "Character Icon");
		Focus(content, "Character Focus Effect Bg");
		return container;
	}

	static void BuildDaily(Transform c)
	{
		Transform reward = Panel<LORVOVIODailyRewardPanel>(c, "Daily Reward Panel", true);
		Transform items = Go(reward, "Content Container").transform;
		// Exactly three reward items are built, named "Reward Content Item 0" to "Reward Content
		// Item 2".
		for (int i = 0; i < 3; i++)
		{
			Transform item = Go(items, "Reward Content Item " + i).transform;
			Focus(item, "Coin Focus Effect Bg");
			Txt(item, "Reward Text");
			Img(item, "Time Icon");
			Txt(item, "Time Text");
			Transform btn = Btn<LORVOVIODailyRewardContentBtn>(item, "Content Btn").transform;
			Img(btn, "Icon AD");
			Img(btn, "Icon Coin");
			Txt(btn, "Text");
			Go(btn, "Fg");
			Transform noti = Btn<LORVOVIODailyRewardContentItemNotiBtn>(item, "Noti Btn").transform;
			Go(noti, "Turn On");
			Go(noti, "Turn Off");
			item.gameObject.AddComponent<LORVOVIODailyRewardContentItem>();
		}
		items.gameObject.AddComponent<LORVOVIODailyRewardContentContainer>();
		Btn<LORVOVIODailyRewardNotiYesBtn>(Go(reward, "Noti Permission Container").transform, "Yes Btn");

		Transform challenge = Panel<LORVOVIODailyChallengePanel>(c, "Daily Challenge Panel", true);
		Transform list = Go(challenge, "Content Container").transform;
		// The number of challenge items follows DMDailyChallengeManager.TodayChallengeCount; when
		// that is zero, the list has no items.
		for (int i = 0; i < DMDailyChallengeManager.TodayChallengeCount; i++)
		{
			Transform item = Go(list, "Challenge Item " + i).transform;
			Txt(item, "Desc");
			Transform btn = Btn<LORVOVIODailyChallengeItemRewardBtn>(item, "Reward Btn").transform;
			Txt(btn, "Amount");
			Go(btn, "Fg");
			Transform progress = Go(item, "Progress").transform;
			Img(progress, "Bar");
			Txt(progress, "Ongoing Value");
			Txt(progress, "Target Value");
			progress.gameObject.AddComponent<LORVOVIODailyChallengeContentItemProgress>();
			item.gameObject.AddComponent<LORVOVIODailyChallengeContentItem>();
		}
		list.gameObject.AddComponent<LORVOVIODailyChallengeContentContainer>();
		Transform next = Go(challenge, "Next Challenge").transform;
		Focus(next, "Coin Focus Effect Bg");
		Txt(next, "Time Text");
		next.gameObject.AddComponent<LORVOVIODailyChallengeNextContainer>();
	}

	// ---- helpers ----

	static GameObject Root(string name, bool ui)
	{
		GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		// The root starts inactive, so nothing under it wakes until Build activates it.
		go.SetActive(false);
		return go;
	}

	static GameObject Go(Transform parent, string name, bool ui = true)
	{
		GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		// With worldPositionStays false, the child keeps its local position, rotation and scale
		// and sits at its parent's origin.
		go.transform.SetParent(parent, false);
		return go;
	}

	static Image Img(Transform parent, string name)
	{
		return Go(parent, name).AddComponent<Image>();
	}

	/// <summary>
	/// A Text with no given string starts empty, so Game.Show prints "path: " for it until a script
	/// fills it.
	/// </summary>
	static Text Txt(Transform parent, string name, string text = "")
	{
		Text t = Go(parent, name).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static LORVOVIOText LText(Transform parent, string name)
	{
		// The LORVOVIOText sits on the same object as the Text, and this returns it rather than
		// the Text.
		return Txt(parent, name).gameObject.AddComponent<LORVOVIOText>();
	}

	// A scene panel: a CanvasGroup, the script, and the "Bg" image that most panels colour.
	static Transform Panel<T>(Transform parent, string name, bool bg) where T : LORVOVIOScenePanel
	{
		GameObject go = Go(parent, name);
		go.AddComponent<CanvasGroup>();
		if (bg)
		{
			// The Bg image is made before the panel script is added, so it is the first child of
			// the panel.
			Img(go.transform, "Bg");
		}
		go.AddComponent<T>();
		return go.transform;
	}

	// A button whose script has the OnClick the scene's Button calls.
	static T Btn<T>(Transform parent, string name) where T : MonoBehaviour
	{
		GameObject go = Go(parent, name);
		go.AddComponent<Image>();
		// The method returns the script, so callers can add children through its transform or set
		// its fields.
		T script = go.AddComponent<T>();
		Wire(go, script, "OnClick");
		return script;
	}

	static void Wire(GameObject go, MonoBehaviour target, string method)
	{
		// An existing Button is reused, so wiring one object twice adds a second listener to the
		// same Button.
		Button button = go.GetComponent<Button>() ?? go.AddComponent<Button>();
		// The method is bound by name during Build. A name that does not match a parameterless
		// void method on the target makes CreateDelegate throw here rather than at the click.
		button.onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method));
	}

	// A bottom menu button: its badge and the focus effect behind it.
	static void MenuBtn<T>(Transform parent, string name) where T : MonoBehaviour
	{
		GameObject go = Go(parent, name);
		((RectTransform)go.transform).sizeDelta = new Vector2(200f, 200f);
		go.AddComponent<Image>();
		Img(go.transform, "Noti Icon");
		Focus(go.transform, "Noti Focus Effect Bg");
		Wire(go, go.AddComponent<T>(), "OnClick");
	}

	static void Focus(Transform parent, string name)
	{
		GameObject go = Go(parent, name);
		Img(go.transform, "Rotate");
		Go(go.transform, "Scale");
		// The focus effect script is added after its Rotate image and Scale child exist.
		go.AddComponent<LORVOVIOFocusEffectBg>();
	}
}
