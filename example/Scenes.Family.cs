// Family part of the scenes. Home: the family list and its item prefab, the cub stats window and the
// preview (feed / play / heal) with its cameras and timers, breeding, the mate at home and the home cut
// scenes. desert_scene: the NPC quest line with its dialog canvas, a scripted dialog trigger, the kill
// quests, the mate's spot and the family spawner, location cut scenes, the photo booth, the chat, the
// reminder notification and the prefs dump (on the platform that GAME_PLATFORM names).
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Velnotia;

static partial class Scenes
{
	static partial void HomeFamily()
	{
		var ui = Fam.Ui();
		var ls = Fam.Links();

		var list = Fam.List(ui, ls);
		var familyBtn = ls != null ? ls.familyTabRootObject : null;

		// The chosen cub's stats window with its actions (its view sits after its bars, so they wake before the
		// view first draws them), and the preview view with the timers.
		var stats = Host.Make("cubStatsWindow", ui, false);
		var statsBars = Host.Make("statsBars", stats.transform).transform;
		var statsView = Host.Add<CurrentCubView>("statsView", stats.transform);
		Fam.Bars(statsView, statsBars, "stats");
		var info = ls != null && ls.InfoBtnParent != null ? ls.InfoBtnParent : Host.Make("infoBtnParent", ui);
		var preview = Host.Make("cubPreview", ui, false);
		var timers = preview.AddComponent<CurrentCubViewTimers>();
		timers.memberName = Host.Label("previewCubName", preview.transform);
		timers.hungerTimer = Host.Add<UITimer>("hungerTimer", preview.transform);
		timers.joyTimer = Host.Add<UITimer>("joyTimer", preview.transform);
		timers.healthTimer = Host.Add<UITimer>("healthTimer", preview.transform);
		var rootBar = Host.Make("rootProgressBar", ui, false);
		var bar = Host.Add<ProgressBar>("progressBar", rootBar.transform);
		var ham = Host.Add<Image>("ham", ui, false);
		var feeder = ham.gameObject.AddComponent<FeedController>();
		feeder.meatImage = ham;
		var feedCam = Host.Add<Camera>("feedCam", null, false);
		feedCam.gameObject.AddComponent<FeedCameraController>();
		var playCam = Host.Add<Camera>("playCam", null, false);
		playCam.gameObject.AddComponent<HappinessInteractionCameraController>().particles = Host.Make("playParticles", playCam.transform, false);
		Host.Make("joyController").AddComponent<JoyController>();
		var closeBtn = Host.Btn("closePreviewBtn", ui, () =>
		{
			feedCam.gameObject.SetActive(false);
			playCam.gameObject.SetActive(false);
			CanvasController.Instance.SetPreviewFeedMode(false);
			CanvasController.Instance.SetPreviewInteractionMode(false);
		}, false);
		var s = stats.transform;
		Host.Btn("feedBtn", s, () => { CanvasController.Instance.SetPreviewFeedMode(true); feedCam.gameObject.SetActive(true); });
		Host.Btn("playBtn", s, () => { CanvasController.Instance.SetPreviewInteractionMode(true); playCam.gameObject.SetActive(true); });
		Host.Btn("healBtn", s, () => { statsView.Heal(); CanvasController.Instance.SetPreviewTreatmentMode(true); });
		var release = Host.Btn("releaseBtn", s, () => { statsView.Release(); stats.SetActive(false); info.SetActive(true); });
		Host.Btn("closeStatsBtn", s, () => { stats.SetActive(false); info.SetActive(true); });

		// Breeding: a name, the button, the love effect.
		var cubs = Host.Add<CubesManager>("cubesManager");
		cubs.familyList = list;
		cubs.newCubName = Host.Label("newCubName", ui);
		var model = Host.Add<HomeCub>("cubModel");
		model.animator = model.gameObject.AddComponent<Animator>();
		cubs.CurrentCub = model;
		var breed = Host.Btn("breedNewCubBtn", ui, cubs.Breed, false);
		var love = Host.Add<MakeLoveController>("makeLove");
		love.PreviewCamera = Host.Add<Camera>("loveCam", null, false).gameObject;
		love.LoveParticleSystem = Host.Add<ParticleSystem>("loveParticles", null, false);
		var loveUi = Host.Add<MakeLoveUIController>("loveUI");
		loveUi.Root = Host.Make("loveWindow", ui, false);
		Host.Label("loveText", loveUi.Root.transform, "<3");
		Host.Add<MasterDataController>("masterData");

		if (ls != null)
		{
			ls.breedNewCubBtn = breed;
			ls.cubStatsWindow = stats;
			ls.singleCubView = timers;
			ls.InfoBtnParent = info;
			ls.ham = ham.gameObject;
			ls.rootProgressBar = rootBar;
			ls.progressBar = bar.gameObject;
			ls.closeBtn = closeBtn.gameObject;
			ls.releaseBtnInStatsWindow = release;
			var hide = ls.notInPreview ?? new GameObject[0];
			Array.Resize(ref hide, hide.Length + 1);
			hide[hide.Length - 1] = familyBtn;
			ls.notInPreview = hide;
		}

		// The mate at home, and the home cut scenes.
		var mates = Host.Add<HomeMateSpawner>("homeMateSpawner");
		mates.SpawnMateFoundPoint = Host.Make("homeMateSpot").transform;
		mates.SpawnMateFoundPoint.position = new Vector3(3, 0, 3);
		mates.MatePrefab = Scenes.Pet("Mate", 6);
		var home = Fam.CutScenes(ui).gameObject.AddComponent<HomeCutSceneController>();
		home.dialogs = new[]
		{
			Fam.Cut("HomeIntro", "HomeIntroKey1"), Fam.Cut("BreedIntro", "BreedIntroKey1"),
			Fam.Cut("LocationInfo", "LocationInfoKey1", "LocationInfoKey2"), Fam.Cut("StatueInfo", "StatueInfoKey1"),
			Fam.Cut("TrailerInfo", "TrailerInfoKey1"), Fam.Cut("ChickensInfo", "ChickensInfoKey1"),
		};
	}

	static partial void DesertFamily()
	{
		var ui = Fam.Ui();
		var ls = Fam.Links();
		Host.Add<PlayerPrefsMigration>("prefsMigration");
		Host.Add<LocalNotificationController>("notifications");

		// NPC quest line (QuestData) and its dialogs (DialogData).
		Host.Add<QuestController>("questController");
		var dialog = Host.Add<Canvas>("dialogCanvas").gameObject;
		var dc = dialog.AddComponent<DialogController>();
		var dv = dialog.AddComponent<BasicDialogView>();
		dv.img = Host.Add<Image>("dialogIcon", dialog.transform);
		dv.text = Host.Label("dialogText", dialog.transform);
		Host.Btn("nextPhraseBtn", dialog.transform, dc.NextPhrase);
		Fam.Npc("Elder", new Vector3(-30, 0, 30), "elder_idle_1");
		Fam.Npc("Hermit", new Vector3(-45, 0, 45), "hermit_idle_1");

		// Scripted dialog at the oasis: the well it sends you to completes it.
		var oasis = Fam.Spot("oasis", new Vector3(-30, 0, -30), 3);
		var act = oasis.AddComponent<DialogAction>();
		act.startDialog = new DialogName { name = "oasis_start" };
		act.endDialog = new DialogName { name = "oasis_end" };
		act.sign = Fam.Sign("oasisSign", oasis.transform, "!");
		var well = Fam.Spot("oasisWell", new Vector3(-40, 0, -40), 3);
		Fam.Sign("wellLabel", well.transform, "well");
		well.SetActive(false);
		well.AddComponent<ColliderEvents>().onTriggerEnter.AddPersistentListener(act, "CompleteAction");
		act.onActionStarted.AddPersistentListener(well, "SetActive", true);
		act.onActionOver.AddPersistentListener(well, "SetActive", false);

		// Kill quests: the system, the window with its view prefab and lock screen, the notifier.
		var sqs = Host.Add<SimpleQuestSystem>("questSystem");
		sqs.location = "desert";
		sqs.questDb = new[]
		{
			Fam.Kill("Zebras", "ZEBRA", 3, 50, 20), Fam.Kill("Rabbits", "RABBIT", 5, 30, 10), Fam.Kill("Sheep", "SHEEP", 2, 40, 15),
			Fam.Kill("Lion", "LION", 1, 100, 50), Fam.Kill("Tiger", "TIGER", 1, 100, 50),
		};
		var qw = Host.Make("questWindow", ui, false);
		var ql = qw.AddComponent<QuestListController>();
		ql.scrollView = Host.Make("questScroll", qw.transform);
		ql.list = Host.Add<ContentSizeFitter>("questList", ql.scrollView.transform);
		ql.lockScreen = Host.Make("questLock", qw.transform, false);
		ql.lockTimer = Host.Label("questLockTimer", ql.lockScreen.transform);
		Host.Btn("closeQuestsBtn", qw.transform, () => qw.SetActive(false));
		var qv = Host.Add<Image>("questItem").gameObject.AddComponent<SimleQuestView>();
		qv.icon = Host.Add<Image>("questIcon", qv.transform);
		qv.itemCounter = Host.Label("questCount", qv.transform);
		qv.xpLabel = Host.Label("questXp", qv.transform);
		qv.coinsLabel = Host.Label("questCoins", qv.transform);
		var claim = Host.Add<Button>("claimBtn", qv.transform);
		claim.onClick.AddPersistentListener(qv, "Claim");
		qv.claimBtn = claim.gameObject;
		ql.questViewPrefab = EngineHost.MakePrefab(qv.gameObject);
		var questBtn = Host.Add<Image>("questBtn", ui);
		var qn = Host.Add<QuestNotificatorUIController>("questNotifier", questBtn.transform);
		qn.OpenBtnImage = questBtn;
		qn.animator = Host.Add<Animator>("questBtnNotify", questBtn.transform);
		qn.animator.enabled = false;
		var qb = questBtn.gameObject.AddComponent<Button>();
		qb.onClick.AddListener(() => qw.SetActive(true));
		qb.onClick.AddListener(qn.OnShowBtnAction);
		if (ls != null) ls.questBtnNotify = qn.animator.gameObject;

		// The mate waits at its spot until found; the family spawner places mate and cubs.
		var spawner = Host.Add<GameFamilySpawner>("familySpawner");
		var mateSpot = Fam.Spot("mateSpot", new Vector3(30, 0, -30), 2);
		mateSpot.AddComponent<FindMateController>();
		spawner.SpawnMateNotFoundPoint = mateSpot.transform;
		spawner.SpawnMateFoundPoint = Fam.Point("mateFoundSpot", new Vector3(2, 0, -3));
		spawner.SpawnCubsPoint = Fam.Point("cubsSpot", new Vector3(-3, 0, -3));
		spawner.MatePrefab = Scenes.Pet("Mate", 6);
		spawner.CubPrefab = Scenes.Pet("Cub", 4);
		spawner.CubPrefab.AddComponent<CubSkinChanger>().renderers = new Renderer[] { spawner.CubPrefab.GetComponent<PetAi>().mobBodyRenderer };
		// The family window's "hunt with family" toggle; choosing a cub also marks its saved skin in the cub skin window.
		var family = Fam.List(ui, ls);
		var hunt = Host.Add<Toggle>("huntToggle", family.transform).gameObject.AddComponent<HuntWithFamilyToggle>();
		hunt.GetComponent<Toggle>().onValueChanged.AddPersistentListener(hunt, "SetHuntingWithFamily");
		var cubRow = family.viewPrefab.GetComponent<Button>();
		if (ls != null && ls.CubSkinChangerView != null) cubRow.onClick.AddPersistentListener(ls.CubSkinChangerView.GetComponent<SkinChangerButtonViewController>(), "SetCurrentSelectedSkin");

		Fam.CutScenes(ui).gameObject.AddComponent<NotHomeCutSceneController>();
		Fam.Booth(ui);

		// Chat window.
		Host.Add<appwarp>("appwarp");
		var chat = Host.Add<ChatController>("chat");
		chat.chatWindow = Host.Make("chatWindow", ui, false);
		Host.Label("chatTitle", chat.chatWindow.transform, "Chat");
		Host.Btn("closeChatBtn", chat.chatWindow.transform, chat.CloseChat);
		Host.Btn("chatBtn", ui, chat.OpenChat);
	}
}

/// <summary>Small builders the family scene parts share.</summary>
static class Fam
{
	public static Transform Ui()
	{
		var c = Host.Named("Canvas");
		return c != null ? c.transform : Host.Make("FamilyUI").transform;
	}

	public static UILinkSaver Links()
	{
		var c = Host.Named("Canvas");
		return c != null ? c.GetComponent<UILinkSaver>() : null;
	}

	/// <summary>A name text and the four bars of a cub view, named prefix + Name/Growth/Hunger/Joy/Health.</summary>
	public static void Bars(FamilyItemView v, Transform p, string prefix)
	{
		v.memberName = Host.Label(prefix + "Name", p);
		v.generalProgressBar = Host.Add<ProgressBar>(prefix + "Growth", p);
		v.hungerBar = Host.Add<ProgressBar>(prefix + "Hunger", p);
		v.happinessBar = Host.Add<ProgressBar>(prefix + "Joy", p);
		v.healthBar = Host.Add<ProgressBar>(prefix + "Health", p);
	}

	public static Transform Point(string name, Vector3 pos)
	{
		var t = Host.Make(name).transform;
		t.position = pos;
		return t;
	}

	/// <summary>A trigger zone of the given size at pos.</summary>
	public static GameObject Spot(string name, Vector3 pos, float size)
	{
		var box = Point(name, pos).gameObject.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(size, 2, size);
		box.center = new Vector3(0, 1, 0);
		return box.gameObject;
	}

	/// <summary>A world sign above its owner (shown while active).</summary>
	public static GameObject Sign(string name, Transform parent, string text)
	{
		var t = Host.Add<TextMesh>(name, parent);
		t.text = text;
		t.transform.localPosition = new Vector3(0, 2.5f, 0);
		return t.gameObject;
	}

	public static void Npc(string name, Vector3 pos, string idle)
	{
		var npc = Spot(name, pos, 3).AddComponent<NpcController>();
		npc.npcName = new NpcName { name = name };
		npc.idleDialogs.Add(new DialogName { name = idle });
		npc.sign = Sign(name.ToLowerInvariant() + "Sign", npc.transform, "!");
	}

	public static SimpleQuestSystem.SimpleQuest Kill(string title, string item, int count, int xp, int coins)
	{
		return new SimpleQuestSystem.SimpleQuest { questName = title, itemNAme = new ItemName { name = item }, killCount = count, xpReward = xp, coinsReward = coins };
	}

	public static CutSceneDialog Cut(string name, params string[] keys)
	{
		return new CutSceneDialog { dialogName = name, phraseKeys = keys };
	}

	/// <summary>The cut-scene panel and its controller (on its own object, as the panel is hidden).</summary>
	public static CutSceneController CutScenes(Transform ui)
	{
		var c = Host.Add<CutSceneController>("cutScenes");
		c.panel = Host.Make("cutScenePanel", ui, false);
		c.phraseText = Host.Label("cutSceneText", c.panel.transform).gameObject.AddComponent<Localize>();
		return c;
	}

	/// <summary>The family window (opened by "familyBtn", which pulses through "familyBtnNotify") and its item prefab.</summary>
	public static FamilyListController List(Transform ui, UILinkSaver ls)
	{
		// Open at load so the list fills (a grown cub pulses the family button); it hides itself on Start.
		var window = Host.Make("familyWindow", ui);
		window.AddComponent<FamilyWindowActionOnStart>().window = window.AddComponent<ShowableWindow>();
		window.AddComponent<AnimatorEventHelper>();
		window.GetComponent<Animator>().AddClipEvent("IsHidden", 0, "Hide");
		var list = window.AddComponent<FamilyListController>();
		list.list = Host.Add<ContentSizeFitter>("familyList", window.transform);
		Host.Btn("closeFamilyBtn", window.transform, () => window.SetActive(false));
		var item = Host.Add<Image>("cubItem").gameObject;
		var view = item.AddComponent<FamilyItemView>();
		Bars(view, item.transform, "cub");
		item.AddComponent<Button>().onClick.AddPersistentListener(view, "Choose");
		list.viewPrefab = EngineHost.MakePrefab(item);
		var btn = Host.Btn("familyBtn", ui, () => window.SetActive(true));
		var notify = Host.Add<Animator>("familyBtnNotify", btn.transform);
		notify.enabled = false;
		if (ls != null)
		{
			ls.familyBtnNotify = notify.gameObject;
			ls.familyTabRootObject = btn.gameObject;
		}
		return list;
	}

	/// <summary>Photo booth: booth canvas and buttons, orbit camera, tripod, ground for placing it.</summary>
	public static void Booth(Transform ui)
	{
		var pb = Host.Add<PhotoBoothController>("photoBooth");
		var canvas = Host.Named("Canvas");
		pb.mainCanvas = canvas != null ? canvas.GetComponent<Canvas>() : null;
		var gc = Host.Named("GameController");
		var cam = gc != null ? gc.GetComponent<GameController>() : null;
		if (cam != null) pb.mainCam = cam.PlayerCamera;
		pb.boothCanvas = Host.Add<Canvas>("boothCanvas", null, false);
		var b = pb.boothCanvas.transform;
		var orbit = Host.Btn("orbitModBtn", b);
		var tripodBtn = Host.Btn("tripodModBtn", b);
		orbit.onClick.AddListener(() => { pb.EnableTripodMode(); orbit.gameObject.SetActive(false); tripodBtn.gameObject.SetActive(true); });
		tripodBtn.onClick.AddListener(() => { pb.EnableOrbitalMode(); tripodBtn.gameObject.SetActive(false); orbit.gameObject.SetActive(true); });
		pb.orbitModBtn = orbit.gameObject;
		pb.tripodModBtn = tripodBtn.gameObject;
		pb.placeBtn = Host.Btn("placeBtn", b, pb.PlaceBtn);
		pb.camFocus = Host.Add<Image>("camFocus", b);
		Host.Btn("takePicBtn", b, pb.TakePic);
		Host.Btn("leaveBoothBtn", b, pb.LeaveBooth);
		pb.picsPanel = Host.Make("picsPanel", b, false);
		pb.picData = Host.Add<Image>("picData", pb.picsPanel.transform);
		Host.Btn("photoBtn", ui, pb.EnterBooth);

		// The orbit camera rides with the player, 6 m in front and 2 m up, looking back at it.
		var player = Host.Named("Player");
		pb.orbitalCamera = Host.Add<Camera>("orbitCam", player != null ? player.transform : null, false);
		pb.orbitalCamera.transform.localPosition = new Vector3(0, 2, 6);
		pb.orbitalCamera.gameObject.AddComponent<GE_OrbitCamera>();
		pb.tripod = Host.Make("tripod", null, false);
		var box = pb.tripod.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 0.75f, 0);
		box.size = new Vector3(1, 1.5f, 1);
		var tc = pb.tripod.AddComponent<TripodController>();
		tc.tripodCam = Host.Add<Camera>("tripodCam", pb.tripod.transform, false);
		tc.tripodBody = Host.Make("tripodBody", pb.tripod.transform);
		pb.groundMask = 1 << 8; // the terrain's layer
	}
}
