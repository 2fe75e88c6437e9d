using System;
using System.Globalization;
using System.IO;
using System.Text.Json;
using Velnotia;
using Xunit;

/// <summary>Family and cubs, quests and dialogs, photo booth, chat, notification, prefs dump (jobs E1-E9, F1-F5, G1-G4).</summary>
public class FamilyTests
{
	const string Desert = "--scene desert_scene --seed 1", Home = "--scene Home";

	// Six bites at the zebra's spawn kill it (80 health, 30 a bite).
	static readonly string KillZebra = "goto Zebra(Clone)" + string.Concat(System.Linq.Enumerable.Repeat("\npress attackBtn\nwait 0.5", 6));

	static long Now { get { return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond; } }

	/// <summary>A player whose saved prefs hold these members (JSON, ' for ") in the ints, floats and strings sections.</summary>
	static GameRun Saved(string ints, string floats = "", string strings = "")
	{
		var g = new GameRun();
		File.WriteAllText(Path.Combine(g.DataDir, "playerprefs.json"), ("{'ints': {" + ints + "}, 'floats': {" + floats + "}, 'strings': {" + strings + "}}").Replace("'", "\""));
		return g;
	}

	/// <summary>Saved cubs 0..n-1 with these names; every timer the strings do not give is at time t (ms).</summary>
	static GameRun Cubs(long t, string ints, string floats, string strings, params string[] names)
	{
		string ids = "";
		for (int i = 0; i < names.Length; i++)
		{
			ids += i + ";";
			strings += ",'velnotia_name" + i + "': '" + names[i] + "'";
			foreach (var k in new[] { "hunger", "joy", "health", "progress" })
				if (!strings.Contains("velnotia_" + k + "_timer" + i)) strings += ",'velnotia_" + k + "_timer" + i + "': '" + t + "'";
		}
		return Saved("'velnotia_cub_counter': " + names.Length + (ints == "" ? "" : "," + ints), floats, "'velnotia_cub_ids': '" + ids + "'" + strings);
	}

	static string Pref(GameRun g, string key)
	{
		using (var doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(g.DataDir, "playerprefs.json"))))
			foreach (var section in doc.RootElement.EnumerateObject())
				foreach (var p in section.Value.EnumerateObject())
					if (p.Name == key) return p.Value.ToString();
		return "";
	}

	/// <summary>What the first run of this command printed, up to the next command.</summary>
	static string Out(GameRun g, string command)
	{
		int i = g.Output.IndexOf("> " + command + "\n", StringComparison.Ordinal);
		if (i < 0) return "";
		string s = g.Output.Substring(i + command.Length + 3);
		int j = s.IndexOf("> ", StringComparison.Ordinal);
		return j < 0 ? s : s.Substring(0, j);
	}

	static void Near(double expected, GameRun g, string key, double tolerance = 0.01)
	{
		Assert.InRange(double.Parse(Pref(g, key), CultureInfo.InvariantCulture), expected - tolerance, expected + tolerance);
	}

	// ---- E: family and cubs ----

	[Fact]
	public void E1_BreedingPlaysTheLoveEffectAndAddsANamedCub()
	{
		var g = Saved("'velnotia_rpgdata_find_mate': 1");
		g.Play("type newCubName Tiny\npress breedNewCubBtn\nwait 1\nshow loveText\nwait 5\nshow loveText\npress familyBtn\nshow cubName", Home);
		Assert.StartsWith("loveText: <3", g.After("wait 1\n> show loveText"));
		Assert.StartsWith("error: no active object loveText", g.After("wait 5\n> show loveText"));
		Assert.Contains("cubName: Tiny", g.After("show cubName"));
		Assert.Equal("Tiny", Pref(g, "velnotia_name0"));
		Assert.Equal("1", Pref(g, "velnotia_rpgdata_cubs_rised"));
	}

	[Fact]
	public void E2_FamilyListShowsEachCubsBarsAndPulsesForAGrownCub()
	{
		var g = Cubs(Now, "", "'velnotia_progress0': 1, 'velnotia_progress1': 0.2", "", "Tiny", "Spot");
		g.Play("show familyBtnNotify\npress familyBtn\nshow\nshow cubGrowth\nshow familyBtnNotify", Home);
		Assert.Contains("animator off", Out(g, "show familyBtnNotify"));
		Assert.Contains("cubName: Tiny\ncubName: Spot\n", Out(g, "press familyBtn\n> show"));
		Assert.Contains("scale (0.2, 1.0, 1.0)", g.After("show cubGrowth"));
		Assert.Contains("animator on", g.After("show familyBtnNotify"));
	}

	[Fact]
	public void E3_CubStatsCatchUpWithTheTimeTheGameWasClosedAndTheCubGrows()
	{
		var g = Cubs(Now - 60000, "", "", "", "Tiny");
		g.Play("press familyBtn\nshow cubJoy", Home);
		Assert.Contains("scale (0.3, 1.0, 1.0)", g.After("show cubJoy"));
		Near(0.625, g, "velnotia_hunger0");
		Near(0.3333, g, "velnotia_joy0");
		Near(0.8889, g, "velnotia_health0");
		Near(0.0022014, g, "velnotia_progress0", 0.0003);
	}

	[Fact]
	public void E4_FeedingSpendsMeatLowersHungerAndStartsTheHungerTimer()
	{
		var g = Cubs(Now, "'velnotia_rpgdata_meat': 3", "'velnotia_hunger0': 0.6", "", "Tiny");
		g.Play("press familyBtn\npress cubItem(Clone)\npress feedBtn\nshow hungerTimer\ndown ham\nwait 1.6\nup ham\nshow hungerTimer\nshow meatCountLabel", Home);
		Assert.Contains("hungerTimer: --:--:--", g.After("press feedBtn\n> show hungerTimer"));
		Assert.Contains("hungerTimer: 00:03:59", g.After("up ham\n> show hungerTimer"));
		Assert.Contains("meatCountLabel: 2/10", g.Output);
		Near(0.267, g, "velnotia_hunger0");
	}

	[Fact]
	public void E5_TouchingFillsThePlayBarAndAFullBarAddsJoy()
	{
		var g = Cubs(Now, "", "", "", "Tiny");
		g.Play("press familyBtn\npress cubItem(Clone)\npress playBtn\ntouch 1\nwait 1\nshow progressBar\nwait 1.2\ntouch 0\nshow joyTimer", Home);
		Assert.Contains("scale (0.6, 1.0, 1.0)", g.After("show progressBar"));
		Assert.Contains("joyTimer: 00:01:59", g.After("show joyTimer"));
		Near(0.7, g, "velnotia_joy0");
	}

	[Fact]
	public void E6_HealingAddsHealthAndStartsItsTimer()
	{
		var g = Cubs(Now, "", "'velnotia_health0': 0.4", "", "Tiny");
		g.Play("press familyBtn\npress cubItem(Clone)\npress healBtn\nshow healthTimer", Home);
		Assert.Contains("healthTimer: 00:02:0", g.After("show healthTimer"));
		Near(0.7, g, "velnotia_health0");
	}

	[Fact]
	public void E7_AReleasedCubLeavesTheList()
	{
		var g = Cubs(Now, "", "", "", "Tiny", "Spot");
		g.Play("press familyBtn\npress cubItem(Clone)\nshow statsName\npress releaseBtn\nshow", Home);
		Assert.Contains("statsName: Spot", g.Output);
		Assert.Contains("cubName: Tiny\n", g.After("press releaseBtn\n> show"));
		Assert.DoesNotContain("cubName: Spot", g.After("press releaseBtn\n> show"));
		Assert.Equal("0;", Pref(g, "velnotia_cub_ids"));
		Assert.Equal("1", Pref(g, "velnotia_rpgdata_cubs_released"));
	}

	[Fact]
	public void E8_TheMateFoundAtItsSpotFollowsAndAppearsAtHome()
	{
		var g = new GameRun();
		g.Play("show MateBody\ngoto mateSpot\ngoto cubsSpot\nwait 8\nshow MateBody", Desert);
		Assert.Contains("MateBody: pos (30.0, 0.0, -30.0)", Out(g, "show MateBody"));
		Assert.Contains("Analytics: FindMate", Out(g, "goto mateSpot"));
		Assert.DoesNotContain("pos (30.0, 0.0, -30.0)", g.After("wait 8\n> show MateBody"));
		Assert.Equal("1", Pref(g, "velnotia_rpgdata_find_mate"));
		g.Play("show MateLabel", Home);
		Assert.Contains("MateLabel: Mate", g.Output);
	}

	[Fact]
	public void E9_TheFamilyJoinsTheHuntInTheDesert()
	{
		var g = Cubs(Now, "'velnotia_rpgdata_hunt_family': 1, 'velnotia_rpgdata_find_mate': 1", "", "", "Tiny", "Spot");
		g.Play("show", Desert);
		Assert.Contains("MateLabel: Mate\nCubLabel: Tiny\nCubLabel: Spot\n", g.Output);
	}

	// ---- F: quests and dialogs ----

	[Fact]
	public void F1_TheNpcQuestLineRunsFromKillsToTheLastHandIn()
	{
		var g = Saved("'velnotia_questsys_count_quest_zebra_ZEBRA': 1");
		g.Play(KillZebra + "\nshow elderSign\ngoto Elder\nshow dialogText\npress nextPhraseBtn\nshow coinsLabel\ngoto cubsSpot\ngoto Elder\nshow dialogText\npress nextPhraseBtn\nshow hermitSign\n"
			+ "goto Hermit\npress nextPhraseBtn\npress nextPhraseBtn\ngoto Elder\nshow dialogText\npress nextPhraseBtn\nshow coinsLabel\ngoto cubsSpot\ngoto Elder\nshow", Desert);
		Assert.Contains("elderSign: !", g.After("show elderSign"));
		Assert.Contains("coinsLabel: 60", g.Output); // 10 for the kill, 50 for the quest
		Assert.Contains("dialogText: Go and see the Hermit by the rocks.", g.Output);
		Assert.Contains("dialogText: Thank you. You may rest now.", g.Output);
		Assert.Contains("coinsLabel: 135", g.Output);
		Assert.DoesNotContain("dialogText", g.After("goto Elder\n> show"));
		Assert.Equal("270", Pref(g, "velnotia_rpgsys_total_xpforobj_player"));
		Assert.Equal("2", Pref(g, "velnotia_quest_index_"));
		Assert.DoesNotContain("Exception", g.Output);
	}

	[Fact]
	public void F2_EachTapShowsTheNextPhraseAndTheHudHidesDuringTheDialog()
	{
		var g = Saved("'velnotia_quest_index_': 1");
		g.Play("goto Hermit\nshow\npress nextPhraseBtn\nshow dialogText\npress nextPhraseBtn\nshow", Desert);
		Assert.Contains("dialogText: The Elder sent you?", Out(g, "goto Hermit\n> show"));
		Assert.DoesNotContain("coinsLabel", Out(g, "goto Hermit\n> show"));
		Assert.Contains("dialogText: Tell him I am well.", g.Output);
		Assert.Contains("coinsLabel: 0", g.After("press nextPhraseBtn\n> show"));
		Assert.DoesNotContain("dialogText", g.After("press nextPhraseBtn\n> show"));
	}

	[Fact]
	public void F3_AScriptedDialogTriggerRunsItsDialogsAndEventsOnce()
	{
		var g = new GameRun();
		g.Play("goto oasis\nshow dialogText\npress nextPhraseBtn\nshow wellLabel\ngoto oasisWell\nshow oasisSign\ngoto oasis\nshow dialogText\npress nextPhraseBtn\nshow wellLabel\ngoto cubsSpot\ngoto oasis\nshow", Desert);
		Assert.Contains("dialogText: The oasis is drying up.", g.Output);
		Assert.Contains("wellLabel: well", g.Output);
		Assert.Contains("oasisSign: !", g.After("goto oasisWell"));
		Assert.Contains("dialogText: So that is where the water went.", g.Output);
		Assert.Contains("error: no active object wellLabel", g.Output);
		Assert.DoesNotContain("dialogText", g.After("goto oasis\n> show"));
	}

	[Fact]
	public void F4_KillQuestsCountAreClaimedAndLockAfterThreeClaims()
	{
		var g = Saved("'velnotia_qitem_ZEBRA_desert': 2, 'velnotia_qitem_RABBIT_desert': 5, 'velnotia_qitem_SHEEP_desert': 2");
		g.Play("press questBtn\nshow questCount\n" + KillZebra + "\nshow questCount\npress claimBtn\npress claimBtn\npress claimBtn\nshow coinsLabel\nwait 1\nshow questLockTimer", Desert);
		Assert.Contains("questCount: 2/3", Out(g, "show questCount"));
		Assert.Contains("error: no active object questCount", g.After("wait 0.5\n> show questCount"));
		Assert.Contains("coinsLabel: 55", g.Output); // 10 for the kill, 20 + 10 + 15 claimed
		Assert.Contains("questLockTimer: 4m 59s", g.Output);
		Assert.Equal("", Pref(g, "velnotia_simplequest_desert_ids"));
	}

	[Fact]
	public void F5_CutScenesOnFirstVisitsAtLevelTenAndAfterAPurchase()
	{
		var g = Saved("'velnotia_rpgdata_find_mate': 1");
		g.Play("wait 1\nshow cutSceneText\nwait 3\nshow cutSceneText\nwait 2\nshow cutSceneText", Home);
		Assert.Contains("cutSceneText: HomeIntroKey1", Out(g, "wait 1\n> show cutSceneText"));
		Assert.Contains("cutSceneText: BreedIntroKey1", Out(g, "wait 3\n> show cutSceneText"));
		Assert.Contains("error: no active object", Out(g, "wait 2\n> show cutSceneText"));
		g = Saved("'velnotia_rpgsys_lvlforobj_player': 9, 'velnotia_rpgsys_xpforobj_player': 150, 'velnotia_rpgdata_coins': 1000, 'homeCS_firsttime': 0");
		g.Play("wait 3\nkey Tab\nshow cutSceneText\nwait 1\nshow cutSceneText", Desert);
		Assert.Contains("cutSceneText: LocationInfoKey1", Out(g, "show cutSceneText"));
		Assert.Contains("cutSceneText: LocationInfoKey2", Out(g, "wait 1\n> show cutSceneText"));
		g.Play("press statueInfoBtn\npress infoBuyBtn\nshow cutSceneText", Home);
		Assert.Contains("cutSceneText: StatueInfoKey1", g.After("show cutSceneText"));
	}

	// ---- G: photo booth, chat, notification, prefs dump ----

	[Fact]
	public void G1_ThePhotoBoothPausesPlacesTheTripodAndKeepsThePhoto()
	{
		var g = new GameRun();
		g.Play("press photoBtn\nstick 0 1\nwait 1\nshow Player\nstick 0 0\npress orbitModBtn\nshow tripod\nmouse 640 360\nmouse down\nmouse 640 100\nmouse up\nshow tripod\n"
			+ "press placeBtn\nshow tripodCam\npress takePicBtn\nwait 0.1\npress leaveBoothBtn\nstick 0 1\nwait 1\nshow Player", Desert);
		Assert.Contains("Player: pos (0.0, 0.0, 0.0)", Out(g, "show Player"));
		Assert.Contains("tripod: pos (0.0, 0.0, 1.5)", Out(g, "press orbitModBtn\n> show tripod"));
		Assert.Contains("tripod: pos (0.0, 0.0, 3.7) rot (0.0, 180.0, 0.0)", Out(g, "mouse up\n> show tripod"));
		Assert.Contains("Player: pos (0.0, 0.0, 4.0)", g.After("press leaveBoothBtn"));
		Assert.Equal("0;", Pref(g, "velnotia_booth_pic_ids"));
		Assert.True(File.Exists(Path.Combine(g.DataDir, "polaroid_pic_0.jpg")));
	}

	[Fact]
	public void G2_OpeningTheChatConnectsWithThePlayersName()
	{
		var g = Saved("", "", "'velnotia_rpgdata_player_name': 'Tom'");
		g.Play("press chatBtn\nshow chatTitle", Desert);
		Assert.Contains("WarpClient.Connect Tom\n[Chat] connect done: 0", g.Output);
		Assert.Contains("chatTitle: Chat", g.Output);
	}

	[Fact]
	public void G3_TheReminderIsScheduledOnStart()
	{
		Assert.Contains("Notification scheduled: reminder #1 (large icon ic_launcher)", new GameRun().Play("", Desert));
	}

	[Fact]
	public void G4_OnIosEverySavedPrefIsLogged()
	{
		// The path the code reads on iOS (it names the device's folders, so the test writes it at the root).
		string dir = "/Apps/com.velnotia.animalsim/Library/Preferences", file = dir + "/com.velnotia.animalsim.plist";
		bool made = !Directory.Exists("/Apps");
		Directory.CreateDirectory(dir);
		try
		{
			File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><plist version=\"1.0\"><dict>"
				+ "<key>velnotia_rpgdata_coins</key><integer>120</integer><key>velnotia_rpgdata_player_name</key><string>Tom</string>"
				+ "<key>velnotia_rpgdata_music</key><real>0.5</real></dict></plist>");
			var g = new GameRun();
			g.Env["GAME_PLATFORM"] = "IPhonePlayer";
			g.Play("", Desert);
			Assert.Contains("[PLayerPrefsMigration]: velnotia_rpgdata_coins : 120\n[PLayerPrefsMigration]: velnotia_rpgdata_player_name : Tom\n"
				+ "[PLayerPrefsMigration]: velnotia_rpgdata_music : 0.5\nvelnotia_rpgdata_music\nvelnotia_rpgdata_player_name\nvelnotia_rpgdata_coins\n", g.Output);
		}
		finally { if (made) Directory.Delete("/Apps", true); else File.Delete(file); }
	}

	// ---- rules ----

	[Fact]
	public void FeedingExtendsARunningHungerTimerUpToItsTwelveMinuteCap()
	{
		var g = Cubs(Now, "'velnotia_rpgdata_meat': 1", "", ",'velnotia_hunger_timer0': '" + (Now + 600000) + "'", "Tiny");
		g.Play("press familyBtn\npress cubItem(Clone)\npress feedBtn\ndown ham\nwait 1.6\nup ham\nshow hungerTimer", Home);
		Assert.Contains("hungerTimer: 00:11:59", g.After("show hungerTimer"));
		Near(0.167, g, "velnotia_hunger0", 0.001);
	}

	[Fact]
	public void AStatHoldsWhileItsGraceTimerRunsAndTheOthersDrift()
	{
		long t = Now - 60000, grace = Now + 300000;
		var g = Cubs(t, "", "", ",'velnotia_hunger_timer0': '" + grace + "'", "Tiny");
		g.Play("press familyBtn", Home);
		Assert.Equal("0.5", Pref(g, "velnotia_hunger0"));
		Assert.Equal(grace.ToString(), Pref(g, "velnotia_hunger_timer0"));
		Near(0.3333, g, "velnotia_joy0");
	}

	[Fact]
	public void AStatTimelineSplitsAtItsTimerAndWhereTheStatRunsOut()
	{
		// Joy 0.5 with 60 s of grace left, then falling 1/360 a second: it reaches 0 after 180 s more.
		var line = TimelineUtils.CreateStatTimeline(600000, 0, 60000, 0.5f, 0f, 1f / 360).Line;
		Assert.Equal(new long[] { 0, 60000, 240000 }, line.Keys);
		Assert.Equal(new[] { 0.5f, 0.25f, 0f }, new[] { line[0].Speed, line[60000].Speed, line[240000].Speed });
		Assert.Equal(600000, line[240000].EndTime);
	}

	[Fact]
	public void GrowthFollowsTheWeightedStatsAndTakesFiveHoursAtBest()
	{
		float perMs = 1f / 18000 / 1000;
		// A new cub closed for 60 s: hunger 0.5 -> 0.625, joy 0.5 -> 0.3333, health 1 -> 0.8889, every timer run out.
		float grown = TimelineUtils.GetProgressChange(TimelineUtils.CreateStatTimeline(60000, 0, 0, 0.5f, 0.375f, 1f / 480),
			TimelineUtils.CreateStatTimeline(60000, 0, 0, 0.5f, 0.33333f, 1f / 360), TimelineUtils.CreateStatTimeline(60000, 0, 0, 1f, 0.88889f, 1f / 540), perMs);
		Assert.InRange(grown, 0.00220f, 0.00221f);
		long fiveHours = 5 * 3600 * 1000;
		float best = TimelineUtils.GetProgressChange(TimelineUtils.CreateStatTimeline(fiveHours, 0, fiveHours + 1, 1, 1, 1f / 480),
			TimelineUtils.CreateStatTimeline(fiveHours, 0, fiveHours + 1, 1, 1, 1f / 360), TimelineUtils.CreateStatTimeline(fiveHours, 0, fiveHours + 1, 1, 1, 1f / 540), perMs);
		Assert.InRange(best, 0.999f, 1.001f);
	}

	[Fact]
	public void ATalkQuestIsCompletedOnlyByTheTapAfterItsLastPhrase()
	{
		var g = Saved("'velnotia_quest_index_': 1");
		g.Play("show hermitSign\ngoto Hermit\npress nextPhraseBtn\nshow hermitSign\nshow elderSign\npress nextPhraseBtn\nshow hermitSign\nshow elderSign", Desert);
		Assert.Contains("hermitSign: !\n> goto Hermit", g.Output);
		Assert.StartsWith("hermitSign: !\n> show elderSign\nerror: no active object", g.After("goto Hermit\n> press nextPhraseBtn\n> show hermitSign"));
		Assert.StartsWith("error: no active object hermitSign\n> show elderSign\nelderSign: !", g.After("show hermitSign"));
		Assert.Equal("3", Pref(g, "velnotia_questsys_quest_visit"));
	}

	[Fact]
	public void OnlyTheQuestsOwnItemCountsTowardACollectQuest()
	{
		var g = Saved("'velnotia_questsys_count_quest_zebra_ZEBRA': 1");
		g.Play(KillZebra.Replace("Zebra(Clone)", "Sheep(Clone)") + "\nshow elderSign", Desert);
		Assert.Equal("1", Pref(g, "velnotia_rpgdata_killed_SHEEP"));
		Assert.Equal("1", Pref(g, "velnotia_questsys_count_quest_zebra_ZEBRA"));
		Assert.Contains("error: no active object elderSign", g.After("show elderSign"));
	}

	[Fact]
	public void KillsDoNotCountTowardKillQuestsWhileTheyAreLocked()
	{
		var g = Saved("", "", "'qp_qTimeAv': '" + (Now + 600000) + "'");
		g.Play("press questBtn\nwait 0.6\nshow questLockTimer\n" + KillZebra, Desert);
		Assert.Contains("questLockTimer: 9m 5", g.Output);
		Assert.Equal("1", Pref(g, "velnotia_rpgdata_killed_ZEBRA"));
		Assert.Equal("", Pref(g, "velnotia_qitem_ZEBRA_desert"));
	}

	[Fact]
	public void AfterTheLockTheKillQuestListIsToppedUpWithTheNextQuests()
	{
		var g = Saved("", "", "'velnotia_simplequest_desert_ids': '', 'qp_qTimeAv': '" + (Now - 1000) + "'");
		g.Play("press questBtn\nshow", Desert);
		Assert.Contains("questCount: 0/1\nquestXp: 100\nquestCoins: 50\nquestCount: 0/1\nquestXp: 100\nquestCoins: 50\nquestCount: 0/3\nquestXp: 50\nquestCoins: 20\n", g.Output);
		Assert.Equal("3;4;0;", Pref(g, "velnotia_simplequest_desert_ids"));
		Assert.Equal("6", Pref(g, "velnotia_lastQid_desert"));
	}
}
