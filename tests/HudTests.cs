/*
 * Checks the main menu, scene travel, HUD labels, settings, tutorial, pop-ups and scene props by
 * playing scripted GameRun sessions and reading back printed shows, prefs and raw output. Scripts
 * without a scene argument start at the menu. Prefs carry over between Play calls on the same
 * GameRun, which is how the rate prompt, the tutorial name and the level gate are checked across
 * runs. The closing rules check that the HUD rebinds cleanly on every scene load and that its
 * button rules follow grab state, level and energy.
 */
using System.Linq;
using Xunit;
using static GameRun;

/// <summary>Start, scenes, travel, HUD, settings, tutorial, pop-ups and world behaviours (jobs A1-A5, C1-C6), then the HUD's rules.</summary>
public class HudTests
{
	/// <summary>
	/// The desert runs use seed 3 here, so the sheep behind the player and the kill numbers match
	/// these checks.
	/// </summary>
	const string Desert = "--scene desert_scene --seed 3", Home = "--scene Home", Tutorial = "--scene Tutorial";

	// ---- jobs ----

	[Fact]
	public void A1_PlayGoesThroughLoadingIntoDesert()
	{
		var g = new GameRun();
		// The tip is absent on the menu, shows during loading, and is gone once the desert is up,
		// leaving a new player's HUD.
		g.Play("show tipText\npress play\nwait 0.5\nshow tipText\nwait 1\nshow tipText\nshow playerHpLabel\nshow playerManaLabel\nshow playerLevelLabel\nshow coinsLabel");
		g.Shown("tipText", Gone, "TipHuntKey", Gone);
		g.Shown("playerHpLabel", "100/100");
		g.Shown("playerManaLabel", "100/100");
		g.Shown("playerLevelLabel", "1");
		g.Shown("coinsLabel", "0");
		// Showing a tip advances the saved tip index from 0 to 1.
		Assert.Equal("1", g.Pref("tipCtrl_curTipIndex"));
	}

	[Fact]
	public void A2_SocialLinksLogAndOpenTheirUrlsAndExitQuits()
	{
		var g = new GameRun();
		g.Play("press facebook\npress twitter\npress vk\npress exit");
		// Each social button first logs its analytics event and then opens its page.
		Assert.Contains("> press facebook\nAnalytics: Fb\nOpenURL: https://www.facebook.com/ExampleStudio\n", g.Output);
		Assert.Contains("> press twitter\nAnalytics: Tw\nOpenURL: https://twitter.com/example_studio\n", g.Output);
		Assert.Contains("> press vk\nAnalytics: Vk\nOpenURL: https://vk.com/examplestudio\n", g.Output);
		Assert.Contains("> press exit\nApplication.Quit", g.Output);
	}

	[Fact]
	public void A3_RestartTheLocationThenBackToTheMenu()
	{
		var g = new GameRun();
		// Space drops the shown health to 90/100. The restart goes back through loading and brings
		// it back to 100/100 with the character window closed. The main menu button then returns
		// to the title.
		g.Play("key Space\nshow playerHpLabel\npress characterBtn\npress settingsBtn\npress restart\nwait 0.5\nshow tipText\nwait 1\nshow characterWindow\nshow playerHpLabel\nshow map\n" +
			"press characterBtn\npress settingsBtn\npress mainMenu\nwait 1.5\nshow title", Desert);
		g.Shown("playerHpLabel", "90/100", "100/100");
		g.Shown("tipText", "TipHuntKey");
		g.Shown("characterWindow", Gone);
		Assert.StartsWith("pos", g.Shows("map")[0]);
		g.Shown("title", "Animal Sim");
	}

	[Fact]
	public void A4_GatesAndTheLocationListTravelWinterNeedsLevelTen()
	{
		var g = new GameRun();
		// The home gate shows its button only while the player stands there. The winter gate asks
		// for level 10, and the message clears on leaving. At Home, the crossroads list offers
		// both locations, and picking winter at level 1 shows the same message.
		g.Play("goto gate\nshow takeToHomeBtn\ngoto meadow\nshow takeToHomeBtn\ngoto winterGate\nshow levelRequired\ngoto meadow\nshow levelRequired\n" +
			"goto gate\npress takeToHomeBtn\nwait 1.5\ngoto gate\nshow takeToDesertBtn\ngoto crossroads\nshow desertRow\nshow winterRow\npress winterRow\nshow levelRequired\npress desertRow\nwait 1.5\nshow map", Desert);
		g.Shown("takeToHomeBtn", "Go home", Gone);
		g.Shown("levelRequired", "Level 10 required", Gone, "Level 10 required");
		g.Shown("takeToDesertBtn", "To the desert");
		g.Shown("desertRow", "Desert");
		g.Shown("winterRow", "Winter");
		Assert.StartsWith("pos", g.Shows("map")[0]);

		g.SavePrefs("velnotia_rpgsys_lvlforobj_player", 10);
		// At level 10 winter is allowed. Travelling tries an interstitial ad first, which logs
		// that none is available.
		g.Play("goto crossroads\npress winterRow\nshow levelRequired\nwait 1.5\nshow map", Home);
		g.Shown("levelRequired", Gone);
		Assert.Contains("Ads: interstitial not available", g.Printed("wait 1.5")[0]);
		g.Shown("map", Gone); // the winter canvas leaves the game canvas's map hidden
	}

	[Fact]
	public void A5_HomeLoadsPlayerSettingsShowsHomeObjectsAndItsButtons()
	{
		var g = new GameRun();
		// Home keeps the map and quest panel hidden but shows its own actions and three buttons.
		g.Play("show homeActions\nshow map\nshow quests\nshow breedNewCubBtn\nshow layDownBtn\nshow sleepBtn", Home);
		Assert.StartsWith("pos", g.Shows("homeActions")[0]);
		g.Shown("map", Gone);
		g.Shown("quests", Gone);
		Assert.DoesNotContain(Gone, g.Shows("breedNewCubBtn").Concat(g.Shows("layDownBtn")).Concat(g.Shows("sleepBtn")));
	}

	[Fact]
	public void C1_HudLabelsFollowCoinsMeatXpStatsAndLevelUp()
	{
		var g = new GameRun().SavePrefs("velnotia_rpgdata_coins", 250, "velnotia_rpgdata_meat", 3);
		g.Play("show coinsLabel\nshow meatCountLabel\nshow x2Text\ngoto behindSheep\npress attackBtn\nwait 1\nshow coinsLabel\nshow playerPerCentXp\ndown eatEnemy\nwait 2.5\nup eatEnemy\nshow meatCountLabel\n" +
			"show highlighted\nkey Tab\nshow playerPerCentXp\nshow highlighted\npress characterBtn\nshow highlighted\nshow statsLeveLLabel\nshow totalExperience\nshow freePtsText\nshow healthStats\npress vitalityBtn\nshow freePtsText\nshow healthStats", Desert);
		g.Shown("coinsLabel", "250", "260");
		g.Shown("meatCountLabel", "3/10", "4/10");
		g.Shown("x2Text", Gone);
		g.Shown("playerPerCentXp", "20%", "0%");
		g.Shown("highlighted", Gone, "New points!", Gone);
		g.Shown("statsLeveLLabel", "2");
		g.Shown("totalExperience", "124"); // 20 for the kill, 5 for eating it, 99 for Tab
		g.Shown("freePtsText", "1", "0");
		g.Shown("healthStats", "100", "110");
	}

	[Fact]
	public void C2_SettingsAreSavedAndQualityAsksToRestart()
	{
		var g = new GameRun();
		// Quality starts on mid. Pressing high asks for a restart, and cancelling keeps mid
		// selected. Pressing high again and restarting applies it. The slider values survive the
		// restart.
		g.Play("press characterBtn\npress settingsBtn\nshow musicSlider\ntype musicSlider 0.3\ntype soundSlider 0.6\ntype sensitivitySlider 0.8\nshow mid\npress mid\nshow restartWindow\n" +
			"press high\nshow restartWindow\npress cancelRestart\nshow restartWindow\nshow mid\nshow high\npress high\npress restartNow\nwait 1.5\npress characterBtn\npress settingsBtn\n" +
			"show musicSlider\nshow soundSlider\nshow sensitivitySlider\nshow mid\nshow high", Desert);
		g.Shown("musicSlider", "1", "0.3");
		g.Shown("soundSlider", "0.6");
		g.Shown("sensitivitySlider", "0.8");
		g.Shown("restartWindow", Gone, "Restart to apply the new quality?", Gone);
		g.Shown("mid", "sprite pressed", "sprite pressed", "sprite normal");
		g.Shown("high", "sprite normal", "sprite pressed");
		// High quality is saved as 2.
		Assert.Equal("2", g.Pref("velnotia_rpgdata_quality"));
		Assert.Equal("0.3", g.Pref("velnotia_rpgdata_music"));
	}

	[Fact]
	public void C3_TutorialNameNoticeSavedNameAndAttackStep()
	{
		var g = new GameRun();
		// An empty name brings up a notice that disappears 1.5 s later. After a name is entered,
		// the attack step hint appears, and reaching the attack zone ends the step and hides the
		// tutorial.
		g.Play("wait 0.5\nshow topHint\npress ok\nshow nameNotice\nwait 1.5\nshow nameNotice\ntype nameInput Rex\npress ok\nshow namePanel\nwait 0.6\nshow bottomHint\ngoto attackZone\nshow bottomHint\nshow attackZone\nshow tutorialRoot", Tutorial);
		g.Shown("topHint", "TutorialNameKey");
		g.Shown("nameNotice", "Please enter a name", Gone);
		g.Shown("namePanel", Gone);
		g.Shown("bottomHint", "TutorialAttackKey", Gone);
		g.Shown("attackZone", Gone);
		g.Shown("tutorialRoot", Gone);
		// The tutorial name is saved and shown at Home in a later run.
		g.Play("show nameView", Home);
		g.Shown("nameView", "Rex");
	}

	[Fact]
	public void C4_RatePromptShowsUntilRatedAndOpensTheStore()
	{
		var g = new GameRun();
		// The first menu visit shows the prompt and logs it. "Later" leaves the prompt to come
		// back next time.
		g.Play("show rateText\npress later");
		Assert.Contains("Analytics: RateWindowShown", g.Output);
		// Rating opens the store and hides the prompt, and the third run never shows it again.
		g.Play("show rateText\npress rate\nshow rateText");
		g.Shown("rateText", "Do you like the game? Rate it!", Gone);
		Assert.Contains("> press rate\nAnalytics: RateGame\nOpenURL: market://details?id=com.velnotia.animalsim", g.Output);
		g.Play("show rateText");
		g.Shown("rateText", Gone);
	}

	[Fact]
	public void C5_OutOfFoodOffersTheVideoAndOutOfMoneyOpensTheShop()
	{
		var g = new GameRun();
		// With no meat, the food pop-up offers a reward video that is not available. With no
		// coins, the money pop-up leads to the shop, which hides the coin label.
		g.Play("press meatIcon\nshow foodText\npress freeFood\npress closeFood\nshow foodText\npress coinsIcon\nshow moneyText\npress toShop\nshow moneyText\nshow coinsLabel\nshow Shop", Desert);
		g.Shown("foodText", "Out of meat! Watch a video for free food?", Gone);
		Assert.Contains("Reward video not available", g.Printed("press freeFood")[0]);
		g.Shown("moneyText", "Not enough coins! Get more in the shop?", Gone);
		g.Shown("coinsLabel", Gone);
		Assert.NotEqual(Gone, g.Shows("Shop")[0]);
	}

	[Fact]
	public void C6_DoorPreviewCameraDecorationsAndTriggerZone()
	{
		var g = new GameRun();
		// Standing at the door for 1 s opens both leaves to about 50-something degrees. Holding
		// turn for 1 s spins the preview, which then stays still. A 48 px mouse drag tilts the
		// drag camera. The leaf fades away within 5 s, and the trigger zone's button exists only
		// inside the zone.
		g.Play("show leaf\ngoto door\nwait 1\nshow doorRight\nshow doorLeft\ndown turnBtn\nwait 1\nup turnBtn\nshow preview\nwait 1\nshow preview\n" +
			"mouse 100 100\nmouse down\nmouse 100 148\nmouse up\nshow dragCam\nshow windmill\nshow cloud\nwait 5\nshow leaf\n" +
			"goto zone\nshow actionBtn\npress actionBtn\ngoto meadow\nshow actionBtn", Desert);
		Assert.Matches(@"rot \(0\.0, 5\d\.\d, 0\.0\)", g.Shows("doorRight")[0]);
		Assert.Equal(g.Shows("doorRight")[0], g.Shows("doorLeft")[0]); // a positive left angle swings like the right door
		var turned = g.Shows("preview");
		Assert.Equal(turned[0], turned[1]);
		Assert.Contains("rot (0.0, 91.8, 0.0)", turned[0]);
		// A 350 degree pitch is the same as tilting 10 degrees the other way.
		Assert.Contains("rot (350.0, 0.0, 0.0)", g.Shows("dragCam")[0]);
		Assert.DoesNotContain("rot (0.0, 0.0, 0.0)", g.Shows("windmill")[0]);
		Assert.DoesNotContain("pos (0.0, 0.0, 0.0)", g.Shows("cloud")[0]);
		g.Shown("leaf", "pos (0.0, 0.0, 0.0) rot (0.0, 0.0, 0.0) alpha 1", Gone);
		g.Shown("actionBtn", "Act", Gone);
		Assert.Contains("Taking user to town....", g.Printed("press actionBtn")[0]);
	}

	// ---- rules ----

	[Fact]
	public void TheTutorialCanvasLeavesTheMeatCounterAlone()
	{
		var g = new GameRun().SavePrefs("velnotia_rpgdata_meat", 3);
		g.Play("show meatCountLabel", Tutorial);
		// The tutorial leaves the meat counter empty even though 3 meat are saved.
		g.Shown("meatCountLabel", "");
	}

	[Fact]
	public void EveryLoadedHudSubscribesAnewAndTearsDownWithoutErrors()
	{
		var g = new GameRun();
		// The HUD is loaded four times (desert, home, desert, then menu). If an earlier load's
		// subscriptions stayed active, the sheep kill would be counted more than once or throw on
		// the way back to the menu.
		g.Play("press play\nwait 1.5\ngoto gate\npress takeToHomeBtn\nwait 1.5\ngoto gate\npress takeToDesertBtn\nwait 1.5\nshow coinsLabel\ngoto behindSheep\npress attackBtn\nwait 1\n" +
			"show coinsLabel\nshow playerPerCentXp\npress characterBtn\nshow totalExperience\npress settingsBtn\npress mainMenu\nwait 1.5\nshow title");
		var coins = g.Numbers("coinsLabel");
		// The coins before the kill are whatever the run had reached, so only the +10 from the
		// kill is checked.
		Assert.Equal(coins[0] + 10, coins[1]);
		g.Shown("playerPerCentXp", "20%");
		g.Shown("totalExperience", "20");
		g.Shown("title", "Animal Sim");
		Assert.DoesNotContain("Exception", g.Output);
	}

	[Fact]
	public void GrabbingDisablesTheRuleButtonsAndDroppingRestoresThem()
	{
		var g = new GameRun();
		// While an animal is grabbed, the run and shield buttons are inactive and pressing shield
		// spends no mana. After the drop they return, and the shield costs 20 mana.
		g.Play("goto behindSheep\npress attackBtn\nwait 1\npress GrabButton\nwait 1\nshow runBtn\nshow shieldBtn\npress shieldBtn\nshow playerManaLabel\n" +
			"press GrabButton\nwait 1\nshow runBtn\nshow shieldBtn\nshow powerUpBtn\npress shieldBtn\nshow playerManaLabel", Desert);
		g.Shown("runBtn", "sprite inactiveSprite", "sprite activeSprite");
		g.Shown("shieldBtn", "sprite inactiveSprite", "sprite activeSprite");
		g.Shown("powerUpBtn", "sprite inactiveSprite"); // level 1 of 5: stays locked
		g.Shown("playerManaLabel", "100/100", "80/100");
	}

	[Fact]
	public void PowerUpRuleStillFollowsEnergyAfterItsButtonsWereHidden()
	{
		var g = new GameRun().SavePrefs("velnotia_rpgsys_lvlforobj_player", 5);
		// Level 5 unlocks the power-up button. The shop hides it, and after 21 s of running,
		// energy falls to 16/100, a drop of 84, and the rule still marks the button inactive.
		g.Play("show powerUpBtn\npress coinsIcon\npress toShop\nshow powerUpBtn\npress shopCloseBtn\npress runBtn\nstick 0 1\nwait 21\nshow playerManaLabel\nshow powerUpBtn", Desert);
		g.Shown("powerUpBtn", "sprite activeSprite", Gone, "sprite inactiveSprite");
		g.Shown("playerManaLabel", "16/100");
	}
}
