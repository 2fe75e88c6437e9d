/*
 * Each test seeds saved prefs with GameRun.SavePrefs and plays a newline-separated script of
 * press, show, wait, goto and key steps in the scene named by a command-line argument. It then
 * checks the printed shows, the console output and the prefs left behind. Shown matches each show
 * of one name in order, and Gone is the value expected when the named object is hidden or absent.
 * The tests expect Pref to give an empty string for a key never written. A second Play on the same
 * GameRun starts over from the prefs the first one left, which is how keeping values across
 * restarts is checked.
 */
using System.Linq;
using Xunit;
using static GameRun;

/// <summary>Store, wheel, daily reward, perks, badges, skins, home objects and the winter event (jobs D1-D11).</summary>
public class EconomyTests
{
	/// <summary>
	/// Scene arguments: the desert scene holds the shop, wheel, skins and family windows, Home
	/// holds the daily reward, perks and home objects, and snowscene holds the winter event.
	/// </summary>
	const string Desert = "--scene desert_scene", Home = "--scene Home", Snow = "--scene snowscene";
	/// <summary>
	/// One spin presses the button, waits 4.2 s, then reads the win, so Numbers("winCoins") gets
	/// one entry per Spin in a script.
	/// </summary>
	const string Spin = "press spinBtn\nwait 4.2\nshow winCoins\n";

	// ---- jobs ----

	[Fact]
	public void D1_ShopShowsPricesAndDescriptions()
	{
		var g = new GameRun();
		g.Play("press shopBtn\npress claws\nshow shopPrice\nshow shopMoreDescription\npress tabPotions\npress healthPotion\nshow shopPrice\nshow shopDescription\n"
			+ "press tabCoins\npress coins1000\nshow shopPrice\npress coins3000\nshow shopPrice\npress shopCloseBtn\nshow shopPrice", Desert);
		// In show order: claws 300, health potion 50, the two coin packs in dollars, then Gone
		// once the shop is closed.
		g.Shown("shopPrice", "300", "50", "$ 1.99", "$ 4.99", Gone);
		Assert.Equal("shopMoreDescription: Attack: 15\nCrit chance: 10%\n", g.Printed("show shopMoreDescription")[0]);
		g.Shown("shopDescription", "Restores health");
	}

	[Fact]
	public void D2_WeaponBoughtWithCoinsStaysEquipped()
	{
		var g = new GameRun().SavePrefs("velnotia_rpgdata_coins", 500);
		g.Play("show clawsAura\npress shopBtn\npress claws\npress buyBtn\nshow shopMsg\nshow shopCoins\nshow clawsAura\nshow defaultAura\npress shopCloseBtn\n"
			+ "press characterBtn\npress settingsBtn\npress restart\nwait 3\nshow clawsAura\npress shopBtn\npress claws\nshow shopPrice", Desert);
		g.Shown("shopMsg", "Item bought");
		// The claws cost 300 (see D1), so 500 - 300 = 200.
		g.Shown("shopCoins", "200");
		g.Shown("defaultAura", Gone);
		// Three shows: before buying, after buying and after the restart; the middle one is not
		// checked.
		var aura = g.Shows("clawsAura");
		Assert.Equal(Gone, aura[0]);
		Assert.StartsWith("pos", aura[2]); // after the restart
		g.Shown("shopPrice", Gone); // owned: Use instead of Buy
		Assert.Equal("Claws", g.Pref("velnotia_rpgdata_weapon"));
	}

	[Fact]
	public void D3_PotionsBoughtWithCoins()
	{
		var g = new GameRun().SavePrefs("velnotia_rpgdata_coins", 500);
		g.Play("press shopBtn\npress tabPotions\npress healthPotion\npress buyBtn\npress buyBtn\npress manaPotion\npress buyBtn\nshow shopCoins", Desert);
		// Two health potions at 50 cost 100, so spending 150 of 500 means the mana potion also
		// costs 50.
		g.Shown("shopCoins", "350");
		Assert.Equal("2", g.Pref("velnotia_rpgdata_potion_health"));
		Assert.Equal("1", g.Pref("velnotia_rpgdata_potion_mana"));
	}

	[Fact]
	public void D4_CoinPackIsNeverPaidByTheBillingStandIn()
	{
		var g = new GameRun();
		g.Play("press shopBtn\npress tabCoins\npress coins1000\npress buyBtn\nwait 2\nshow shopCoins", Desert);
		// 199 is the $1.99 pack in cents; the purchase never pays out, so the balance stays 0 and
		// the coins key is never written.
		Assert.Contains("PurchaseProduct price: 199", g.Output);
		g.Shown("shopCoins", "0");
		Assert.Equal("", g.Pref("velnotia_rpgdata_coins"));
	}

	[Fact]
	public void D5_WheelFreeSpinsPaidSpinsThenCooldown()
	{
		var g = new GameRun().SavePrefs("velnotia_rpgdata_coins", 1000);
		// Three free spins, the free-spins-over notice, then four paid spins at 100 each: seven
		// wins in all and 400 coins paid.
		g.Play("press wheelBtn\nshow freeSpins\nshow spinPrice\n" + Spin + Spin + Spin + "wait 1\nshow noFreeSpinsText\npress noFreeSpinsCloseBtn\nshow spinPrice\n"
			+ Spin + Spin + Spin + Spin + "show wheelBalance\nshow cooldownTimer\npress skipVideoBtn\nshow spinBtnText\npress spinBtn\nshow cooldownTimer", Desert);
		g.Shown("freeSpins", "3");
		g.Shown("spinPrice", "Free", "100");
		g.Shown("noFreeSpinsText", "Free spins are over. Next free spins in 8 hours");
		var wins = g.Numbers("winCoins");
		Assert.Equal(7, wins.Length);
		Assert.True(wins[3] >= 75); // the first paid spin is a lucky one
		// For example, wins summing to 500 give 1000 - 400 + 500 = 1100.
		g.Shown("wheelBalance", (1000 - 400 + wins.Sum()).ToString());
		Assert.All(g.Shows("cooldownTimer").Concat(g.Shows("spinBtnText")), shown => Assert.Matches("^01: 5\\d$", shown)); // two minutes from the fifth spin
		Assert.Contains("Reward video not available", g.Output);
		Assert.Equal("7", g.Pref("velnotia_spin_count"));
		Assert.NotEqual("", g.Pref("velnotia_spin_last_time")); // the free-spin refill clock starts on the first visit
	}

	[Fact]
	public void D6_DailyRewardFollowsTheStreakByRealTime()
	{
		// Day 1 was claimed 30 hours ago, which counts as the next day, so entering Home pays day
		// 2 (100 coins) and moves the streak to 2.
		var g = new GameRun().SavePrefs("opened_day_reward", 1, "reward_lst_time_checked", Ago(30 * 3600));
		g.Play("show day2Coins\nshow coinsLabel\npress dailyRewardCloseBtn", Home);
		g.Shown("day2Coins", "100");
		g.Shown("coinsLabel", "100");
		Assert.Equal("2", g.Pref("opened_day_reward"));
		g.Play("show coinsLabel\nshow day1Coins", Home); // the same day again: nothing more
		g.Shown("coinsLabel", "100");
		g.Shown("day1Coins", Gone);
	}

	[Fact]
	public void D7_PerkPaysEveryFullPeriodAlsoWhileClosed()
	{
		// The perk clock is set 280 s back; the daily-reward time, an hour old, keeps that reward
		// from adding coins (compare the last daily-reward case).
		var g = new GameRun().SavePrefs("perk_last_time_home_coins", Ago(280), "reward_lst_time_checked", Ago(3600));
		// Worked: after about 10 s the perk clock reads about 290 s, which holds four full 60 s
		// periods at one coin each; at 9.5 s no check has run yet, so the label reads 0.
		g.Play("wait 9.5\nshow coinsLabel\nwait 1\nshow coinsLabel", Home);
		g.Shown("coinsLabel", "0", "4"); // the manager looks every 10 s: 280 s are 4 full minutes (not 5)
	}

	[Fact]
	public void D8_BadgeGrantedOnceAtLevel50()
	{
		// Level 49 with a million XP: after the first Tab the badge window shows and 500 coins
		// arrive. The second Tab must not pay again, so both coinsLabel shows read 500.
		var g = new GameRun().SavePrefs("velnotia_rpgsys_lvlforobj_player", 49, "velnotia_rpgsys_xpforobj_player", 1000000);
		g.Play("key Tab\nshow badgeMainText\nshow badgeDescriptionText\nshow coinsLabel\npress badgeCloseBtn\nkey Tab\nwait 0.1\nshow coinsLabel\n"
			+ "press achievementsBtn\npress badge50Icon\nshow achDone\nshow achRewardCoins", Desert);
		g.Shown("badgeMainText", "BadgeMissionCompleteKey");
		g.Shown("badgeDescriptionText", "Badge50TitleKey");
		g.Shown("coinsLabel", "500", "500");
		g.Shown("achDone", "UnlockedKey");
		g.Shown("achRewardCoins", "500");
		// Only the level-50 flag is written; the level-100 flag stays empty.
		Assert.Equal("1", g.Pref("velnotia_rpgdata_reached50"));
		Assert.Equal("", g.Pref("velnotia_rpgdata_reached100"));
	}

	[Fact]
	public void D9_PlayerAndCubSkinsBoughtAndKept()
	{
		// 700 coins and one saved cub, id 0, named Tiny.
		var g = new GameRun().SavePrefs("velnotia_rpgdata_coins", 700, "velnotia_cub_counter", 1, "velnotia_cub_ids", "0;", "velnotia_name0", "Tiny");
		g.Play("press skinsBtn\nshow skin0\nshow priceForSkin\npress skin1\nshow priceForSkin\npress BuyButtonSkin\nshow coinsLabel\nshow BuyButtonSkin\nshow PlayerBody\n"
			+ "press skin2\nshow priceForSkin\npress BuyButtonSkin\nshow SkinMoneyNotificatorText\npress skinCloseBtn", Desert);
		g.Shown("skin0", "sprite Pressed");
		g.Shown("priceForSkin", Gone, "300", "600"); // an owned skin has no price
		// Skin 1 costs 300, so 700 - 300 = 400, which is too little for skin 2 at 600.
		g.Shown("coinsLabel", "400");
		Assert.EndsWith("material skin_snow", g.Shows("PlayerBody")[0]); // worn by the model
		g.Shown("BuyButtonSkin", Gone);
		g.Shown("SkinMoneyNotificatorText", "Not enough coins");
		// In the second run the family window is in hunting mode, where the cub's skins can be
		// bought; cub skin 1 at 300 takes the 400 down to 100.
		g.Play("press skinsBtn\nshow skin1\npress skinCloseBtn\npress familyBtn\npress huntToggle\npress cubItem(Clone)\nshow cubSkin0\npress cubSkin1\nshow CubpriceForSkin\npress CubBuyButtonSkin\nshow coinsLabel\nshow CubBody", Desert);
		g.Shown("skin1", "sprite Pressed"); // the next start wears the bought skin
		g.Shown("cubSkin0", "sprite Pressed"); // the cub's saved skin is marked when its window opens
		g.Shown("CubpriceForSkin", "300");
		g.Shown("coinsLabel", "100");
		Assert.EndsWith("material skin_snow", g.Shows("CubBody")[0]);
		// Skin choices are saved per owner: one key for the player and one for cub 0.
		Assert.Equal("1", g.Pref("velnotia_skin_current_player"));
		Assert.Equal("1", g.Pref("velnotia_skin_current_0")); // cub 0
	}

	[Fact]
	public void D10_HomeObjectsBoughtWithCoins()
	{
		// 2000 coins; the hour-old daily-reward time keeps the daily reward from changing the
		// balance.
		var g = new GameRun().SavePrefs("velnotia_rpgdata_coins", 2000, "reward_lst_time_checked", Ago(3600));
		g.Play("goto homeLake\nwait 0.1\nshow drinkWater\npress characterBtn\nshow attackStats\npress closeWindow\nshow statue\npress statueInfoBtn\nshow itemTitle\nshow itemPrice\n"
			+ "press infoBuyBtn\nshow cutSceneText\nshow coinsLabel\nshow statue\npress characterBtn\nshow attackStats\npress closeWindow\ngoto statue\n"
			+ "press lagunaInfoBtn\npress infoBuyBtn\ngoto homeLake\nwait 0.1\nshow drinkWater\npress trailerInfoBtn\npress infoBuyBtn\nshow coinsLabel\nshow moneyText", Home);
		var drink = g.Shows("drinkWater");
		Assert.Equal(Gone, drink[0]);
		Assert.StartsWith("pos", drink[1]);
		var statue = g.Shows("statue");
		Assert.Equal(Gone, statue[0]);
		Assert.StartsWith("pos", statue[1]);
		g.Shown("itemTitle", "StatueName");
		g.Shown("itemPrice", "1000");
		var attack = g.Numbers("attackStats");
		// Buying the statue adds 5 to attack.
		Assert.Equal(attack[0] + 5, attack[1]);
		g.Shown("cutSceneText", "StatueInfoKey1");
		g.Shown("coinsLabel", "1000", "200"); // the trailer (1500) is too dear: the out-of-money pop-up
		Assert.StartsWith("Not enough coins", g.Shows("moneyText")[0]);
		// The statue takes 2000 to 1000 and the laguna takes it to 200, so the laguna costs 800;
		// both are saved as owned.
		Assert.Equal("1", g.Pref("velnotia_rpgdata_statue"));
		Assert.Equal("1", g.Pref("velnotia_rpgdata_laguna"));
	}

	[Fact]
	public void D11_WinterBossesUnlockTheChest()
	{
		var g = new GameRun();
		// Two attacks a second apart, played at each boss.
		string hit = "press attackBtn\nwait 1\npress attackBtn\nwait 1\n";
		g.Play("show winterFirstTimeText\npress winterFirstTimeCloseBtn\ngoto winterChest\nwait 0.1\nshow questInProgressText\npress questInProgressCloseBtn\n"
			+ "goto SnowmanA(Clone)\n" + hit + "goto SnowmanB(Clone)\n" + hit + "show coinsLabel\ngoto winterChest\nwait 0.1\npress takeCoinsBtn\nshow coinsLabel\n"
			+ "goto bossSpawn1\nwait 0.1\ngoto winterChest\nwait 0.1\nshow comeBackHours\nshow comeBackMinutes", Snow);
		g.Shown("winterFirstTimeText", "Winter event: defeat the snow bosses, then open the chest");
		g.Shown("questInProgressText", "Defeat every snow boss first");
		// 20 coins after both bosses, then 720 after the chest, so the chest pays 700.
		g.Shown("coinsLabel", "20", "720");
		// 23 h 59 min left of the 24-hour wait that began when the coins were taken.
		g.Shown("comeBackHours", "23");
		g.Shown("comeBackMinutes", "59");
		// Each killed boss is saved under its own key.
		Assert.Equal("1", g.Pref("velnotia_mob_dead_SnowmanA"));
		g.Play("show SnowmanA(Clone)\ngoto winterChest\nwait 0.1\nshow chestRewardWindow", Snow); // killed bosses stay dead
		g.Shown("SnowmanA(Clone)", Gone);
		g.Shown("chestRewardWindow", Gone);
	}

	// ---- rules ----

	[Fact]
	public void TooFewCoinsBuyNothing()
	{
		// 250 coins, 50 short of the claws at 300.
		var g = new GameRun().SavePrefs("velnotia_rpgdata_coins", 250);
		g.Play("press shopBtn\npress claws\npress buyBtn\nshow shopMsg\nshow shopCoins\nshow clawsAura", Desert);
		g.Shown("shopMsg", "Not enough coins");
		g.Shown("shopCoins", "250");
		g.Shown("clawsAura", Gone);
		// The claws' purchase flag is never written.
		Assert.Equal("", g.Pref("is_purchased_store_claws"));
	}

	[Fact]
	public void CubSkinsNeedTheCubInTheLocation()
	{
		var g = new GameRun().SavePrefs("velnotia_rpgdata_coins", 700, "velnotia_cub_counter", 1, "velnotia_cub_ids", "0;", "velnotia_name0", "Tiny");
		g.Play("press familyBtn\npress cubItem(Clone)\npress cubSkin1\nshow CubpriceForSkin\nshow coinsLabel", Desert); // not hunting with the family
		// A press on a cub skin away from the hunt must not throw, and it buys nothing.
		Assert.DoesNotContain("Exception", g.Output);
		g.Shown("CubpriceForSkin", Gone);
		g.Shown("coinsLabel", "700");
	}

	[Fact]
	public void WheelCooldownRunsTwoMinutesFromTheSavedStreak()
	{
		// No free spins, and a spin streak 25 s old, inside the two-minute cooldown.
		var g = new GameRun().SavePrefs("velnotia_free_spins", 0, "velnotia_rpgdata_coins", 500, "velnotia_spin_streak", Ago(25));
		g.Play("press wheelBtn\nwait 0.1\nshow spinBtnText\npress spinBtn\nshow cooldownTimer\nshow wheelBalance", Desert);
		Assert.Matches("^01: [23]\\d$", g.Shows("spinBtnText")[0]); // 1:35 left, less the run's own time
		Assert.Matches("^01: [23]\\d$", g.Shows("cooldownTimer")[0]);
		// A spin pressed during the cooldown costs nothing.
		g.Shown("wheelBalance", "500");
		// A streak 130 s old is past the 120 s cooldown, so the button reads SPIN and a paid spin
		// takes 100 of the 500.
		g.SavePrefs("velnotia_free_spins", 0, "velnotia_rpgdata_coins", 500, "velnotia_spin_count", 10, "velnotia_spin_streak", Ago(130));
		g.Play("press wheelBtn\nwait 1\nshow spinBtnText\npress spinBtn\nshow wheelBalance", Desert);
		g.Shown("spinBtnText", "SPIN");
		g.Shown("wheelBalance", "400");
	}

	[Fact]
	public void FreeSpinsRefillAfterEightHoursAndWithoutCoinsTheMoneyPopUpShowsOnce()
	{
		// No free spins, no coins, and the last refill an hour ago, well short of eight hours.
		var g = new GameRun().SavePrefs("velnotia_free_spins", 0, "velnotia_spin_last_time", Ago(3600));
		g.Play("press wheelBtn\npress spinBtn\nshow moneyText\npress closeMoney\npress spinBtn\nshow moneyText\nshow freeSpins", Desert);
		Assert.StartsWith("Not enough coins", g.Shows("moneyText")[0]);
		// The second press, after the pop-up is closed, does not show it again.
		Assert.Equal(Gone, g.Shows("moneyText")[1]);
		g.Shown("freeSpins", "0");
		// Eight hours and a minute since the refill brings the free spins back to 3.
		g.SavePrefs("velnotia_free_spins", 0, "velnotia_spin_last_time", Ago(8 * 3600 + 60));
		g.Play("press wheelBtn\nshow freeSpins", Desert);
		g.Shown("freeSpins", "3");
	}

	[Fact]
	public void DailyRewardPaysDayOneOnceAndRestartsAfterTwoDays()
	{
		// With fresh prefs, the first Home visit pays day 1, which is 50 coins.
		var g = new GameRun();
		g.Play("show coinsLabel", Home);
		g.Shown("coinsLabel", "50");
		// The streak is at day 2 but the last claim was three days ago, so the streak restarts at
		// day 1 and pays 50.
		g.SavePrefs("opened_day_reward", 2, "reward_lst_time_checked", Ago(3 * 86400));
		g.Play("show coinsLabel", Home);
		g.Shown("coinsLabel", "50");
		Assert.Equal("1", g.Pref("opened_day_reward"));
		g.SavePrefs("opened_day_reward", 0, "reward_lst_time_checked", Ago(3600)); // day 3 was claimed an hour ago
		g.Play("show coinsLabel", Home);
		// Nothing is paid when the last claim was only an hour ago.
		g.Shown("coinsLabel", "0");
	}

	[Fact]
	public void WinterEventComesBackAfter24Hours()
	{
		// Both snowmen are saved dead and the event last ran 25 hours ago, past the 24-hour wait.
		var g = new GameRun().SavePrefs("velnotia_winter_event_firstime", 0, "velnotia_mob_dead_SnowmanA", 1, "velnotia_mob_dead_SnowmanB", 1, "velnotia_snowevent_lasttime", Ago(25 * 3600));
		g.Play("show SnowmanB(Clone)", Snow);
		Assert.StartsWith("pos", g.Shows("SnowmanB(Clone)")[0]);
		// The dead flags are reset to 0 and the bosses appear again.
		Assert.Equal("0", g.Pref("velnotia_mob_dead_SnowmanA"));
	}
}
