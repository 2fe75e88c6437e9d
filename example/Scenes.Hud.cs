// HUD part of the scenes: the start menu, the loading screen, the HUD canvas of every location (bars,
// counters, character window with stats and settings, pop-ups, location list), the travel gates, the
// tutorial, and the world and screen behaviours of the desert.
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Velnotia;

static partial class Scenes
{
	static partial void StartScene()
	{
		// The start menu is one canvas object carrying all its controllers; each button calls a
		// method of one of them.
		var menu = Host.Make("menu");
		menu.AddComponent<Canvas>();
		menu.AddComponent<StartAdsController>();
		var start = menu.AddComponent<StartSceneController>();
		var exit = menu.AddComponent<ExitButton>();
		var rate = menu.AddComponent<RateController>();
		var m = menu.transform;
		Host.Label("title", m, "Animal Sim");
		Hud.Btn("play", m, "Play", start.PlayBtnAction);
		Hud.Btn("facebook", m, "Facebook", start.OpenFb);
		Hud.Btn("twitter", m, "Twitter", start.OpenTw);
		Hud.Btn("vk", m, "VK", start.OpenVk);
		Hud.Btn("exit", m, "Exit", exit.ExitTheGame);
		// The rate window starts inactive and is the only element the rate controller shows.
		var w = Host.Make("rateWindow", m, false).transform;
		rate.windowElements = new[] { w.gameObject };
		Host.Label("rateText", w, "Do you like the game? Rate it!");
		// Rate and No, thanks run their action and then hide the window; Later only hides it.
		Hud.Btn("rate", w, "Rate", () => { rate.OpenPlayMarketLink(); rate.HideRateWindow(); });
		Hud.Btn("noThanks", w, "No, thanks", () => { rate.RejectToRate(); rate.HideRateWindow(); });
		Hud.Btn("later", w, "Later", rate.HideRateWindow);
	}

	static partial void Loading()
	{
		var go = Host.Make("loading");
		go.AddComponent<LoadingSceneController>();
		var tips = go.AddComponent<TipsController>();
		Host.Label("loadingLabel", go.transform, "Loading...");
		// The tip text is a Localize on a label, so tips change by term key.
		tips.TipText = Hud.Term("tipText", go.transform);
		var keys = new[] { "TipHuntKey", "TipWaterKey", "TipFamilyKey" };
		tips.Tips = new TipsController.Tip[keys.Length];
		// Each key gets an inactive object "tip0" to "tip2".
		for (int i = 0; i < keys.Length; i++)
			tips.Tips[i] = new TipsController.Tip { TipTextKey = keys[i], TipObject = Host.Make("tip" + i, go.transform, false) };
	}

	/// <summary>Loaded additively by Home: the player's name tag and the quality settings.</summary>
	static partial void PlayerSettings()
	{
		var go = Host.Make("playerSettings");
		go.AddComponent<QualityController>();
		go.AddComponent<NameUIController>().nameView = Host.Label("nameView", go.transform);
	}

	static partial void DesertHud()
	{
		// Gate slot 0 teleports home and slot 1 leads to winter; the world behaviours are added
		// afterwards with the canvas as their UI parent.
		var c = Hud.Canvas();
		Hud.Zone("gate", 0).AddComponent<HomeTeleport>();
		Hud.Zone("winterGate", 1).AddComponent<TakeToWinterTrigger>();
		Hud.World(c);
	}

	static partial void HomeHud()
	{
		// Home's canvas also gets HomeLocationController; its crossroads zone leads to the desert.
		Hud.Canvas().gameObject.AddComponent<HomeLocationController>();
		Hud.Zone("gate", 0).AddComponent<HomeTeleport>();
		Hud.Zone("crossroads", 1).AddComponent<TakeToDesertTrigger>();
	}

	static partial void SnowHud()
	{
		Hud.Canvas();
		Host.Add<WinterfellAdsController>("ads");
		Hud.Zone("gate", 0).AddComponent<HomeTeleport>();
	}

	static partial void TutorialHud()
	{
		// Canvas must be built first: it sets Hud.Link, which the next line reads.
		var c = Hud.Canvas();
		var l = Hud.Link;
		var tut = Host.Add<TutorialController>("tutorial");
		// The tutorial root starts inactive; the overlay and both hints live inside it.
		l.TutorialRoot = Host.Make("tutorialRoot", c, false);
		l.TutorialOverlay = Host.Add<Image>("tutorialOverlay", l.TutorialRoot.transform);
		tut.TopHint = Hud.Term("topHint", l.TutorialRoot.transform);
		tut.BottomHint = Hud.Term("bottomHint", l.TutorialRoot.transform);
		var panel = Host.Make("namePanel", c, false);
		var names = tut.gameObject.AddComponent<NameTutorialController>();
		names.Root = panel;
		names.name = Host.Label("nameInput", panel.transform);
		names.notificator = Host.Label("nameNotice", panel.transform, "Please enter a name").gameObject;
		// The name notice is hidden until shown.
		names.notificator.SetActive(false);
		Hud.Btn("ok", panel.transform, "OK", names.OnOkBtnAction);
		var zone = Hud.Zone("attackZone", 2);
		zone.AddComponent<AttackTriggerController>();
		// Steps run in array order, name then attack, each after a 0.5 delay; only the name hint
		// is at the top.
		tut.Elements = new[]
		{
			new TutorialElement { name = "Name", Element = panel, HintDescKey = "TutorialNameKey", IsTopPossition = true, delay = 0.5f },
			new TutorialElement { name = "Attack", Element = zone, HintDescKey = "TutorialAttackKey", delay = 0.5f },
		};
	}
}

/// <summary>Builders of the HUD's scene objects.</summary>
static class Hud
{
	/// <summary>
	/// The saver of the last canvas built by Canvas(); null until then.
	/// </summary>
	public static UILinkSaver Link;

	/// <summary>A button whose caption is its own text, so `show` prints it.</summary>
	public static Button Btn(string name, Transform parent, string caption, UnityAction act = null, bool active = true)
	{
		// A null caption adds no Text; an empty one adds an empty Text, which the location rows'
		// Localize fills.
		var b = Host.Btn(name, parent, act, active);
		if (caption != null) b.gameObject.AddComponent<Text>().text = caption;
		return b;
	}

	/// <summary>A text whose Localize writes its term into it.</summary>
	public static Localize Term(string name, Transform parent)
	{
		return Host.Label(name, parent).gameObject.AddComponent<Localize>();
	}

	static Slider Slider(string name, Transform parent, UnityAction<float> act)
	{
		var s = Host.Add<Slider>(name, parent);
		// The listener gets each new slider value.
		s.onValueChanged.AddListener(act);
		return s;
	}

	/// <summary>A 4 m trigger zone in the row of gates, well away from the creatures.</summary>
	public static GameObject Zone(string name, int slot)
	{
		// Slot s sits at (300, 0, 40s): slot 0 at z 0, slot 4 at z 160. The 4 by 2 by 4 box
		// centred 1.5 up spans heights 0.5 to 2.5.
		var go = Host.Make(name);
		go.transform.position = new Vector3(300, 0, 40 * slot);
		var box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.center = new Vector3(0, 1.5f, 0);
		box.size = new Vector3(4, 2, 4);
		return go;
	}

	/// <summary>
	/// Read when a + button is clicked, so the player controller only has to exist by then.
	/// </summary>
	static RpgSystem Sys { get { return RpgPlayerController.Instance.RPGSYS; } }

	/// <summary>The HUD root "Canvas" with its UILinkSaver; CanvasController picks the variant by scene.</summary>
	public static Transform Canvas()
	{
		var go = Host.Make("Canvas");
		go.AddComponent<Canvas>();
		// Published as Hud.Link before anything else uses it.
		var l = Link = go.AddComponent<UILinkSaver>();
		var cc = go.AddComponent<CanvasController>();
		var actions = go.AddComponent<GeneralActions>();
		go.AddComponent<QualityController>();
		var c = go.transform;

		// Health, mana and experience bars with their labels, grouped under one player bar.
		var bar = (l.PlayerBarRootObject = Host.Make("playerBar", c)).transform;
		l.playerHpBar = Host.Add<ProgressBar>("playerHpBar", bar);
		l.playerHpLabel = Host.Label("playerHpLabel", bar);
		l.playerManaBar = Host.Add<ProgressBar>("playerManaBar", bar);
		l.playerManaLabel = Host.Label("playerManaLabel", bar);
		l.playerXpBar = Host.Add<ProgressBar>("playerXpBar", bar);
		l.playerPerCentXp = Host.Label("playerPerCentXp", bar);
		l.playerLevelLabel = Host.Label("playerLevelLabel", bar);
		l.bloodHud = Host.Add<SpriteFader>("bloodHud", c, false);
		l.enemyBarObj = Host.Make("enemyBarObj", c, false);
		l.enemyHpBar = Host.Add<ProgressBar>("enemyHpBar", l.enemyBarObj.transform);
		l.enemyBarIcon = Host.Add<Image>("enemyBarIcon", l.enemyBarObj.transform);
		// The hint is the Text of a localized label, hidden until needed.
		l.actionButtonActionHint = Term("actionButtonActionHint", c).GetComponent<Text>();
		l.actionButtonActionHint.gameObject.SetActive(false);

		// Pop-ups, opened from the counters: meat -> out of food, coins -> out of money.
		var pop = Host.Make("popups", c);
		var food = pop.AddComponent<OutOfFoodUIController>();
		var money = pop.AddComponent<OutOfMoneyUIController>();
		// Both pop-up roots start inactive; their buttons call the food and money controllers.
		var f = (food.Root = Host.Make("outOfFood", pop.transform, false)).transform;
		Host.Label("foodText", f, "Out of meat! Watch a video for free food?");
		Btn("freeFood", f, "Watch video", food.OnGetFreeFoodBtnAction);
		Btn("closeFood", f, "Close", food.Close);
		var mo = (money.Root = Host.Make("outOfMoney", pop.transform, false)).transform;
		Host.Label("moneyText", mo, "Not enough coins! Get more in the shop?");
		Btn("toShop", mo, "Shop", money.OnShopOpenBtnAction);
		Btn("closeMoney", mo, "Close", money.Close);

		var coins = (l.CoinsBgRootObject = Host.Make("coinsBar", c)).transform;
		l.coinsLabel = Host.Label("coinsLabel", coins, "0");
		// The "+" on the coins opens the out-of-money pop-up and the meat icon opens the
		// out-of-food one; both icon animators start disabled.
		l.CoinsIconAnimator = Btn("coinsIcon", coins, "+", money.Open).gameObject.AddComponent<Animator>();
		l.meatCountLabel = Host.Label("meatCountLabel", coins);
		l.MeatsIconAnimator = Btn("meatIcon", coins, null, food.Open).gameObject.AddComponent<Animator>();
		l.CoinsIconAnimator.enabled = l.MeatsIconAnimator.enabled = false;
		// The "x2" badge starts hidden.
		l.x2Text = Host.Add<Image>("x2Text", coins, false);
		Host.Label("x2", l.x2Text.transform, "x2");

		// Parts that only one kind of location shows (ResourceController, the canvas variants).
		l.mapRootObject = Host.Make("map", c, false);
		l.littleQuestWindowRootObject = Host.Make("quests", c, false);
		l.HomeActionsRoot = Host.Make("homeActions", c, false);
		// The map and quests are listed as in-game parts, the home actions as the home part.
		var res = go.AddComponent<ResourceController>();
		res.inGame = new[] { l.mapRootObject, l.littleQuestWindowRootObject };
		res.inHome = new[] { l.HomeActionsRoot };
		l.TakeToDesertUIToDisable = new[] { l.HomeActionsRoot };

		// Travel: the gate shows one of the two buttons; the location list opens at the crossroads.
		l.takeToHomeBtn = Btn("takeToHomeBtn", c, "Go home", actions.TakeToHome, false).gameObject;
		l.takeToDesertBtn = Btn("takeToDesertBtn", c, "To the desert", actions.TakeToDesert, false).gameObject;
		l.levelRequired = Host.Label("levelRequired", c, "Level " + GameConfig.MinDlcLevel + " required").gameObject;
		l.levelRequired.SetActive(false);
		var list = go.AddComponent<BundleListViewController>();
		var lr = (list.Root = Host.Make("locations", c, false)).transform;
		// Bundle 0 is "desert_scene" and bundle 1 "snowscene"; row i loads location i.
		list.Bundles = new AssetBundleList();
		list.Bundles.bundles.Add(new BundleItem("desert_scene", "Desert", 0));
		list.Bundles.bundles.Add(new BundleItem("snowscene", "Winter", 0));
		list.RowNames = new[]
		{
			Btn("desertRow", lr, "", () => list.LoadLocation(0)).gameObject.AddComponent<Localize>(),
			Btn("winterRow", lr, "", () => list.LoadLocation(1)).gameObject.AddComponent<Localize>(),
		};
		Btn("closeLocations", lr, "Close", list.HideSceneList);

		// The player part's buttons (it runs first).
		l.layDown = Host.Named("layDown");
		l.drinkWater = Host.Named("drinkWater");
		l.eatEnemy = Host.Named("eatEnemy");
		l.GrabButton = Host.Named("GrabButton");
		l.joystick = Host.Make("joystick", c);
		l.GameButtonsRootObject = Host.Named("GameButtonsRootObject");
		l.PauseButtonRootObject = Host.Named("PauseButtonRootObject");
		// The true argument includes inactive rules.
		l.ActionButtonRules = Object.FindObjectsOfType<ActionButtonRule>(true);

		// Character window: stats tab with the + buttons, settings tab. While it is open, creatures and pets stand still.
		var win = Host.Make("characterWindow", c, false).transform;
		// Opening shows the window, turns off the level-up highlight and flags the character
		// screen as open; the close button clears the flag.
		var open = Btn("characterBtn", c, "Character", () => { win.gameObject.SetActive(true); cc.TurnLevelUpHighlight(false); GameController.Instance.IsOpenedCharacterScreen = true; });
		l.highlighted = Host.Label("highlighted", open.transform, "New points!").gameObject;
		l.highBackground = Host.Make("highBackground", c);
		l.highlighted.SetActive(false);
		l.highBackground.SetActive(false);
		// Stats starts shown and settings hidden; the two tab buttons swap which one is active.
		var st = (l.statsTab = Host.Make("statsTab", win)).transform;
		var se = (l.settingsTab = Host.Make("settingsTab", win, false)).transform;
		l.statsBtn = Btn("statsBtn", win, "Stats", () => { st.gameObject.SetActive(true); se.gameObject.SetActive(false); });
		l.settingsBtn = Btn("settingsBtn", win, "Settings", () => { st.gameObject.SetActive(false); se.gameObject.SetActive(true); });
		Btn("closeWindow", win, "Close", () => { win.gameObject.SetActive(false); GameController.Instance.IsOpenedCharacterScreen = false; });
		l.statsLeveLLabel = Host.Label("statsLeveLLabel", st);
		l.totalExperience = Host.Label("totalExperience", st);
		l.freePtsText = Host.Label("freePtsText", st);
		l.vitalityPtsText = Host.Label("vitalityPtsText", st);
		l.inteligencePtsText = Host.Label("inteligencePtsText", st);
		l.strengthPtsText = Host.Label("strengthPtsText", st);
		l.healthStats = Host.Label("healthStats", st);
		l.manaStats = Host.Label("manaStats", st);
		l.attackStats = Host.Label("attackStats", st);
		// Each "+" spends a point through the player's RpgSystem.
		l.vitalityBtn = Btn("vitalityBtn", st, "+", () => Sys.IncHealthPts());
		l.manaBtn = Btn("manaBtn", st, "+", () => Sys.IncManaPts());
		l.strenghtBtn = Btn("strenghtBtn", st, "+", () => Sys.IncAttackPts());

		var sw = se.gameObject.AddComponent<SettingsWindowTabController>();
		var tabs = se.gameObject.AddComponent<BottomButtonGroupController>();
		// Each slider writes its value to the settings controller on every change.
		sw.musicSlider = Slider("musicSlider", se, v => sw.SetMusic = v);
		sw.soundSlider = Slider("soundSlider", se, v => sw.SetSound = v);
		sw.sensitivitySlider = Slider("sensitivitySlider", se, v => sw.SetSensitivity = v);
		// All three quality tabs share the same normal and pressed sprites.
		Sprite normal = new Sprite { name = "normal" }, pressed = new Sprite { name = "pressed" };
		var q = new[] { "low", "mid", "high" };
		tabs.buttons = new Button[q.Length];
		for (int i = 0; i < q.Length; i++)
		{
			int level = i;
			// Button i sets quality level i (low 0, mid 1, high 2) and presses tab i.
			var b = tabs.buttons[i] = Host.Btn(q[i], se, () => { sw.SetQualityLevel(level); tabs.SetPressed(level); });
			b.gameObject.AddComponent<Image>();
			var tab = b.gameObject.AddComponent<BottomButtonTab>();
			tab.Active = normal;
			tab.Pressed = pressed;
		}
		// The restart window starts inactive and works with the settings controller.
		var rw = (sw.restartWindow = Host.Make("restartWindow", se, false)).transform;
		var restart = rw.gameObject.AddComponent<RestartToApplyGraphics>();
		restart.settingsWindowTabController = sw;
		Host.Label("restartText", rw, "Restart to apply the new quality?");
		Btn("restartNow", rw, "Restart", restart.OnRestartBtnAction);
		Btn("cancelRestart", rw, "Cancel", restart.OnCancelBtnAction);
		Btn("mainMenu", se, "Main menu", () => RpgPlayerController.Instance.LoadMenu());
		Btn("restart", se, "Restart location", () => RpgPlayerController.Instance.RestartGame());
		// A "meadow" object at (250, 0, 250).
		Host.Make("meadow").transform.position = new Vector3(250, 0, 250);
		return c;
	}

	/// <summary>C6: a door, a held-button preview, a dragged camera, decorations and a trigger zone with its action button.</summary>
	public static void World(Transform c)
	{
		// Zone slot 3 holds a door whose two leaves each turn 90 degrees.
		var door = Zone("door", 3).transform;
		var d = door.gameObject.AddComponent<DoorOpener>();
		d.leftDoor = Host.Make("doorLeft", door);
		d.rightDoor = Host.Make("doorRight", door);
		d.leftAngle = 90;
		d.rightAngle = 90;

		var preview = Host.Add<SimpleRotator>("preview");
		// Holding "Turn" rotates the preview by 90 on the y axis.
		var turn = Host.Add<ObjectButtonedRotator>("turnBtn", c);
		turn.gameObject.AddComponent<Text>().text = "Turn";
		turn.target = preview;
		turn.rotation = new Vector3(0, 90, 0);

		Host.Add<TriCamController>("dragCam");
		// The windmill turns 45 on y, the cloud moves 1 along x, and the leaf fades.
		Host.Add<SimpleRotator>("windmill").rotation = new Vector3(0, 45, 0);
		Host.Add<SimpleMover>("cloud").speed = new Vector3(1, 0, 0);
		Host.Add<SpriteRenderer>("leaf").gameObject.AddComponent<FadeOut>();

		// Entering zone slot 4 shows the inactive action button and leaving hides it; the button
		// teleports the user.
		var zone = Zone("zone", 4);
		var ev = zone.AddComponent<ColliderEvents>();
		var acts = zone.AddComponent<TriggerActionsList>();
		acts.actionButton = Btn("actionBtn", c, "Act", acts.TeleportUser, false);
		ev.onTriggerEnter.AddListener(acts.ShowActionButton);
		ev.onTriggerExit.AddListener(acts.HideActionButton);
	}
}
