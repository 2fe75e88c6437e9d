/*
 * Checks the family, quest, dialog, photo booth, chat, notification and iOS prefs features by
 * running scripted sessions through GameRun. Each session is a newline-separated script of
 * commands (goto, press, wait, show, type, down/up, touch, stick, mouse, key) played in a chosen
 * scene. Afterwards the checks read what each show printed, the saved prefs and the raw output.
 * Prefs persist across Play calls on the same GameRun, so later runs see what earlier runs saved.
 * The Cubs helper seeds cub saves whose stat timers ran out a chosen number of seconds before the
 * run, so offline decay and growth can be checked with exact numbers.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Velnotia;
using Xunit;
using static GameRun;

/// <summary>Family and cubs, quests and dialogs, photo booth, chat, notification, prefs dump (jobs E1-E9, F1-F5, G1-G4).</summary>
public class FamilyTests
{
	/// <summary>
	/// The desert runs use seed 1. The zebra and sheep kills and the quest ids asserted below were
	/// worked out against that seed.
	/// </summary>
	const string Desert = "--scene desert_scene --seed 1", Home = "--scene Home";

	// Six bites at the zebra's spawn kill it (80 health, 30 a bite).
	static readonly string KillZebra = "goto Zebra(Clone)" + string.Concat(Enumerable.Repeat("\npress attackBtn\nwait 0.5", 6));

	/// <summary>A player with saved cubs 0, 1... of these names (space-separated) whose timers all ran out `closed` seconds ago, and these other prefs.</summary>
	static GameRun Cubs(double closed, string names, params object[] prefs)
	{
		// Cub slots are numbered by position in the name list, so "Tiny Spot" saves Tiny as cub 0
		// and Spot as cub 1.
		var cubs = names.Split(' ');
		// The counter is the cub count and the id list has one "i;" per cub, so two names give
		// counter 2 and ids "0;1;". This is the same format E7 checks after a release.
		var all = new List<object> { "velnotia_cub_counter", cubs.Length, "velnotia_cub_ids", string.Concat(cubs.Select((name, i) => i + ";")) };
		for (int i = 0; i < cubs.Length; i++)
		{
			all.AddRange(new object[] { "velnotia_name" + i, cubs[i] });
			// All four timers of every cub get the same Ago(closed) value, so every stat starts
			// decaying from the same moment, closed seconds before the run.
			foreach (var stat in new[] { "hunger", "joy", "health", "progress" })
				all.AddRange(new object[] { "velnotia_" + stat + "_timer" + i, Ago(closed) });
		}
		// Caller prefs are appended after the generated ones. The hunger-timer rule passes
		// velnotia_hunger_timer0 again and relies on that later pair being the one that counts.
		return new GameRun().SavePrefs(all.Concat(prefs).ToArray());
	}

	static void Near(double expected, GameRun g, string key, double tolerance = 0.001)
	{
		// Prefs are parsed with the invariant culture so values such as 0.667 read the same on any
		// machine locale. The range is expected ± tolerance, inclusive.
		Assert.InRange(double.Parse(g.Pref(key), CultureInfo.InvariantCulture), expected - tolerance, expected + tolerance);
	}

	// ---- E: family and cubs ----

	[Fact]
	public void E1_BreedingPlaysTheLoveEffectAndAddsANamedCub()
	{
		// A mate has already been found, which the breed button evidently needs to add a cub.
		var g = new GameRun().SavePrefs("velnotia_rpgdata_find_mate", 1);
		g.Play("type newCubName Tiny\npress breedNewCubBtn\nwait 1\nshow loveText\nwait 5\nshow loveText\npress familyBtn\nshow cubName", Home);
		var love = g.Shows("loveText");
		// loveText is shown at 1 s and again at 6 s. The effect is showing at the first check and
		// gone by the second.
		Assert.StartsWith("<3", love[0]);
		Assert.Equal(Gone, love[1]);
		g.Shown("cubName", "Tiny");
		Assert.Equal("Tiny", g.Pref("velnotia_name0"));
		// Breeding also bumps the cubs-raised counter from nothing to 1.
		Assert.Equal("1", g.Pref("velnotia_rpgdata_cubs_rised"));
	}

	[Fact]
	public void E2_FamilyListShowsEachCubsBarsAndPulsesForAGrownCub()
	{
		// Tiny is saved fully grown (progress 1) and Spot at 0.2. The grown cub is what sets the
		// family button pulsing, and Spot's 0.2 is the growth bar scale checked below.
		var g = Cubs(0, "Tiny Spot", "velnotia_progress0", 1f, "velnotia_progress1", 0.2f);
		g.Play("show familyBtnNotify\npress familyBtn\nshow\nshow cubGrowth\nshow familyBtnNotify", Home);
		Assert.Contains("animator on", g.Shows("familyBtnNotify")[0]); // the list fills at load
		Assert.Contains("cubName: Tiny\ncubName: Spot\n", g.Printed("show")[0]);
		Assert.Contains("scale (0.2, 1.0, 1.0)", g.Shows("cubGrowth")[0]);
		// The second familyBtnNotify show comes after the list was opened, so the pulse is still
		// running then.
		Assert.Contains("animator on", g.Shows("familyBtnNotify")[1]);
	}

	[Fact]
	public void E3_CubStatsRunOutWhileTheGameIsClosedAndTheCubGrowsMeanwhile()
	{
		// Closed 1000 s: joy 0.5 runs out after 180 s, hunger 0.5 fills after 240 s, health 1 runs out after 540 s. Growth
		// (1/18000 a second at full stats, weights 0.3 0.25 0.45, each stat at its average while it falls):
		// 180 s x 0.3625 + 60 s x 0.3 + 300 s x 0.225 = 150.75 s of full-speed growth.
		var g = Cubs(1000, "Tiny");
		// Only the joy bar is checked on screen. The joy timer ran out 1000 s ago and joy hit 0 at
		// 180 s, so the bar's x scale is 0.
		g.Play("press familyBtn\nshow cubJoy", Home);
		Assert.Contains("scale (0.0, 1.0, 1.0)", g.Shows("cubJoy")[0]);
		// Hunger counts up toward 1 while joy and health count down to 0, which is why the three
		// final values are 1, 0, 0.
		Assert.Equal(new[] { "1", "0", "0" }, new[] { g.Pref("velnotia_hunger0"), g.Pref("velnotia_joy0"), g.Pref("velnotia_health0") });
		Near(150.75 / 18000, g, "velnotia_progress0", 0.00001);
	}

	[Fact]
	public void E4_FeedingSpendsMeatLowersHungerAndStartsTheHungerTimer()
	{
		// Three meat are saved, so one feed shows 2 on the counter.
		var g = Cubs(1000, "Tiny", "velnotia_rpgdata_meat", 3); // hunger has filled up
		// The ham is held for 1.6 s. That drops hunger by 0.333, from the full 1 to 0.667, and
		// spends one meat.
		g.Play("press familyBtn\npress cubItem(Clone)\npress feedBtn\nshow hungerTimer\ndown ham\nwait 1.6\nup ham\nshow hungerTimer\nshow meatCountLabel\nshow particles(Clone)#1\nshow particles(Clone)#2", Home);
		var timer = g.Shows("hungerTimer");
		// Before feeding, the hunger timer has run out, so it shows dashes rather than a time.
		Assert.Equal("--:--:--", timer[0]);
		Assert.Matches("^00:03:5\\d$", timer[1]); // 0.333 x 12 min
		g.Shown("meatCountLabel", "2/10");
		Assert.NotEqual(Gone, g.Shows("particles(Clone)#1")[0]);
		// The first particle burst plays and a second one never appears. The bar fill happens
		// once.
		g.Shown("particles(Clone)#2", Gone); // one burst when the bar fills
		Near(0.667, g, "velnotia_hunger0");
	}

	[Fact]
	public void E5_TouchingFillsThePlayBarAndAFullBarAddsJoy()
	{
		var g = Cubs(1000, "Tiny"); // joy has run out
		// One second of touching fills the play bar to 0.6. After 1.2 s more the bar is full and
		// joy rises from 0 to 0.2.
		g.Play("press familyBtn\npress cubItem(Clone)\npress playBtn\ntouch 1\nwait 1\nshow progressBar\nwait 1.2\ntouch 0\nshow joyTimer", Home);
		Assert.Contains("scale (0.6, 1.0, 1.0)", g.Shows("progressBar")[0]);
		Assert.Matches("^00:01:5\\d$", g.Shows("joyTimer")[0]); // 0.2 x 10 min
		Near(0.2, g, "velnotia_joy0");
	}

	[Fact]
	public void E6_HealingAddsHealthAndStartsItsTimer()
	{
		var g = Cubs(1000, "Tiny"); // health has run out
		g.Play("press familyBtn\npress cubItem(Clone)\npress healBtn\nshow healthTimer", Home);
		// 0.3 × 7 min = 126 s, so after a moment the timer reads 00:02:0x.
		Assert.Matches("^00:02:0\\d$", g.Shows("healthTimer")[0]); // 0.3 x 7 min
		Near(0.3, g, "velnotia_health0");
	}

	[Fact]
	public void E7_AReleasedCubLeavesTheList()
	{
		var g = Cubs(0, "Tiny Spot");
		// cubItem(Clone)#1 opens Tiny's stats, as the statsName check confirms. Releasing it
		// leaves only Spot.
		g.Play("press familyBtn\npress cubItem(Clone)#1\nshow statsName\npress releaseBtn\nshow", Home);
		g.Shown("statsName", "Tiny");
		var list = g.Printed("show")[0];
		Assert.Contains("cubName: Spot\n", list);
		Assert.DoesNotContain("cubName: Tiny", list);
		// Releasing cub 0 removes only "0;" from the id list, so Spot keeps id 1 rather than being
		// renumbered.
		Assert.Equal("1;", g.Pref("velnotia_cub_ids"));
		Assert.Equal("1", g.Pref("velnotia_rpgdata_cubs_released"));
	}

	[Fact]
	public void E8_TheMateFoundAtItsSpotFollowsAndAppearsAtHome()
	{
		var g = new GameRun();
		// The mate starts at (30, 0, -30). Visiting mateSpot records the find and logs an
		// analytics event. After going to cubsSpot and waiting 8 s, the mate has left its spawn
		// point because it follows the player.
		g.Play("show MateBody\ngoto mateSpot\ngoto cubsSpot\nwait 8\nshow MateBody", Desert);
		var mate = g.Shows("MateBody");
		Assert.StartsWith("pos (30.0, 0.0, -30.0)", mate[0]);
		Assert.Contains("Analytics: FindMate", g.Printed("goto mateSpot")[0]);
		Assert.DoesNotContain("pos (30.0, 0.0, -30.0)", mate[1]);
		Assert.Equal("1", g.Pref("velnotia_rpgdata_find_mate"));
		// A fresh run at Home sees the saved find and shows the mate there.
		g.Play("show MateLabel", Home);
		g.Shown("MateLabel", "Mate");
	}

	[Fact]
	public void E9_TheHuntToggleBringsTheFamilyIntoTheDesertAndIsKept()
	{
		var g = Cubs(0, "Tiny Spot", "velnotia_rpgdata_find_mate", 1);
		// The mate label is hidden on arrival. Switching the hunt toggle on brings the mate and
		// both cubs into the desert, in that order.
		g.Play("show MateLabel\npress familyBtn\npress huntToggle\nshow", Desert);
		g.Shown("MateLabel", Gone);
		Assert.Contains("MateLabel: Mate\nCubLabel: Tiny\nCubLabel: Spot\n", g.Printed("show")[0]);
		// In the second run the toggle is still on from the first run. Pressing it turns it off,
		// and within 0.1 s the cub labels are gone and the saved flag reads 0.
		g.Play("show CubLabel\npress familyBtn\nshow huntToggle\npress huntToggle\nwait 0.1\nshow CubLabel", Desert);
		g.Shown("CubLabel", "Spot", Gone);
		g.Shown("huntToggle", "on");
		Assert.Equal("0", g.Pref("velnotia_rpgdata_hunt_family"));
	}

	// ---- F: quests and dialogs ----

	[Fact]
	public void F1_TheNpcQuestLineRunsFromKillsToTheLastHandIn()
	{
		// One zebra already counted toward the zebra quest, so the kill in KillZebra completes it
		// and the Elder gets a sign.
		var g = new GameRun().SavePrefs("velnotia_questsys_count_quest_zebra_ZEBRA", 1);
		// After the first hand-in at the Elder, the player goes to cubsSpot and back to trigger
		// the next quest. That quest sends the player to the Hermit, and the Hermit's two phrases
		// lead back to the Elder for the final reward. The last trip away and back shows no dialog
		// at all.
		g.Play(KillZebra + "\nshow elderSign\ngoto Elder\nshow dialogText\npress nextPhraseBtn\nshow coinsLabel\ngoto cubsSpot\ngoto Elder\nshow dialogText\npress nextPhraseBtn\nshow hermitSign\n"
			+ "goto Hermit\npress nextPhraseBtn\npress nextPhraseBtn\ngoto Elder\nshow dialogText\npress nextPhraseBtn\nshow coinsLabel\ngoto cubsSpot\ngoto Elder\nshow", Desert);
		g.Shown("elderSign", "!");
		g.Shown("coinsLabel", "60", "135"); // 10 for the kill, 50 for the quest, then 75
		Assert.Contains("Go and see the Hermit by the rocks.", g.Shows("dialogText"));
		Assert.Equal("Thank you. You may rest now.", g.Shows("dialogText").Last());
		Assert.DoesNotContain("dialogText", g.Printed("show")[0]);
		// 270 is the total player XP after the kill and every quest reward.
		Assert.Equal("270", g.Pref("velnotia_rpgsys_total_xpforobj_player"));
		Assert.Equal("2", g.Pref("velnotia_quest_index_"));
		Assert.DoesNotContain("Exception", g.Output);
		// Replaying the desert with every quest finished must still start without an exception.
		Assert.DoesNotContain("Exception", g.Play("", Desert)); // every quest done
	}

	[Fact]
	public void F2_EachTapShowsTheNextPhraseAndTheHudHidesDuringTheDialog()
	{
		// Quest index 1 starts at the Hermit quest, skipping the Elder's kill quest.
		var g = new GameRun().SavePrefs("velnotia_quest_index_", 1);
		g.Play("goto Hermit\nshow\npress nextPhraseBtn\nshow dialogText\npress nextPhraseBtn\nshow", Desert);
		var shown = g.Printed("show");
		Assert.Contains("dialogText: The Elder sent you?", shown[0]);
		// The HUD hides while a dialog is open, so coinsLabel is missing from the first show. It
		// returns with 0 coins once the last phrase is tapped away.
		Assert.DoesNotContain("coinsLabel", shown[0]);
		g.Shown("dialogText", "Tell him I am well.");
		Assert.Contains("coinsLabel: 0", shown[1]);
		Assert.DoesNotContain("dialogText", shown[1]);
	}

	[Fact]
	public void F3_AScriptedDialogTriggerRunsItsDialogsAndEventsOnce()
	{
		var g = new GameRun();
		// The oasis trigger is visited three times. The first visit gives a hint and reveals the
		// well. Visiting the well marks the oasis, and the second visit gives the follow-up line
		// and hides the well label. The third visit shows no dialog.
		g.Play("goto oasis\nshow dialogText\npress nextPhraseBtn\nshow wellLabel\ngoto oasisWell\nshow oasisSign\ngoto oasis\nshow dialogText\npress nextPhraseBtn\nshow wellLabel\ngoto cubsSpot\ngoto oasis\nshow", Desert);
		g.Shown("dialogText", "The oasis is drying up. Look around it.", "So that is where the water went.");
		g.Shown("wellLabel", "well", Gone);
		g.Shown("oasisSign", "!");
		Assert.DoesNotContain("dialogText", g.Printed("show")[0]);
	}

	[Fact]
	public void F4_KillQuestsCountAreClaimedAndLockAfterThreeClaims()
	{
		// Zebra is at 2 of 3. The rabbit and sheep counts are saved so their quests can be claimed
		// at once.
		var g = new GameRun().SavePrefs("velnotia_qitem_ZEBRA_desert", 2, "velnotia_qitem_RABBIT_desert", 5, "velnotia_qitem_SHEEP_desert", 2);
		g.Play("press questBtn\nshow questCount\n" + KillZebra + "\nshow questCount\npress claimBtn\npress claimBtn\npress claimBtn\nshow coinsLabel\nwait 1\nshow questLockTimer", Desert);
		// After the kill the zebra quest reaches 3 of 3. Its count display is gone once the claims
		// begin.
		g.Shown("questCount", "2/3", Gone);
		g.Shown("coinsLabel", "55"); // 10 for the kill, 20 + 10 + 15 claimed
		// Three claims start a 5 minute lock, so about 1 s later the timer reads 4m 5x s.
		Assert.Matches("^4m 5\\ds$", g.Shows("questLockTimer")[0]);
		// Every claimed quest leaves the saved desert list, which ends up empty.
		Assert.Equal("", g.Pref("velnotia_simplequest_desert_ids"));
	}

	[Fact]
	public void F5_CutScenesOnFirstVisitsAtLevelTenAndAfterAPurchase()
	{
		var g = new GameRun().SavePrefs("velnotia_rpgdata_find_mate", 1);
		// With a mate found, Home plays its intro at 1 s and the breeding intro by 4 s, and the
		// cut scene is over at 6 s.
		g.Play("wait 1\nshow cutSceneText\nwait 3\nshow cutSceneText\nwait 2\nshow cutSceneText", Home);
		g.Shown("cutSceneText", "HomeIntroKey1", "BreedIntroKey1", Gone);
		// Level 9 with 150 XP, so the 99 XP from Tab (see C1 in HudTests) lifts the player to
		// level 10. The 1000 coins are for the statue purchase later.
		g.SavePrefs("velnotia_rpgsys_lvlforobj_player", 9, "velnotia_rpgsys_xpforobj_player", 150, "velnotia_rpgdata_coins", 1000, "homeCS_firsttime", 0);
		// The level-ten cut scene has two keys, shown one second apart.
		g.Play("wait 3\nkey Tab\nshow cutSceneText\nwait 1\nshow cutSceneText", Desert);
		g.Shown("cutSceneText", "LocationInfoKey1", "LocationInfoKey2");
		g.Play("press statueInfoBtn\npress infoBuyBtn\nshow cutSceneText", Home);
		g.Shown("cutSceneText", "StatueInfoKey1");
	}

	// ---- G: photo booth, chat, notification, prefs dump ----

	[Fact]
	public void G1_ThePhotoBoothPausesPlacesTheTripodAndKeepsThePhoto()
	{
		var g = new GameRun();
		// Inside the booth a full forward stick for 1 s leaves the player at the origin. After
		// leaving, the same input moves it 4 units. Dragging the mouse 260 px up from the screen
		// centre pushes the tripod from z 1.5 to z 3.7, turned to face back at the player.
		g.Play("press photoBtn\nstick 0 1\nwait 1\nshow Player\nstick 0 0\npress orbitModBtn\nshow tripod\nmouse 640 360\nmouse down\nmouse 640 100\nmouse up\nshow tripod\n"
			+ "press placeBtn\nshow tripodCam\npress takePicBtn\nwait 0.1\npress leaveBoothBtn\nstick 0 1\nwait 1\nshow Player", Desert);
		var player = g.Shows("Player");
		Assert.StartsWith("pos (0.0, 0.0, 0.0)", player[0]);
		Assert.StartsWith("pos (0.0, 0.0, 4.0)", player[1]);
		var tripod = g.Shows("tripod");
		Assert.StartsWith("pos (0.0, 0.0, 1.5)", tripod[0]);
		Assert.StartsWith("pos (0.0, 0.0, 3.7) rot (0.0, 180.0, 0.0)", tripod[1]);
		// The one photo gets id 0, and its file is written to the data directory under that id.
		Assert.Equal("0;", g.Pref("velnotia_booth_pic_ids"));
		Assert.True(File.Exists(Path.Combine(g.DataDir, "polaroid_pic_0.jpg")));
	}

	[Fact]
	public void G2_OpeningTheChatConnectsWithThePlayersName()
	{
		var g = new GameRun().SavePrefs("velnotia_rpgdata_player_name", "Tom");
		g.Play("press chatBtn\nshow chatTitle", Desert);
		// The saved player name is what the chat connects with. The connect result logged right
		// after it is 0.
		Assert.Contains("WarpClient.Connect Tom\n[Chat] connect done: 0", g.Output);
		g.Shown("chatTitle", "Chat");
	}

	[Fact]
	public void G3_TheReminderIsScheduledOnStart()
	{
		Assert.Contains("Notification scheduled: reminder #1 (large icon ic_launcher)", new GameRun().Play("", Desert));
	}

	[Fact]
	public void G4_OnIosEverySavedPrefIsLoggedFromTheDevicePlist()
	{
		var g = new GameRun();
		// Running as the iOS player makes prefs go to a JSON file under Documents and a plist
		// under Library/Preferences.
		g.Env["GAME_PLATFORM"] = "IPhonePlayer";
		// The first run creates prefs worth checking: the kill earns 10 coins and the music slider
		// is set to 0.5.
		g.Play(KillZebra + "\npress characterBtn\npress settingsBtn\ntype musicSlider 0.5", Desert);
		string[] saved;
		using (var doc = System.Text.Json.JsonDocument.Parse(File.ReadAllText(Path.Combine(g.DataDir, "Documents/playerprefs.json"))))
			saved = doc.RootElement.EnumerateObject().SelectMany(s => s.Value.EnumerateObject()).Select(p => "[PLayerPrefsMigration]: " + p.Name + " : " + p.Value + "\n").ToArray();
		// The second start reads the saved prefs back and must log each of the lines built above.
		g.Play("", Desert);
		Assert.Contains("[PLayerPrefsMigration]: velnotia_rpgdata_coins : 10\n", saved);
		Assert.Contains("[PLayerPrefsMigration]: velnotia_rpgdata_music : 0.5\n", saved);
		// The spin timestamp changes every run, so only its key prefix is checked.
		Assert.Contains("[PLayerPrefsMigration]: velnotia_spin_last_time : ", string.Concat(saved));
		Assert.All(saved, line => Assert.Contains(line, g.Output));
		Assert.True(File.Exists(Path.Combine(g.DataDir, "Library/Preferences/com.velnotia.animalsim.plist")));
	}

	// ---- rules ----

	[Fact]
	public void ARunningHungerTimerHoldsHungerAndFeedingExtendsItUpToTheTwelveMinuteCap()
	{
		// The hunger timer is set 600 s into the future, so the 0.5 hunger reached earlier is held
		// instead of filling up. This pair overrides the one Cubs wrote.
		var g = Cubs(1000, "Tiny", "velnotia_rpgdata_meat", 1, "velnotia_hunger_timer0", Ago(-600)); // 10 min of grace left
		g.Play("press familyBtn\npress cubItem(Clone)\npress feedBtn\ndown ham\nwait 1.6\nup ham\nshow hungerTimer", Home);
		// Feeding 0.333 adds 0.333 × 12 min = 4 min to the 10 minutes left, making 14 min. That is
		// capped at 12 min, so the timer reads 00:11:5x.
		Assert.Matches("^00:11:5\\d$", g.Shows("hungerTimer")[0]);
		Near(0.167, g, "velnotia_hunger0"); // 0.5 held, less 0.333
		Assert.Equal("0", g.Pref("velnotia_joy0")); // the other stats ran out
	}

	[Fact]
	public void AStatTimelineSplitsAtItsTimerAndWhereTheStatRunsOut()
	{
		// Joy 0.5 with 60 s of grace left, then falling 1/360 a second: it reaches 0 after 180 s more.
		var line = TimelineUtils.CreateStatTimeline(600000, 0, 60000, 0.5f, 0f, 1f / 360).Line;
		// Keys are milliseconds. The grace ends at 60000, and 180 s of falling ends at 240000,
		// where joy reaches 0.
		Assert.Equal(new long[] { 0, 60000, 240000 }, line.Keys);
		// Each segment's Speed is the stat's average over that span: 0.5 while held, 0.25 while
		// falling from 0.5 to 0, then 0.
		Assert.Equal(new[] { 0.5f, 0.25f, 0f }, new[] { line[0].Speed, line[60000].Speed, line[240000].Speed });
		// The last segment runs to 600000, the span's end.
		Assert.Equal(600000, line[240000].EndTime);
	}

	[Fact]
	public void ATalkQuestIsCompletedOnlyByTheTapAfterItsLastPhrase()
	{
		var g = new GameRun().SavePrefs("velnotia_quest_index_", 1);
		// The Hermit's sign stays after the first tap, which only shows the last phrase. The
		// second tap completes the quest, clears the Hermit's sign and puts one on the Elder.
		g.Play("show hermitSign\ngoto Hermit\npress nextPhraseBtn\nshow hermitSign\nshow elderSign\npress nextPhraseBtn\nshow hermitSign\nshow elderSign", Desert);
		g.Shown("hermitSign", "!", "!", Gone);
		g.Shown("elderSign", Gone, "!");
		// The visit counter reads 3 after the Hermit quest is completed.
		Assert.Equal("3", g.Pref("velnotia_questsys_quest_visit"));
	}

	[Fact]
	public void OnlyTheQuestsOwnItemCountsTowardACollectQuest()
	{
		var g = new GameRun().SavePrefs("velnotia_questsys_count_quest_zebra_ZEBRA", 1);
		// The same six bites are aimed at the sheep instead. The sheep kill is recorded, but the
		// zebra quest count stays at 1.
		g.Play(KillZebra.Replace("Zebra(Clone)", "Sheep(Clone)") + "\nshow elderSign", Desert);
		Assert.Equal("1", g.Pref("velnotia_rpgdata_killed_SHEEP"));
		Assert.Equal("1", g.Pref("velnotia_questsys_count_quest_zebra_ZEBRA"));
		g.Shown("elderSign", Gone);
	}

	[Fact]
	public void KillsDoNotCountTowardLockedKillQuestsAndAfterTheLockTheListIsToppedUp()
	{
		// The quest lock is saved as ending 10 minutes from now.
		var g = new GameRun().SavePrefs("qp_qTimeAv", Ago(-600));
		g.Play("press questBtn\nwait 0.6\nshow questLockTimer\n" + KillZebra, Desert);
		// 0.6 s later the timer shows 9m, which proves the saved lock is used rather than a fresh
		// 5 minute one.
		Assert.StartsWith("9m ", g.Shows("questLockTimer")[0]); // the saved lock, not a new one
		Assert.Equal("1", g.Pref("velnotia_rpgdata_killed_ZEBRA"));
		// The kill still counts as a zebra kill but adds nothing to the desert kill quest while it
		// is locked.
		Assert.Equal("", g.Pref("velnotia_qitem_ZEBRA_desert"));
		// An empty list with a lock that expired 1 s ago makes the next quest window top the list
		// back up.
		g.SavePrefs("velnotia_simplequest_desert_ids", "", "qp_qTimeAv", Ago(1));
		g.Play("press questBtn\nshow", Desert);
		Assert.Contains("questCount: 0/1\nquestXp: 100\nquestCoins: 50\nquestCount: 0/1\nquestXp: 100\nquestCoins: 50\nquestCount: 0/3\nquestXp: 50\nquestCoins: 20\n", g.Output);
		// The refill adds quests 3, 4 and 0 in that order. The last id handed out for the desert
		// becomes 6.
		Assert.Equal("3;4;0;", g.Pref("velnotia_simplequest_desert_ids"));
		Assert.Equal("6", g.Pref("velnotia_lastQid_desert"));
	}
}
