// Economy part of the scenes: shop, fortune wheel, badges and skins in every game location; daily
// reward, perks and buyable objects at Home; the winter bosses and their chest in snowscene.
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Velnotia;

static partial class Scenes
{
	/// <summary>
	/// The desert gets only the shared economy UI.
	/// </summary>
	static partial void DesertEconomy() { Eco.Meta(); }

	/// <summary>
	/// Home adds to the shared UI a daily reward, a perk object with one coins perk at 60
	/// SecondsPerPerk, and the buyable objects.
	/// </summary>
	static partial void HomeEconomy()
	{
		var ui = Eco.Meta();
		Eco.DailyReward(ui);
		var perks = Host.Add<PerksManager>("PerksManager").gameObject;
		Eco.Perk(perks, "home_coins", 60, PerkController.PerkType.COINS);
		Eco.Buyables(ui);
	}

	/// <summary>
	/// The winter event's windows go under the same root as the shared economy UI.
	/// </summary>
	static partial void SnowEconomy() { Eco.Winter(Eco.Meta()); }
}

/// <summary>Builders of the economy's scene objects.</summary>
static class Eco
{

	/// <summary>
	/// Looked up again on each read, so it reflects the "Canvas" present at that moment; null when
	/// there is none, and then Ref always builds its own object.
	/// </summary>
	static UILinkSaver Links { get { var c = Host.Named("Canvas"); return c != null ? c.GetComponent<UILinkSaver>() : null; } }

	/// <summary>The HUD's object when it has one, else ours, which then fills the HUD's field.</summary>
	static T Ref<T>(UILinkSaver ls, Func<UILinkSaver, T> get, Action<UILinkSaver, T> set, Func<T> make) where T : UnityEngine.Object
	{
		// The saver's field wins and make is not called. Only when the saver is missing or its
		// field is null is an object made, and it is written back so later readers of the saver
		// get it. Example: with ls.badge already set, the HUD's badge is returned and no window is
		// built.
		var have = ls == null ? null : get(ls);
		if (have != null) return have;
		var made = make();
		if (ls != null) set(ls, made);
		return made;
	}

	/// <summary>
	/// A label with a Localize component, so its text comes from a localization term.
	/// </summary>
	static Text Loc(string name, Transform parent)
	{
		var t = Host.Label(name, parent);
		t.gameObject.AddComponent<Localize>();
		return t;
	}

	/// <summary>A button's caption (a text on the button, as the HUD's buttons have).</summary>
	static Button Cap(Button b, string caption)
	{
		// The caption is a Text on the button's own object, not on a child.
		b.gameObject.AddComponent<Text>().text = caption;
		return b;
	}

	/// <summary>
	/// The window starts inactive; its close button only deactivates it. The returned transform is
	/// where callers put the window's content.
	/// </summary>
	static Transform Window(string name, Transform parent, string closeName)
	{
		var w = Host.Make(name, parent, false);
		Host.Btn(closeName, w.transform, () => w.SetActive(false));
		return w.transform;
	}

	/// <summary>
	/// The window is activated before the optional callback runs, so the callback sees it open.
	/// </summary>
	static Button Opener(string name, Transform parent, GameObject window, UnityEngine.Events.UnityAction then = null)
	{
		return Host.Btn(name, parent, () => { window.SetActive(true); if (then != null) then(); });
	}

	/// <summary>
	/// Parents everything under the HUD's "Canvas" when one exists, else under a new "EconomyUI"
	/// root. The returned root is where the location's other economy builders put their windows.
	/// </summary>
	public static Transform Meta()
	{
		var canvas = Host.Named("Canvas");
		var ui = canvas != null ? canvas.transform : Host.Make("EconomyUI").transform;
		Shop(ui);
		Wheel(ui);
		Badges(ui);
		Skins(ui);
		return ui;
	}

	// ---- shop (D1-D4) ----

	static void Shop(Transform ui)
	{
		var ls = Links;
		// The shop root is the HUD's ShopRootObject when set, else a new inactive "Shop" under ui.
		var shop = Ref(ls, l => l.ShopRootObject, (l, v) => l.ShopRootObject = v, () => Host.Make("Shop", ui, false));
		var s = shop.transform;
		// The controllers are added in both cases, so a reused HUD root gains them too.
		var store = shop.AddComponent<StoreController>();
		var notif = shop.AddComponent<StoreNotificationController>();
		notif.msgBoxAnim = Host.Add<Animator>("shopMsgBox", s, false);
		// The message text sits inside the message box's object.
		notif.msgText = Host.Label("shopMsg", notif.msgBoxAnim.transform);
		store.BuyBtn = Cap(Host.Btn("buyBtn", s), "Buy");
		store.UseBtb = Cap(Host.Btn("useBtn", s), "Use");
		store.priceObj = Host.Make("priceIcon", s);
		store.priceLabel = Host.Label("shopPrice", s);
		store.coinsAmount = Host.Label("shopCoins", s);
		store.description = Host.Label("shopDescription", s);
		store.moreDescription = Host.Label("shopMoreDescription", s);
		Host.Btn("shopCloseBtn", s, () => CanvasController.Instance.CloseShop());
		// One object carries both the ShopOpener and the captioned Button.
		Cap(Host.Add<ShopOpener>("shopBtn", ui).gameObject.AddComponent<Button>(), "Shop");
		Host.Add<OpenIABHandler>("billing");

		// Three tabs, each with a canvas content object ("weaponsTab", "potionsTab", "coinsTab")
		// and an empty, not null, world content array.
		string[] tabNames = { "Weapons", "Potions", "Coins" };
		store.tabs = new StoreController.StoreTab[3];
		for (int i = 0; i < 3; i++)
		{
			// A per-pass copy: the lambdas capture the variable itself, and capturing i would give
			// every tab button its final value, 3.
			int index = i;
			store.tabs[i] = new StoreController.StoreTab { tabCanvasContent = Host.Make(tabNames[i].ToLower() + "Tab", s), tabWorldContent = new GameObject[0] };
			Cap(Host.Btn("tab" + tabNames[i], s, () => store.ActivateTab(index)), tabNames[i]);
		}
		var tabs = store.tabs;
		// The name "Claws" links this item to the weapon added to the weapon controllers below.
		Item<StoreItemWeapon>("claws", tabs[0], 300, "Claws of the old hunter").weaponName = "Claws";
		Potion("healthPotion", tabs[1], Collectible.CollectibleType.HEALTH_POTION, 50, 1, "Restores health");
		Potion("manaPotion", tabs[1], Collectible.CollectibleType.MANA_POTION, 50, 1, "Restores energy");
		// Coin packs: 199 buys 1000 coins and 499 buys 3000.
		Potion("coins1000", tabs[2], Collectible.CollectibleType.COINS, 199, 1000, "1000 coins");
		Potion("coins3000", tabs[2], Collectible.CollectibleType.COINS, 499, 3000, "3000 coins");

		// The shop's weapon must be one the player can wield.
		foreach (var wc in Resources.FindObjectsOfTypeAll<WeaponController>())
			if (wc.GetWeaponByName("Claws") == null)
			{
				// The weapons array is copied, extended and reassigned, and only for controllers
				// that lack "Claws", so building again does not add a second one.
				var list = new System.Collections.Generic.List<Weapon>(wc.weapons);
				// The weapon's view is a new "clawsAura" object under that controller.
				list.Add(new Weapon { name = "Claws", attack = 15, critChance = 10, attackSpeed = 1, weaponViews = new[] { Host.Make("clawsAura", wc.transform) } });
				wc.weapons = list.ToArray();
			}
	}

	/// <summary>
	/// Builds an item under the tab's content: a button captioned with the description, the item
	/// with its price and description, an ObjectId "store_" plus the name (reusing one already on
	/// the object) and a StoreButton. Example: "claws" gets Id "store_claws".
	/// </summary>
	static T Item<T>(string name, StoreController.StoreTab tab, int price, string description) where T : StoreItem
	{
		var go = Host.Make(name, tab.tabCanvasContent.transform);
		Cap(go.AddComponent<Button>(), description);
		var item = go.AddComponent<T>();
		item.price = price;
		item.description = description;
		(go.GetComponent<ObjectId>() ?? go.AddComponent<ObjectId>()).Id = "store_" + name;
		go.AddComponent<StoreButton>();
		return item;
	}

	/// <summary>
	/// The count is how many of the type one purchase gives: coins3000 costs 499 and gives 3000
	/// COINS.
	/// </summary>
	static void Potion(string name, StoreController.StoreTab tab, Collectible.CollectibleType type, int price, int count, string description)
	{
		var item = Item<StoreItemCollectible>(name, tab, price, description);
		item.type = type;
		item.count = count;
		// Marked not single-use.
		item.singleUse = false;
	}

	// ---- fortune wheel (D5) ----

	static void Wheel(Transform ui)
	{
		// The wheel starts inactive under ui; all eight sectors get Probability 100, so every
		// sector weighs the same.
		var wheel = Host.Add<FortuneWheelManager>("Wheel", ui, false);
		var w = wheel.transform;
		wheel.Sectors = new FortuneWheelSector[8];
		for (int i = 0; i < 8; i++) wheel.Sectors[i] = new FortuneWheelSector { Probability = 100 };

		var c = Host.Add<WheelController>("WheelController", ui);
		c.Wheel = wheel;
		c.enoughFundsColor = Color.white;
		c.lackingFundsColor = Color.red;
		// Sector i wins sectorWins[i] and its label is "sector" plus i + 1, so "sector1" belongs
		// to the 10-coin sector and "sector8" to the 200-coin one.
		c.sectorWins = new[] { 10, 20, 30, 50, 75, 100, 150, 200 };
		c.sectorLabels = new Text[8];
		for (int i = 0; i < 8; i++) c.sectorLabels[i] = Host.Label("sector" + (i + 1), w);
		c.spinButton = Host.Btn("spinBtn", w, c.Spin);
		// The spin button's text is a child of the button.
		c.spinBtnTimerText = Host.Label("spinBtnText", c.spinButton.transform, "SPIN");
		c.priceLabel = Host.Label("spinPrice", w);
		c.balanceLabel = Host.Label("wheelBalance", w);
		c.winCoinsLabel = Host.Label("winCoins", w);
		c.freeSpinCounterLabel = Host.Label("freeSpins", w);
		Host.Btn("wheelShopBtn", w, c.OpenShop);
		Host.Btn("wheelCloseBtn", w, () => wheel.gameObject.SetActive(false));
		// This opener sits on ui, outside the inactive wheel, and opens it through the controller.
		Cap(Host.Btn("wheelBtn", ui, c.OpenWheelWindow), "Wheel of fortune");

		// The disc has its own Animator plus three child animators for the lamps and the arrow.
		var disc = Host.Add<SpinningWheelController>("wheelDisc", w);
		disc.gameObject.AddComponent<Animator>();
		disc.topLamps = Host.Add<Animator>("topLamps", disc.transform);
		disc.botLamps = Host.Add<Animator>("botLamps", disc.transform);
		disc.greenArrow = Host.Add<Animator>("greenArrow", disc.transform);
		c.controller = disc;

		// The waiting window holds the cooldown timer and the button that skips the wait through a
		// video.
		var wait = Window("waitingWindow", w, "waitingCloseBtn");
		c.waitingWindow = wait.gameObject;
		c.cooldownWindowTimerText = Host.Label("cooldownTimer", wait);
		Cap(Host.Btn("skipVideoBtn", wait, c.SkipWithAds), "Skip: watch a video");
		var none = Window("noFreeSpinsWindow", w, "noFreeSpinsCloseBtn");
		Host.Label("noFreeSpinsText", none, "Free spins are over. Next free spins in 8 hours");
		c.NoFreeSpinsWindow = none.gameObject;
		var offer = Resources.FindObjectsOfTypeAll<OutOfMoneyUIController>();
		// Reuses the Root of the first OutOfMoneyUIController found (the HUD canvas adds one) when
		// it has a Root; otherwise builds its own window.
		c.moreCoinsOfferWindow = offer.Length > 0 && offer[0].Root != null ? offer[0].Root : Window("moreCoinsOffer", w, "moreCoinsCloseBtn").gameObject;
	}

	// ---- badges (D8) ----

	static void Badges(Transform ui)
	{
		var ls = Links;
		var b = Host.Add<BadgesController>("Badges", ui);
		// Two badges: reaching 50 gives 500 coins and 1000 experience, reaching 100 gives 1000
		// coins and 2000.
		b.badges = new[]
		{
			new BadgesController.BadgeData { type = BadgesController.MissionType.REACHED_50, titleKey = "Badge50TitleKey", descriptionKey = "Badge50DescKey", coins = 500, experiance = 1000 },
			new BadgesController.BadgeData { type = BadgesController.MissionType.REACHED_100, titleKey = "Badge100TitleKey", descriptionKey = "Badge100DescKey", coins = 1000, experiance = 2000 },
		};
		// The popup is the HUD's badge object or a new window; the texts and image below are only
		// built inside it when the HUD lacks them.
		var popup = Ref(ls, l => l.badge, (l, v) => l.badge = v, () => Window("badge", ui, "badgeCloseBtn").gameObject);
		b.badgeNotification = popup;
		// The results are not kept; each call fills the saver's field when it was empty.
		Ref(ls, l => l.badgeMainText, (l, v) => l.badgeMainText = v, () => Loc("badgeMainText", popup.transform));
		Ref(ls, l => l.badgeDescriptionText, (l, v) => l.badgeDescriptionText = v, () => Loc("badgeDescriptionText", popup.transform));
		Ref(ls, l => l.badgeImage, (l, v) => l.badgeImage = v, () => Host.Add<Image>("badgeImage", popup.transform));

		// The achievements tab: a badge icon shows its description and rewards.
		var tab = Host.Named("achivmentTab");
		// An existing "achivmentTab" is used as it is; otherwise a window is built, and only then
		// gets an opener button.
		var t = tab != null ? tab.transform : Window("achievements", ui, "achievementsCloseBtn");
		if (tab == null) Cap(Opener("achievementsBtn", ui, t.gameObject), "Badges");
		var ach = Host.Add<AchivmentController>("Achievements", t);
		ach.Title = Loc("achTitle", ach.transform);
		ach.Description = Loc("achDescription", ach.transform);
		ach.RewardXp = Host.Label("achRewardXp", ach.transform);
		ach.RewardCoins = Host.Label("achRewardCoins", ach.transform);
		// The done marker's root starts inactive.
		ach.DoneOrNotRoot = Host.Make("achDoneRoot", ach.transform, false);
		ach.DoneOrNot = Loc("achDone", ach.DoneOrNotRoot.transform);
		ach.Image = Host.Add<Image>("achImage", ach.transform);
		b.icons = new Image[2];
		for (int i = 0; i < 2; i++)
		{
			int index = i;
			// Icon 0 is "badge50Icon" and shows badge 0, the REACHED_50 entry; icon 1 shows the
			// REACHED_100 one.
			var icon = Host.Btn(i == 0 ? "badge50Icon" : "badge100Icon", ach.transform, () => b.ShowBadge(index));
			b.icons[i] = icon.gameObject.AddComponent<Image>();
		}
	}

	// ---- skins (D9) ----

	static void Skins(Transform ui)
	{
		var ls = Links;
		// Three skins with ids 0 to 2 and prices i * 300: 0, 300 and 600, each with a material
		// named after the skin.
		var sm = Host.Add<SkinManager>("SkinManager");
		string[] names = { "skin_sand", "skin_snow", "skin_night" };
		sm.skinsData = new SkinManager.SkinData[3];
		for (int i = 0; i < 3; i++) sm.skinsData[i] = new SkinManager.SkinData { skinId = i, price = i * 300, material = new Material { name = names[i] } };

		var player = Host.Named("Player");
		// The skin changer is added at most once, and takes the renderers the player's children
		// have at build time.
		if (player != null && player.GetComponent<PlayerSkinChanger>() == null)
			player.AddComponent<PlayerSkinChanger>().renderers = player.GetComponentsInChildren<Renderer>();

		// The player's skin window.
		var win = Window("skinWindow", ui, "skinCloseBtn");
		win.gameObject.AddComponent<SkinDefaultChanger>();
		var group = win.gameObject.AddComponent<BottomButtonGroupController>();
		group.buttons = new Button[3];
		for (int i = 0; i < 3; i++)
		{
			int index = i;
			// Button i selects skin i and marks tab i as pressed.
			group.buttons[i] = SkinTab("skin" + i, win, () => { sm.SelectSkin(index); group.SetPressed(index); });
		}
		// The price holder starts inactive; the price label goes inside it.
		var price = Ref(ls, l => l.PriceSkin, (l, v) => l.PriceSkin = v, () => Host.Make("PriceSkin", win, false));
		Ref(ls, l => l.priceForSkin, (l, v) => l.priceForSkin = v, () => Host.Label("priceForSkin", price.transform));
		// The buy button starts inactive and buys whichever skin is selected.
		Ref(ls, l => l.BuyButtonSkin, (l, v) => l.BuyButtonSkin = v, () => Cap(Host.Btn("BuyButtonSkin", win, sm.BuySelectedSkin, false), "Buy").gameObject);
		Ref(ls, l => l.SkinMoneyNotificator, (l, v) => l.SkinMoneyNotificator = v, () => Notifier("SkinMoneyNotificator", win));
		// Opening the window then calls SetCurrentSelectedSkin.
		Cap(Opener("skinsBtn", ui, win.gameObject, group.SetCurrentSelectedSkin), "Skins");

		// The current cub's skin window (opened from the family list).
		var cub = Ref(ls, l => l.CubSkinChangerView, (l, v) => l.CubSkinChangerView = v, () => Window("CubSkinChangerView", ui, "cubSkinCloseBtn").gameObject);
		sm.cubSkinWindow = cub;
		cub.AddComponent<SkinDefaultChanger>();
		var view = cub.AddComponent<SkinChangerButtonViewController>();
		view.buttons = new Image[3];
		for (int i = 0; i < 3; i++)
		{
			int index = i;
			// The cub view keeps the Image that SkinTab added to each button.
			view.buttons[i] = SkinTab("cubSkin" + i, cub.transform, () => { sm.SelectSkin(index); view.SetPressed(index); }).GetComponent<Image>();
		}
		var cubPrice = Ref(ls, l => l.CubPriceSkin, (l, v) => l.CubPriceSkin = v, () => Host.Make("CubPriceSkin", cub.transform, false));
		Ref(ls, l => l.CubpriceForSkin, (l, v) => l.CubpriceForSkin = v, () => Host.Label("CubpriceForSkin", cubPrice.transform));
		Ref(ls, l => l.CubBuyButtonSkin, (l, v) => l.CubBuyButtonSkin = v, () => Cap(Host.Btn("CubBuyButtonSkin", cub.transform, sm.BuySelectedSkin, false), "Buy").gameObject);
		Ref(ls, l => l.CubSkinMoneyNotificator, (l, v) => l.CubSkinMoneyNotificator = v, () => Notifier("CubSkinMoneyNotificator", cub.transform));
	}

	/// <summary>
	/// Gives a button the Image and BottomButtonTab that the button groups use.
	/// </summary>
	static Button SkinTab(string name, Transform parent, UnityEngine.Events.UnityAction act)
	{
		var b = Host.Btn(name, parent, act);
		b.gameObject.AddComponent<Image>();
		b.gameObject.AddComponent<BottomButtonTab>();
		return b;
	}

	/// <summary>
	/// An inactive object with a "Not enough coins" label named after it plus "Text".
	/// </summary>
	static GameObject Notifier(string name, Transform parent)
	{
		var go = Host.Make(name, parent, false);
		Host.Label(name + "Text", go.transform, "Not enough coins");
		return go;
	}

	// ---- Home: daily reward (D6), perks (D7), buyable objects (D10) ----

	public static void DailyReward(Transform ui)
	{
		// Three days whose Reward is 50 * (i + 1): 50, 100 and 150, each with an Animator and a
		// coins label such as "day1Coins".
		var m = Host.Add<DailyRewardManager>("DailyReward");
		var root = Window("dailyRewardWindow", ui, "dailyRewardCloseBtn");
		m.root = root.gameObject;
		var days = new RewardItemController[3];
		for (int i = 0; i < 3; i++)
		{
			days[i] = Host.Add<RewardItemController>("day" + (i + 1), root);
			days[i].gameObject.AddComponent<Animator>();
			days[i].Reward = 50 * (i + 1);
			Host.Label("day" + (i + 1) + "Coins", days[i].transform);
		}
		m.day1 = days[0];
		m.day2 = days[1];
		m.day3 = days[2];
	}

	/// <summary>
	/// The perk's object is named by its id and placed under parent.
	/// </summary>
	public static PerkController Perk(GameObject parent, string id, int seconds, PerkController.PerkType type)
	{
		var p = Host.Add<PerkController>(id, parent.transform);
		p.Id = id;
		p.SecondsPerPerk = seconds;
		p.Type = type;
		return p;
	}

	public static void Buyables(Transform ui)
	{
		var ls = Links;
		var c = Host.Add<BuyableObjectsController>("BuyableObjects");
		// The info window and its parts come from the HUD when it has them, else are built here.
		var info = Ref(ls, l => l.infoWindow, (l, v) => l.infoWindow = v, () => Host.Make("infoWindow", ui, false));
		var t = info.transform;
		Ref(ls, l => l.photo, (l, v) => l.photo = v, () => Host.Add<Image>("photo", t));
		Ref(ls, l => l.itemTitle, (l, v) => l.itemTitle = v, () => Loc("itemTitle", t));
		Ref(ls, l => l.description, (l, v) => l.description = v, () => Loc("description", t));
		Ref(ls, l => l.itemPrice, (l, v) => l.itemPrice = v, () => Host.Label("itemPrice", t));
		Cap(Host.Btn("infoBuyBtn", t, c.BuySelected), "Buy");
		// Closing goes through CanvasController.SetInfoWindow rather than deactivating the window
		// directly.
		Host.Btn("infoCloseBtn", t, () => CanvasController.Instance.SetInfoWindow(false));

		// The enum's values are used in declaration order and paired by index with names and
		// prices; it must have at least four values.
		var types = (BuyableObjectsController.ObjectType[])Enum.GetValues(typeof(BuyableObjectsController.ObjectType));
		int[] prices = { 1000, 800, 1500, 500 };
		string[] names = { "Statue", "Laguna", "Trailer", "Chickens" };
		c.elements = new BuyableObjectsController.ElementToBuy[4];
		for (int i = 0; i < 4; i++)
		{
			int index = i;
			// The bought views sit at the scene root along x = -20 + 8i: -20, -12, -4 and 4, at z
			// 20.
			var view = Host.Make(names[i].ToLower(), null);
			view.transform.position = new Vector3(-20 + 8 * i, 0, 20);
			// Text keys are built from the name: "Statue" gives "StatueName" and
			// "StatueDescription".
			c.elements[i] = new BuyableObjectsController.ElementToBuy { type = types[i], nameKey = names[i] + "Name", descriptionKey = names[i] + "Description", price = prices[i], boughtView = view };
			Cap(Host.Btn(names[i].ToLower() + "InfoBtn", ui, () => c.Select(index)), names[i]);
		}
		// Chickens lay eggs: meat every 5 minutes once bought.
		Perk(c.elements[3].boughtView, "chickens_meat", 300, PerkController.PerkType.MEAT);

		// Home's lake: drinkable once the laguna is bought.
		var lake = Host.Add<BoxCollider>("homeLake");
		// A 6 by 4 by 6 trigger at (-12, 0, 28) whose water trigger is marked as the home
		// location.
		lake.isTrigger = true;
		lake.size = new Vector3(6, 4, 6);
		lake.transform.position = new Vector3(-12, 0, 28);
		lake.gameObject.AddComponent<WatterTrigger>().isHomeLocation = true;
	}

	// ---- snowscene: winter bosses and chest (D11) ----

	public static void Winter(Transform ui)
	{
		// Holds the winter event; its first-time window explains the event.
		var ev = Host.Add<SnowmanBossController>("SnowEvent");
		var first = Window("winterFirstTimeWindow", ui, "winterFirstTimeCloseBtn");
		Host.Label("winterFirstTimeText", first, "Winter event: defeat the snow bosses, then open the chest");
		ev.FirstTimeWindow = first.gameObject;

		ev.snowmenPrefabs = new GameObject[2];
		ev.spawnPoints = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			// The two bosses are used as the event's prefabs, spawning at x = 10 + 15i: 10 and 25,
			// at z 30.
			ev.snowmenPrefabs[i] = Boss(i == 0 ? "SnowmanA" : "SnowmanB");
			ev.spawnPoints[i] = Host.Make("bossSpawn" + (i + 1)).transform;
			ev.spawnPoints[i].position = new Vector3(10 + 15 * i, 0, 30);
		}

		// A 2 by 2 by 2 trigger at (-10, 0, 10) carries the event's chest.
		var chest = Host.Add<BoxCollider>("winterChest");
		chest.isTrigger = true;
		chest.size = new Vector3(2, 2, 2);
		chest.transform.position = new Vector3(-10, 0, 10);
		ev.chest = chest.gameObject.AddComponent<DailyChestController>();

		// The come-back window shows the hours and minutes left.
		var back = Window("comeBackWindow", ui, "comeBackCloseBtn");
		ev.timeLeftWindow = back.gameObject;
		ev.hoursLabel = Host.Label("comeBackHours", back);
		ev.minutesLabel = Host.Label("comeBackMinutes", back);
		var busy = Window("questInProgressWindow", ui, "questInProgressCloseBtn");
		Host.Label("questInProgressText", busy, "Defeat every snow boss first");
		ev.questInProgresWindow = busy.gameObject;
		var reward = Window("chestRewardWindow", ui, "chestRewardCloseBtn");
		ev.rewardWindow = reward.gameObject;
		Host.Label("chestRewardText", reward, "Take 700 coins or 700 xp");
		// Each reward button gives its reward through the event, then closes the reward window.
		Cap(Host.Btn("takeCoinsBtn", reward, () => { ev.RewardCoins(); reward.gameObject.SetActive(false); }), "700 coins");
		Cap(Host.Btn("takeXpBtn", reward, () => { ev.RewardXp(); reward.gameObject.SetActive(false); }), "700 xp");
	}

	static GameObject Boss(string name)
	{
		// Built by Scenes.Creature, then marked as a snow event boss.
		var go = Scenes.Creature(name, 50, 8, 60);
		go.AddComponent<SnowEventBoss>();
		return go;
	}
}
