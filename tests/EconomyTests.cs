using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Store, wheel, daily reward, perks, badges, skins, home objects and the winter event (jobs D1-D11).</summary>
public class EconomyTests
{
	const string Desert = "--scene desert_scene", Home = "--scene Home", Snow = "--scene snowscene";
	const string Spin = "press spinBtn\nwait 4.2\nshow winCoins\n";

	/// <summary>A saved time as the game stores it: local clock, milliseconds, `seconds` ago.</summary>
	static string Ago(double seconds) { return ((long)(DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - seconds * 1000)).ToString(); }

	/// <summary>A new player whose prefs file already holds these keys (int values, or strings for times).</summary>
	static GameRun Saved(params object[] keyValues)
	{
		var g = new GameRun();
		string ints = "", strings = "";
		for (int i = 0; i < keyValues.Length; i += 2)
		{
			string entry = ",\"" + keyValues[i] + "\": ";
			if (keyValues[i + 1] is int) ints += entry + keyValues[i + 1];
			else strings += entry + "\"" + keyValues[i + 1] + "\"";
		}
		File.WriteAllText(Path.Combine(g.DataDir, "playerprefs.json"), "{\"ints\": {" + ints.TrimStart(',') + "}, \"strings\": {" + strings.TrimStart(',') + "}}");
		return g;
	}

	/// <summary>A saved pref as text ("" when missing).</summary>
	static string Pref(GameRun g, string key)
	{
		using (var doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(g.DataDir, "playerprefs.json"))))
			foreach (var section in doc.RootElement.EnumerateObject())
				foreach (var p in section.Value.EnumerateObject())
					if (p.Name == key) return p.Value.ToString();
		return "";
	}

	/// <summary>The run printed reply right after the echo of command.</summary>
	static void Says(GameRun g, string command, string reply) { Assert.Contains("> " + command + "\n" + reply, g.Output); }

	static int[] Numbers(GameRun g, string label)
	{
		return Regex.Matches(g.Output, label + ": (\\d+)\n").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
	}

	// ---- jobs ----

	[Fact]
	public void D1_ShopShowsPricesAndDescriptions()
	{
		var g = new GameRun();
		g.Play("press shopBtn\npress claws\nshow shopPrice\nshow shopMoreDescription\npress tabPotions\npress healthPotion\nshow shopPrice\nshow shopDescription\n"
			+ "press tabCoins\npress coins1000\nshow shopPrice\npress coins3000\nshow shopPrice\npress shopCloseBtn\nshow shopPrice", Desert);
		Says(g, "show shopPrice", "shopPrice: 300");
		Says(g, "show shopMoreDescription", "shopMoreDescription: Attack: 15\nCrit chance: 10%");
		Says(g, "show shopPrice", "shopPrice: 50");
		Says(g, "show shopDescription", "shopDescription: Restores health");
		Says(g, "show shopPrice", "shopPrice: $ 1.99");
		Says(g, "show shopPrice", "shopPrice: $ 4.99");
		Says(g, "show shopPrice", "error: no active object shopPrice");
	}

	[Fact]
	public void D2_WeaponBoughtWithCoinsStaysEquipped()
	{
		var g = Saved("velnotia_rpgdata_coins", 500);
		g.Play("show clawsAura\npress shopBtn\npress claws\npress buyBtn\nshow shopMsg\nshow shopCoins\nshow clawsAura\nshow defaultAura\npress shopCloseBtn\n"
			+ "press characterBtn\npress settingsBtn\npress restart\nwait 3\nshow clawsAura\npress shopBtn\npress claws\nshow shopPrice", Desert);
		Says(g, "show clawsAura", "error: no active object clawsAura");
		Says(g, "show shopMsg", "shopMsg: Item bought");
		Says(g, "show shopCoins", "shopCoins: 200");
		Says(g, "show defaultAura", "error: no active object");
		Assert.Contains("clawsAura: pos", g.After("wait 3"));
		Says(g, "show shopPrice", "error: no active object shopPrice"); // owned: Use instead of Buy
		Assert.Equal("Claws", Pref(g, "velnotia_rpgdata_weapon"));
	}

	[Fact]
	public void D3_PotionsBoughtWithCoins()
	{
		var g = Saved("velnotia_rpgdata_coins", 500);
		g.Play("press shopBtn\npress tabPotions\npress healthPotion\npress buyBtn\npress buyBtn\npress manaPotion\npress buyBtn\nshow shopCoins\nshow shopMsg", Desert);
		Says(g, "show shopCoins", "shopCoins: 350");
		Says(g, "show shopMsg", "shopMsg: Item bought");
		Assert.Equal("2", Pref(g, "velnotia_rpgdata_potion_health"));
		Assert.Equal("1", Pref(g, "velnotia_rpgdata_potion_mana"));
	}

	[Fact]
	public void D4_CoinPackIsNeverPaidByTheBillingStandIn()
	{
		var g = new GameRun();
		g.Play("press shopBtn\npress tabCoins\npress coins1000\npress buyBtn\nwait 2\nshow shopCoins", Desert);
		Assert.Contains("PurchaseProduct price: 199", g.Output);
		Says(g, "show shopCoins", "shopCoins: 0");
		Assert.Equal("", Pref(g, "velnotia_rpgdata_coins"));
	}

	[Fact]
	public void D5_WheelFreeSpinsPaidSpinsThenCooldown()
	{
		var g = Saved("velnotia_rpgdata_coins", 1000);
		g.Play("press wheelBtn\nshow freeSpins\nshow spinPrice\n" + Spin + Spin + Spin + "wait 1\nshow noFreeSpinsText\npress noFreeSpinsCloseBtn\nshow spinPrice\n"
			+ Spin + Spin + Spin + Spin + "show wheelBalance\nshow cooldownTimer\npress skipVideoBtn\nshow spinBtnText\npress spinBtn\nshow cooldownTimer", Desert);
		Says(g, "show freeSpins", "freeSpins: 3");
		Says(g, "show spinPrice", "spinPrice: Free");
		Says(g, "show noFreeSpinsText", "noFreeSpinsText: Free spins are over");
		Says(g, "show spinPrice", "spinPrice: 100");
		var wins = Numbers(g, "winCoins");
		Assert.Equal(7, wins.Length);
		Assert.True(wins[3] >= 75); // the first paid spin is a lucky one
		Says(g, "show wheelBalance", "wheelBalance: " + (1000 - 400 + wins.Sum()));
		Assert.Matches("> show cooldownTimer\ncooldownTimer: 01: 5\\d", g.Output);
		Assert.Contains("Reward video not available", g.Output);
		Assert.Matches("> show spinBtnText\nspinBtnText: 01: 5\\d", g.Output);
		Assert.Equal("7", Pref(g, "velnotia_spin_count"));
		Assert.NotEqual("", Pref(g, "velnotia_spin_last_time")); // the free-spin refill clock starts on the first visit
	}

	[Fact]
	public void D6_DailyRewardFollowsTheStreakByRealTime()
	{
		var g = Saved("opened_day_reward", 1, "reward_lst_time_checked", Ago(30 * 3600));
		g.Play("show day2Coins\nshow coinsLabel\npress dailyRewardCloseBtn", Home);
		Says(g, "show day2Coins", "day2Coins: 100");
		Says(g, "show coinsLabel", "coinsLabel: 100");
		Assert.Equal("2", Pref(g, "opened_day_reward"));
		g.Play("show coinsLabel\nshow day1Coins", Home); // the same day again: nothing more
		Says(g, "show coinsLabel", "coinsLabel: 100");
		Says(g, "show day1Coins", "error: no active object");
	}

	[Fact]
	public void D7_PerkPaysEveryFullPeriodAlsoWhileClosed()
	{
		var g = Saved("perk_last_time_home_coins", Ago(250), "reward_lst_time_checked", Ago(3600));
		g.Play("wait 9.5\nshow coinsLabel\nwait 1\nshow coinsLabel", Home);
		Assert.Equal(new[] { 0, 4 }, Numbers(g, "coinsLabel")); // the manager looks every 10 s: 250 s are 4 full minutes
	}

	[Fact]
	public void D8_BadgeGrantedOnceAtLevel50()
	{
		var g = Saved("velnotia_rpgsys_lvlforobj_player", 49, "velnotia_rpgsys_xpforobj_player", 1000000);
		g.Play("key Tab\nshow badgeMainText\nshow badgeDescriptionText\nshow coinsLabel\npress badgeCloseBtn\nkey Tab\nwait 0.1\nshow coinsLabel\n"
			+ "press achievementsBtn\npress badge50Icon\nshow achDone\nshow achRewardCoins", Desert);
		Says(g, "show badgeMainText", "badgeMainText: BadgeMissionCompleteKey");
		Says(g, "show badgeDescriptionText", "badgeDescriptionText: Badge50TitleKey");
		Assert.Equal(new[] { 500, 500 }, Numbers(g, "coinsLabel"));
		Says(g, "show achDone", "achDone: UnlockedKey");
		Says(g, "show achRewardCoins", "achRewardCoins: 500");
		Assert.Equal("1", Pref(g, "velnotia_rpgdata_reached50"));
		Assert.Equal("", Pref(g, "velnotia_rpgdata_reached100"));
	}

	[Fact]
	public void D9_PlayerAndCubSkinsBoughtAndKept()
	{
		var g = Saved("velnotia_rpgdata_coins", 700, "velnotia_rpgdata_hunt_family", 1, "velnotia_cub_counter", 1, "velnotia_cub_ids", "0;", "velnotia_name0", "Tiny");
		g.Play("press skinsBtn\nshow skin0\nshow priceForSkin\npress skin1\nshow priceForSkin\npress BuyButtonSkin\nshow coinsLabel\nshow BuyButtonSkin\n"
			+ "press skin2\nshow priceForSkin\npress BuyButtonSkin\nshow SkinMoneyNotificatorText\npress skinCloseBtn", Desert);
		Says(g, "show skin0", "skin0: sprite Pressed");
		Says(g, "show priceForSkin", "error: no active object"); // owned skin: no price
		Says(g, "show priceForSkin", "priceForSkin: 300");
		Says(g, "show coinsLabel", "coinsLabel: 400");
		Says(g, "show BuyButtonSkin", "error: no active object");
		Says(g, "show priceForSkin", "priceForSkin: 600");
		Says(g, "show SkinMoneyNotificatorText", "SkinMoneyNotificatorText: Not enough coins");
		g.Play("press skinsBtn\nshow skin1\npress skinCloseBtn\npress familyBtn\npress cubItem(Clone)\npress cubSkin1\nshow CubpriceForSkin\npress CubBuyButtonSkin\nshow coinsLabel", Desert);
		Says(g, "show skin1", "skin1: sprite Pressed"); // the next start wears the bought skin
		Says(g, "show CubpriceForSkin", "CubpriceForSkin: 300");
		Says(g, "show coinsLabel", "coinsLabel: 100");
		Assert.Equal("1", Pref(g, "velnotia_skin_current_player"));
		Assert.Equal("1", Pref(g, "velnotia_skin_current_0")); // cub 0
	}

	[Fact]
	public void D10_HomeObjectsBoughtWithCoins()
	{
		var g = Saved("velnotia_rpgdata_coins", 2000, "reward_lst_time_checked", Ago(3600));
		g.Play("goto homeLake\nwait 0.1\nshow drinkWater\npress characterBtn\nshow attackStats\npress closeWindow\nshow statue\npress statueInfoBtn\nshow itemTitle\nshow itemPrice\n"
			+ "press infoBuyBtn\nshow cutSceneText\nshow coinsLabel\nshow statue\npress characterBtn\nshow attackStats\npress closeWindow\ngoto statue\n"
			+ "press lagunaInfoBtn\npress infoBuyBtn\ngoto homeLake\nwait 0.1\nshow drinkWater\npress trailerInfoBtn\npress infoBuyBtn\nshow coinsLabel\nshow moneyText", Home);
		Says(g, "show drinkWater", "error: no active object");
		Says(g, "show statue", "error: no active object");
		Says(g, "show itemTitle", "itemTitle: StatueName");
		Says(g, "show itemPrice", "itemPrice: 1000");
		Says(g, "show coinsLabel", "coinsLabel: 1000");
		Says(g, "show statue", "statue: pos");
		var attack = Numbers(g, "attackStats");
		Assert.Equal(attack[0] + 5, attack[1]);
		Says(g, "show cutSceneText", "cutSceneText: StatueInfoKey1");
		Says(g, "show drinkWater", "drinkWater: pos");
		Says(g, "show coinsLabel", "coinsLabel: 200"); // the trailer (1500) is too dear: the out-of-money pop-up
		Says(g, "show moneyText", "moneyText: Not enough coins");
		Assert.Equal("1", Pref(g, "velnotia_rpgdata_statue"));
		Assert.Equal("1", Pref(g, "velnotia_rpgdata_laguna"));
	}

	[Fact]
	public void D11_WinterBossesUnlockTheChest()
	{
		var g = new GameRun();
		string hit = "press attackBtn\nwait 1\npress attackBtn\nwait 1\n";
		g.Play("show winterFirstTimeText\npress winterFirstTimeCloseBtn\ngoto winterChest\nwait 0.1\nshow questInProgressText\npress questInProgressCloseBtn\n"
			+ "goto SnowmanA(Clone)\n" + hit + "goto SnowmanB(Clone)\n" + hit + "show coinsLabel\ngoto winterChest\nwait 0.1\npress takeCoinsBtn\nshow coinsLabel\n"
			+ "goto bossSpawn1\nwait 0.1\ngoto winterChest\nwait 0.1\nshow comeBackHours\nshow comeBackMinutes", Snow);
		Says(g, "show winterFirstTimeText", "winterFirstTimeText: Winter event");
		Says(g, "show questInProgressText", "questInProgressText: Defeat every snow boss first");
		Assert.Equal(new[] { 20, 720 }, Numbers(g, "coinsLabel"));
		Says(g, "show comeBackHours", "comeBackHours: 23");
		Says(g, "show comeBackMinutes", "comeBackMinutes: 59");
		Assert.Equal("1", Pref(g, "velnotia_mob_dead_SnowmanA"));
		g.Play("show SnowmanA(Clone)\ngoto winterChest\nwait 0.1\nshow chestRewardWindow", Snow); // killed bosses stay dead
		Says(g, "show SnowmanA(Clone)", "error: no active object");
		Says(g, "show chestRewardWindow", "error: no active object");
	}

	// ---- rules ----

	[Fact]
	public void TooFewCoinsBuyNothing()
	{
		var g = Saved("velnotia_rpgdata_coins", 250);
		g.Play("press shopBtn\npress claws\npress buyBtn\nshow shopMsg\nshow shopCoins\nshow clawsAura", Desert);
		Says(g, "show shopMsg", "shopMsg: Not enough coins");
		Says(g, "show shopCoins", "shopCoins: 250");
		Says(g, "show clawsAura", "error: no active object");
		Assert.Equal("", Pref(g, "is_purchased_store_claws"));
	}

	[Fact]
	public void WheelCooldownCountsDownFromTheSavedStreak()
	{
		var g = Saved("velnotia_free_spins", 0, "velnotia_rpgdata_coins", 500, "velnotia_spin_streak", Ago(25));
		g.Play("press wheelBtn\nwait 0.1\nshow spinBtnText\npress spinBtn\nshow cooldownTimer\nshow wheelBalance", Desert);
		Assert.Matches("spinBtnText: 01: 3[34]\n", g.Output);
		Assert.Matches("cooldownTimer: 01: 3[34]\n", g.Output);
		Says(g, "show wheelBalance", "wheelBalance: 500");
	}

	[Fact]
	public void WheelCooldownOverAllowsAPaidSpin()
	{
		var g = Saved("velnotia_free_spins", 0, "velnotia_rpgdata_coins", 500, "velnotia_spin_count", 10, "velnotia_spin_streak", Ago(130));
		g.Play("press wheelBtn\nwait 1\nshow spinBtnText\npress spinBtn\nshow wheelBalance", Desert);
		Says(g, "show spinBtnText", "spinBtnText: SPIN");
		Says(g, "show wheelBalance", "wheelBalance: 400");
	}

	[Fact]
	public void WheelWithoutCoinsOffersMoreOnce()
	{
		var g = Saved("velnotia_free_spins", 0, "velnotia_spin_last_time", Ago(60));
		g.Play("press wheelBtn\npress spinBtn\nshow moneyText\npress closeMoney\npress spinBtn\nshow moneyText\nshow freeSpins", Desert);
		Says(g, "press spinBtn\n> show moneyText", "moneyText: Not enough coins");
		Says(g, "press spinBtn\n> show moneyText", "error: no active object");
		Says(g, "show freeSpins", "freeSpins: 0");
	}

	[Fact]
	public void FreeSpinsRefillAfterEightHours()
	{
		var g = Saved("velnotia_free_spins", 0, "velnotia_spin_last_time", Ago(8 * 3600 + 60));
		g.Play("press wheelBtn\nshow freeSpins", Desert);
		Says(g, "show freeSpins", "freeSpins: 3");
	}

	[Fact]
	public void DailyRewardPaysDayOneOnceAndRestartsAfterTwoDays()
	{
		var g = new GameRun();
		g.Play("show coinsLabel", Home);
		Says(g, "show coinsLabel", "coinsLabel: 50");
		var late = Saved("opened_day_reward", 2, "reward_lst_time_checked", Ago(3 * 86400));
		late.Play("show coinsLabel", Home);
		Says(late, "show coinsLabel", "coinsLabel: 50");
		Assert.Equal("1", Pref(late, "opened_day_reward"));
	}

	[Fact]
	public void PerkPaysNothingBeforeAFullPeriod()
	{
		var g = Saved("perk_last_time_home_coins", Ago(40), "reward_lst_time_checked", Ago(3600));
		g.Play("wait 10.5\nshow coinsLabel", Home);
		Says(g, "show coinsLabel", "coinsLabel: 0");
	}

	[Fact]
	public void WinterEventComesBackAfter24Hours()
	{
		var g = Saved("velnotia_winter_event_firstime", 0, "velnotia_mob_dead_SnowmanA", 1, "velnotia_mob_dead_SnowmanB", 1, "velnotia_snowevent_lasttime", Ago(90 * 60));
		g.Play("show SnowmanA(Clone)\ngoto winterChest\nwait 0.1\nshow comeBackHours\nshow comeBackMinutes", Snow);
		Says(g, "show SnowmanA(Clone)", "error: no active object");
		Says(g, "show comeBackHours", "comeBackHours: 22");
		Says(g, "show comeBackMinutes", "comeBackMinutes: 29");
		var later = Saved("velnotia_winter_event_firstime", 0, "velnotia_mob_dead_SnowmanA", 1, "velnotia_mob_dead_SnowmanB", 1, "velnotia_snowevent_lasttime", Ago(25 * 3600));
		later.Play("show SnowmanB(Clone)", Snow);
		Says(later, "show SnowmanB(Clone)", "SnowmanB(Clone): pos");
		Assert.Equal("0", Pref(later, "velnotia_mob_dead_SnowmanA"));
	}
}
