using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Start, scenes, travel, HUD, settings, tutorial, pop-ups and world behaviours (jobs A1-A5, C1-C6), then the HUD's rules.</summary>
public class HudTests
{
	const string Desert = "--scene desert_scene --seed 3", Home = "--scene Home", Tutorial = "--scene Tutorial", Snow = "--scene snowscene";

	/// <summary>A new player whose prefs file holds these int keys (JSON members, ' for ").</summary>
	static GameRun Saved(string ints = "")
	{
		var g = new GameRun();
		File.WriteAllText(Path.Combine(g.DataDir, "playerprefs.json"), ("{'ints': {" + ints + "}}").Replace("'", "\""));
		return g;
	}

	/// <summary>Every reply to `show name` in the last run, in order.</summary>
	static string[] Shows(GameRun g, string name)
	{
		return Regex.Matches(g.Output, "> show " + Regex.Escape(name) + "\n([^\n]*)\n").Select(m => m.Groups[1].Value).ToArray();
	}

	static void Shown(GameRun g, string name, params string[] replies)
	{
		Assert.Equal(replies, Shows(g, name).Select(s => s.StartsWith("error") ? s : s.Substring(name.Length + 2)));
	}

	const string Gone = "error: no active object";

	static string Pref(GameRun g, string key)
	{
		var m = Regex.Match(File.ReadAllText(Path.Combine(g.DataDir, "playerprefs.json")), "\"" + key + "\": ([\\d.]+)");
		return m.Success ? m.Groups[1].Value : "";
	}

	// ---- jobs ----

	[Fact]
	public void A1_PlayGoesThroughLoadingIntoDesert()
	{
		var g = new GameRun();
		g.Play("show tipText\npress play\nwait 0.5\nshow tipText\nwait 1\nshow tipText\nshow playerHpLabel\nshow playerManaLabel\nshow playerLevelLabel\nshow coinsLabel");
		Shown(g, "tipText", Gone + " tipText", "TipHuntKey", Gone + " tipText");
		Shown(g, "playerHpLabel", "100/100");
		Shown(g, "playerManaLabel", "100/100");
		Shown(g, "playerLevelLabel", "1");
		Shown(g, "coinsLabel", "0");
		Assert.Equal("1", Pref(g, "tipCtrl_curTipIndex"));
	}

	[Fact]
	public void A2_SocialLinksLogAndOpenTheirUrlsAndExitQuits()
	{
		var g = new GameRun();
		g.Play("press facebook\npress twitter\npress vk\npress exit\nshow title");
		Assert.Contains("> press facebook\nAnalytics: Fb\nOpenURL: https://www.facebook.com/ExampleStudio\n", g.Output);
		Assert.Contains("> press twitter\nAnalytics: Tw\nOpenURL: https://twitter.com/example_studio\n", g.Output);
		Assert.Contains("> press vk\nAnalytics: Vk\nOpenURL: https://vk.com/examplestudio\n", g.Output);
		Assert.Contains("> press exit\nApplication.Quit", g.Output);
		Assert.DoesNotContain("> show title", g.Output);
	}

	[Fact]
	public void A3_RestartTheLocationThenBackToTheMenu()
	{
		var g = new GameRun();
		g.Play("key Space\nshow playerHpLabel\npress characterBtn\npress settingsBtn\npress restart\nwait 0.5\nshow tipText\nwait 1\nshow characterWindow\nshow playerHpLabel\nshow map\n" +
			"press characterBtn\npress settingsBtn\npress mainMenu\nwait 1.5\nshow title", Desert);
		Shown(g, "playerHpLabel", "90/100", "100/100");
		Shown(g, "tipText", "TipHuntKey");
		Shown(g, "characterWindow", Gone + " characterWindow");
		Assert.StartsWith("map: pos", Shows(g, "map")[0]);
		Shown(g, "title", "Animal Sim");
	}

	[Fact]
	public void A4_GatesAndTheLocationListTravelWinterNeedsLevelTen()
	{
		var g = new GameRun();
		g.Play("goto gate\nshow takeToHomeBtn\ngoto meadow\nshow takeToHomeBtn\ngoto winterGate\nshow levelRequired\ngoto meadow\nshow levelRequired\n" +
			"goto gate\npress takeToHomeBtn\nwait 1.5\ngoto gate\nshow takeToDesertBtn\ngoto crossroads\nshow desertRow\nshow winterRow\npress winterRow\nshow levelRequired\npress desertRow\nwait 1.5\nshow map", Desert);
		Shown(g, "takeToHomeBtn", "Go home", Gone + " takeToHomeBtn");
		Shown(g, "levelRequired", "Level 10 required", Gone + " levelRequired", "Level 10 required");
		Shown(g, "takeToDesertBtn", "To the desert");
		Shown(g, "desertRow", "Desert");
		Shown(g, "winterRow", "Winter");
		Assert.StartsWith("map: pos", Shows(g, "map")[0]);

		var w = Saved("'velnotia_rpgsys_lvlforobj_player': 10");
		w.Play("goto crossroads\npress winterRow\nshow levelRequired\nwait 1.5\nshow map\nshow playerLevelLabel", Home);
		Shown(w, "levelRequired", Gone + " levelRequired");
		Assert.Contains("Ads: interstitial not available", w.After("wait 1.5"));
		Shown(w, "map", Gone + " map"); // the winter canvas leaves the game canvas's map hidden
		Shown(w, "playerLevelLabel", "10");
	}

	[Fact]
	public void A5_HomeLoadsPlayerSettingsShowsHomeObjectsAndItsButtons()
	{
		var g = Saved("'velnotia_rpgdata_coins': 5");
		g.Play("show nameView\nshow homeActions\nshow map\nshow quests\nshow breedNewCubBtn\nshow layDownBtn\nshow sleepBtn", Home);
		Shown(g, "nameView", "");
		Assert.StartsWith("homeActions: pos", Shows(g, "homeActions")[0]);
		Shown(g, "map", Gone + " map");
		Shown(g, "quests", Gone + " quests");
		Assert.DoesNotContain(Gone, string.Join("\n", Shows(g, "breedNewCubBtn").Concat(Shows(g, "layDownBtn")).Concat(Shows(g, "sleepBtn"))));
	}

	[Fact]
	public void C1_HudLabelsFollowCoinsMeatXpStatsAndLevelUp()
	{
		var g = Saved("'velnotia_rpgdata_coins': 250, 'velnotia_rpgdata_meat': 3");
		g.Play("show coinsLabel\nshow meatCountLabel\nshow x2Text\ngoto behindSheep\npress attackBtn\nwait 1\nshow coinsLabel\nshow playerPerCentXp\ndown eatEnemy\nwait 2.5\nup eatEnemy\nshow meatCountLabel\n" +
			"show highlighted\nkey Tab\nshow playerPerCentXp\nshow highlighted\npress characterBtn\nshow highlighted\nshow statsLeveLLabel\nshow totalExperience\nshow freePtsText\nshow healthStats\npress vitalityBtn\nshow freePtsText\nshow healthStats", Desert);
		Shown(g, "coinsLabel", "250", "260");
		Shown(g, "meatCountLabel", "3/10", "4/10");
		Shown(g, "x2Text", Gone + " x2Text");
		Shown(g, "playerPerCentXp", "20%", "0%");
		Shown(g, "highlighted", Gone + " highlighted", "New points!", Gone + " highlighted");
		Shown(g, "statsLeveLLabel", "2");
		Shown(g, "totalExperience", "124"); // 20 for the kill, 5 for eating it, 99 for Tab
		Shown(g, "freePtsText", "1", "0");
		Shown(g, "healthStats", "100", "110");
	}

	[Fact]
	public void C2_SettingsAreSavedAndQualityAsksToRestart()
	{
		var g = new GameRun();
		g.Play("press characterBtn\npress settingsBtn\nshow musicSlider\ntype musicSlider 0.3\ntype soundSlider 0.6\ntype sensitivitySlider 0.8\nshow mid\npress mid\nshow restartWindow\n" +
			"press high\nshow restartWindow\npress cancelRestart\nshow restartWindow\nshow mid\nshow high\npress high\npress restartNow\nwait 1.5\npress characterBtn\npress settingsBtn\n" +
			"show musicSlider\nshow soundSlider\nshow sensitivitySlider\nshow mid\nshow high", Desert);
		Shown(g, "musicSlider", "1", "0.3");
		Shown(g, "soundSlider", "0.6");
		Shown(g, "sensitivitySlider", "0.8");
		Shown(g, "restartWindow", Gone + " restartWindow", "Restart to apply the new quality?", Gone + " restartWindow");
		Shown(g, "mid", "sprite pressed", "sprite pressed", "sprite normal");
		Shown(g, "high", "sprite normal", "sprite pressed");
		Assert.Equal("2", Pref(g, "velnotia_rpgdata_quality"));
		Assert.Equal("0.3", Pref(g, "velnotia_rpgdata_music"));
	}

	[Fact]
	public void C3_TutorialNameNoticeSavedNameAndAttackStep()
	{
		var g = new GameRun();
		g.Play("wait 0.5\nshow topHint\npress ok\nshow nameNotice\nwait 1.5\nshow nameNotice\ntype nameInput Rex\npress ok\nshow namePanel\nwait 0.6\nshow bottomHint\ngoto attackZone\nshow bottomHint\nshow attackZone\nshow tutorialRoot", Tutorial);
		Shown(g, "topHint", "TutorialNameKey");
		Shown(g, "nameNotice", "Please enter a name", Gone + " nameNotice");
		Shown(g, "namePanel", Gone + " namePanel");
		Shown(g, "bottomHint", "TutorialAttackKey", Gone + " bottomHint");
		Shown(g, "attackZone", Gone + " attackZone");
		Shown(g, "tutorialRoot", Gone + " tutorialRoot");
		g.Play("show nameView", Home);
		Shown(g, "nameView", "Rex");
	}

	[Fact]
	public void C4_RatePromptShowsUntilRatedAndOpensTheStore()
	{
		var g = new GameRun();
		g.Play("show rateText\npress later");
		Assert.Contains("Analytics: RateWindowShown", g.Output);
		g.Play("show rateText\npress rate\nshow rateText");
		Shown(g, "rateText", "Do you like the game? Rate it!", Gone + " rateText");
		Assert.Contains("> press rate\nAnalytics: RateGame\nOpenURL: market://details?id=com.velnotia.animalsim", g.Output);
		g.Play("show rateText");
		Shown(g, "rateText", Gone + " rateText");
	}

	[Fact]
	public void C5_OutOfFoodOffersTheVideoAndOutOfMoneyOpensTheShop()
	{
		var g = new GameRun();
		g.Play("press meatIcon\nshow foodText\npress freeFood\npress closeFood\nshow foodText\npress coinsIcon\nshow moneyText\npress toShop\nshow moneyText\nshow coinsLabel\nshow Shop", Desert);
		Shown(g, "foodText", "Out of meat! Watch a video for free food?", Gone + " foodText");
		Assert.Contains("Reward video not available", g.After("press freeFood"));
		Shown(g, "moneyText", "Not enough coins! Get more in the shop?", Gone + " moneyText");
		Shown(g, "coinsLabel", Gone + " coinsLabel");
		Assert.DoesNotContain(Gone, Shows(g, "Shop")[0]);
	}

	[Fact]
	public void C6_DoorPreviewCameraDecorationsAndTriggerZone()
	{
		var g = new GameRun();
		g.Play("show leaf\ngoto door\nwait 1\nshow doorRight\nshow doorLeft\ndown turnBtn\nwait 1\nup turnBtn\nshow preview\nwait 1\nshow preview\n" +
			"mouse 100 100\nmouse down\nmouse 100 148\nmouse up\nshow dragCam\nshow windmill\nshow cloud\nwait 5\nshow leaf\n" +
			"goto zone\nshow actionBtn\npress actionBtn\ngoto meadow\nshow actionBtn", Desert);
		Assert.Matches(@"rot \(0\.0, 5\d\.\d, 0\.0\)", Shows(g, "doorRight")[0]);
		Assert.Matches(@"rot \(0\.0, 30\d\.\d, 0\.0\)", Shows(g, "doorLeft")[0]);
		var turned = Shows(g, "preview");
		Assert.Equal(turned[0], turned[1]);
		Assert.Contains("rot (0.0, 91.8, 0.0)", turned[0]);
		Assert.Contains("rot (350.0, 0.0, 0.0)", Shows(g, "dragCam")[0]);
		Assert.DoesNotContain("rot (0.0, 0.0, 0.0)", Shows(g, "windmill")[0]);
		Assert.DoesNotContain("pos (0.0, 0.0, 0.0)", Shows(g, "cloud")[0]);
		Shown(g, "leaf", "pos (0.0, 0.0, 0.0) rot (0.0, 0.0, 0.0) alpha 1", Gone + " leaf");
		Shown(g, "actionBtn", "Act", Gone + " actionBtn");
		Assert.Contains("Taking user to town....", g.After("press actionBtn"));
	}

	// ---- rules ----

	[Fact]
	public void CanvasVariantIsChosenByTheActiveScene()
	{
		var g = Saved("'velnotia_rpgdata_meat': 3");
		g.Play("show map\nshow meatCountLabel", Desert); // game canvas: shows the map
		Assert.StartsWith("map: pos", Shows(g, "map")[0]);
		Shown(g, "meatCountLabel", "3/10");
		g.Play("show layDown", Home);                    // home canvas: shows the lie-down group
		Assert.StartsWith("layDown: pos", Shows(g, "layDown")[0]);
		g.Play("show map\nshow meatCountLabel", Snow);   // winter canvas: map as authored (hidden)
		Shown(g, "map", Gone + " map");
		Shown(g, "meatCountLabel", "3/10");
		g.Play("show meatCountLabel", Tutorial);         // tutorial canvas: meat counter frozen
		Shown(g, "meatCountLabel", "");
	}

	[Fact]
	public void EveryLoadedHudSubscribesAnewAndTearsDownWithoutErrors()
	{
		var g = new GameRun();
		g.Play("press play\nwait 1.5\ngoto gate\npress takeToHomeBtn\nwait 1.5\ngoto gate\npress takeToDesertBtn\nwait 1.5\nshow coinsLabel\ngoto behindSheep\npress attackBtn\nwait 1\n" +
			"show coinsLabel\nshow playerPerCentXp\npress characterBtn\nshow totalExperience\npress settingsBtn\npress mainMenu\nwait 1.5\nshow title");
		var coins = Shows(g, "coinsLabel").Select(s => int.Parse(s.Substring(12))).ToArray();
		Assert.Equal(coins[0] + 10, coins[1]);
		Shown(g, "playerPerCentXp", "20%");
		Shown(g, "totalExperience", "20");
		Shown(g, "title", "Animal Sim");
		Assert.DoesNotContain("Exception", g.Output);
	}

	[Fact]
	public void GrabbingDisablesTheRuleButtonsAndDroppingRestoresThem()
	{
		var g = new GameRun();
		g.Play("goto behindSheep\npress attackBtn\nwait 1\npress GrabButton\nwait 1\nshow runBtn\nshow shieldBtn\npress shieldBtn\nshow playerManaLabel\n" +
			"press GrabButton\nwait 1\nshow runBtn\nshow shieldBtn\nshow powerUpBtn\npress shieldBtn\nshow playerManaLabel", Desert);
		Shown(g, "runBtn", "sprite inactiveSprite", "sprite activeSprite");
		Shown(g, "shieldBtn", "sprite inactiveSprite", "sprite activeSprite");
		Shown(g, "powerUpBtn", "sprite inactiveSprite"); // level 1 of 5: stays locked
		Assert.Equal(new[] { "playerManaLabel: 100/100", "playerManaLabel: 80/100" }, Shows(g, "playerManaLabel"));
	}

	[Fact]
	public void PowerUpRuleStillFollowsEnergyAfterItsButtonsWereHidden()
	{
		var g = Saved("'velnotia_rpgsys_lvlforobj_player': 5");
		g.Play("show powerUpBtn\npress coinsIcon\npress toShop\nshow powerUpBtn\npress shopCloseBtn\npress runBtn\nstick 0 1\nwait 21\nshow playerManaLabel\nshow powerUpBtn", Desert);
		Shown(g, "powerUpBtn", "sprite activeSprite", Gone + " powerUpBtn", "sprite inactiveSprite");
		Shown(g, "playerManaLabel", "16/100");
	}
}
