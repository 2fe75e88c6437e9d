/*
 * Plays scripted input against the desert scene and checks what the player, creatures, spawners
 * and HUD show afterwards, then tests the combat, levelling and life rules directly on bare
 * objects. Each scene test builds a GameRun through Play, optionally seeding saved prefs first,
 * feeds it newline-separated commands (stick, press, wait, goto, key, show), and reads the results
 * back in the order they were shown. The rule tests at the end skip the scene: they create
 * GameObjects, call LiveSystem, AnimalBehaviorTest and RpgUtils themselves, and destroy the
 * objects when done.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Velnotia.SimEngine;
using Xunit;
using static GameRun;

/// <summary>Player, combat and creatures (jobs B1-B19), then the rules they rest on.</summary>
[Collection("Engine")]
public class PlayerTests
{
	/// <summary>
	/// Every scene test uses this scene and the same seed, so crit rolls, spawns and positions
	/// repeat from run to run, which lets the asserts name exact coordinates and labels.
	/// </summary>
	const string Desert = "--scene desert_scene --seed 3";

	/// <summary>A run of the desert for a player with these saved prefs (key, value, ...).</summary>
	static GameRun Play(string lines, params object[] prefs)
	{
		// Prefs are saved before Play starts the scene, so values such as starting xp, free points
		// or potion counts are already present when the run begins.
		var g = new GameRun().SavePrefs(prefs);
		g.Play(lines, Desert);
		return g;
	}

	// ---- jobs ----

	[Fact]
	public void B1_StickMovesTurnsAndRunningDrainsEnergyToZero()
	{
		// The stick turns the player and the run button switches to running. After 25 more seconds
		// the energy label reads zero and the last Player line ends in walking again, so running
		// stops once energy runs out.
		var g = Play("stick 0 1\nwait 1\nshow Player\nstick 1 0\nwait 0.5\nshow Player\nstick 0 1\npress runBtn\nwait 1\nshow playerManaLabel\nshow Player\nwait 25\nshow playerManaLabel\nshow Player");
		var p = g.Shows("Player");
		Assert.Equal("pos (0.0, 0.0, 4.0) rot (0.0, 0.0, 0.0) walking", p[0]);
		Assert.Contains("rot (0.0, 62.4, 0.0) walking", p[1]);
		Assert.EndsWith("running", p[2]);
		g.Shown("playerManaLabel", "96/100", "0/100");
		Assert.EndsWith("walking", p[3]);
	}

	/// <summary>
	/// A sheep in reach takes one basic attack. Its health bar's x scale is its remaining health as
	/// a share of 60, so 30 left gives 0.5 and 23 left (after a crit of 37) rounds to 0.4.
	/// </summary>
	[Fact]
	public void B2_AttackCostsEnergyHurtsTheCreatureAndShowsItsBar()
	{
		var g = Play("show enemyHpBar\ngoto Sheep(Clone)\npress attackBtn\nwait 0.4\nshow DamageLabel(Clone)\nshow enemyHpBar\nshow playerManaLabel");
		Assert.Equal(Gone, g.Shows("enemyHpBar")[0]);
		var label = g.Shows("DamageLabel(Clone)")[0];
		Assert.Contains(label, new[] { "-30", "Crit! -37" });
		Assert.Contains(label == "-30" ? "scale (0.5," : "scale (0.4,", g.Shows("enemyHpBar")[1]); // 30/60, 23/60
		Assert.InRange(g.Numbers("playerManaLabel")[0], 93, 95); // -7, then regeneration at 5/s
	}

	/// <summary>
	/// 14 attacks at 7 energy each spend 98 of 100, leaving 2, which is below one attack's cost.
	/// Two failed attacks one second apart are both inside three seconds, so the final show must
	/// hold exactly one "No energy!".
	/// </summary>
	[Fact]
	public void B2_WithoutEnergyNoEnergyShowsAtMostOncePerThreeSeconds()
	{
		// Strafing with the run on keeps regeneration off; 14 attacks leave 2 energy.
		string attacks = string.Concat(Enumerable.Repeat("press attackBtn\nwait 0.72\n", 14));
		var g = Play("stick 1 0\npress runBtn\n" + attacks + "show playerManaLabel\npress attackBtn\nshow StatsLabel(Clone)\nwait 1\npress attackBtn\nshow");
		g.Shown("playerManaLabel", "2/100");
		g.Shown("StatsLabel(Clone)", "No energy!");
		Assert.Single(Regex.Matches(g.Printed("show")[0], "No energy!"));
	}

	/// <summary>
	/// The energy label stays at 100 after the strong attack, so it costs nothing. Hitting the
	/// sheep from behind doubles the 45 damage to 90, which is over its 60 health, so the same hit
	/// both shows the stealth label and pays the kill xp.
	/// </summary>
	[Fact]
	public void B3_StrongAttackIsFreeAndStealthFromBehindDoubles()
	{
		var g = Play("goto Tiger(Clone)\npress attack2Btn\nwait 0.5\nshow DamageLabel(Clone)\nshow playerManaLabel\nwait 0.5\ngoto behindSheep\npress attack2Btn\nwait 0.5\nshow");
		Assert.Contains(g.Shows("DamageLabel(Clone)")[0], new[] { "-45", "Crit! -56" });
		g.Shown("playerManaLabel", "100/100");
		var shown = g.Printed("show")[0];
		Assert.Contains("StealthLabel(Clone): Stealth attack!", shown); // 45 x 2 kills the 60 hp sheep
		Assert.Contains("StatsLabel(Clone): +20 xp", shown);
	}

	/// <summary>
	/// Starting from 90 saved xp, the sheep's 20 xp passes the level threshold, giving level 2, a
	/// free skill point saved to prefs, and a full health label. The second sheep line, shown four
	/// seconds later, is the replacement standing idle at its spawn point.
	/// </summary>
	[Fact]
	public void B4_KillPaysLevelsUpAndTheSpawnerReplacesTheCreature()
	{
		var g = Play("goto Sheep(Clone)\npress attackBtn\nwait 0.8\npress attackBtn\nwait 0.5\nshow\nshow Sheep(Clone)\ngoto playerStart\nwait 1\nshow playerHpLabel\nwait 4\nshow Sheep(Clone)", "velnotia_rpgsys_xpforobj_player", 90);
		foreach (var s in new[] { "+5 health", "+10 energy", "+20 xp", "coinsLabel: 10", "playerLevelLabel: 2", "playerPerCentXp: 0%", "playerHpLabel: 100/100", "highlighted: New points!" })
			Assert.Contains(s, g.Printed("show")[0]);
		Assert.EndsWith("dead", g.Shows("Sheep(Clone)")[0]);
		Assert.Equal("pos (0.0, 0.0, 25.0) rot (0.0, 0.0, 0.0) idle", g.Shows("Sheep(Clone)")[1]);
		Assert.Equal("1", g.Pref("velnotia_rpgsys_freeptsforobj_player"));
		g.Shown("playerHpLabel", "100/100"); // the dying sheep's attack clip no longer bites after its death
	}

	/// <summary>
	/// The lion is aggressive and attacks without being provoked: one bite of 8 in the first
	/// second, and after six more seconds health is at 40 or lower, which brings up the blood
	/// overlay that was hidden at the start.
	/// </summary>
	[Fact]
	public void B5_AggressiveLionChasesAndBitesUntilTheBloodOverlayShows()
	{
		var g = Play("show bloodHud\ngoto lionSpot\nwait 1\nshow playerHpLabel\nwait 6\nshow playerHpLabel\nshow bloodHud\nshow Lion(Clone)");
		Assert.Equal(Gone, g.Shows("bloodHud")[0]);
		Assert.Equal(92, g.Numbers("playerHpLabel")[0]); // one bite of 8
		Assert.True(g.Numbers("playerHpLabel")[1] <= 40);
		Assert.StartsWith("pos", g.Shows("bloodHud")[1]);
		Assert.Contains("attacking", g.Shows("Lion(Clone)")[0]);
	}

	/// <summary>
	/// Hitting the rabbit makes it run away without fighting back, so the player's health stays
	/// full. The tiger's spawn effect first appears at the tiger's spot (-12, -10) and is removed
	/// about five seconds later.
	/// </summary>
	[Fact]
	public void B5_ScaredRabbitFleesAndTheTigerSpawnsWithAnEffect()
	{
		var g = Play("show spawnEffect(Clone)\ngoto Rabbit(Clone)\npress attackBtn\nwait 2\nshow Rabbit(Clone)\nshow playerHpLabel\nwait 4\nshow spawnEffect(Clone)");
		var effect = g.Shows("spawnEffect(Clone)");
		Assert.StartsWith("pos (-12.0, 0.0, -10.0)", effect[0]);
		Assert.Equal(Gone, effect[1]); // gone after 5 s
		var rabbit = Regex.Match(g.Shows("Rabbit(Clone)")[0], @"pos \(25\.0, 0\.0, ([\d.]+)\) .* running$");
		Assert.True(rabbit.Success && float.Parse(rabbit.Groups[1].Value) > 33); // ran off at 6 units/s
		g.Shown("playerHpLabel", "100/100");
	}

	/// <summary>
	/// Space takes 10 health and two seconds of running take 8 energy, giving 90 and 92. At 4.5
	/// seconds nothing has come back yet. At 6 seconds, one second past the five-second delay, each
	/// has gained 5, giving 95 and 97.
	/// </summary>
	[Fact]
	public void B6_HealthAndEnergyRegenerateFiveSecondsAfterTheLastRun()
	{
		var g = Play("stick 0 1\npress runBtn\nwait 2\nkey Space\nstick 0 0\nshow playerHpLabel\nshow playerManaLabel\nwait 4.5\nshow playerHpLabel\nshow playerManaLabel\nwait 1.5\nshow playerHpLabel\nshow playerManaLabel");
		g.Shown("playerHpLabel", "90/100", "90/100", "95/100");
		g.Shown("playerManaLabel", "92/100", "92/100", "97/100");
	}

	/// <summary>
	/// Three saved free points go into vitality, mana and strength, one each. Every stat rises by
	/// 10 (attack 30 to 40, maxima 100 to 110), and with no points left the vitality button is
	/// hidden, so asking for it reports an error.
	/// </summary>
	[Fact]
	public void B7_SkillPointsRaiseHealthEnergyAndAttackByTen()
	{
		var g = Play("press characterBtn\nshow attackStats\npress vitalityBtn\npress manaBtn\npress strenghtBtn\nshow playerHpLabel\nshow playerManaLabel\nshow healthStats\nshow manaStats\nshow attackStats\nshow freePtsText\nshow vitalityBtn",
			"velnotia_rpgsys_freeptsforobj_player", 3);
		g.Shown("attackStats", "30", "40");
		foreach (var s in new[] { "playerHpLabel: 100/110", "playerManaLabel: 100/110", "healthStats: 110", "manaStats: 110", "freePtsText: 0", "error: no active object vitalityBtn" })
			Assert.Contains(s, g.Output);
	}

	/// <summary>
	/// The drink button only shows while the player is at the lake. Holding it for two seconds pays
	/// the water rewards, and the 5 xp shows as 5%.
	/// </summary>
	[Fact]
	public void B8_DrinkingAtTheLakeGivesTheWaterRewards()
	{
		var g = Play("show drinkWater\ngoto lake\nwait 0.1\nshow drinkWater\ndown drinkWater\nwait 2\nup drinkWater\nshow\ngoto playerStart\nwait 0.1\nshow drinkWater");
		var d = g.Shows("drinkWater");
		Assert.Equal(Gone, d[0]);
		Assert.StartsWith("pos", d[1]);
		Assert.Equal(Gone, d[2]);
		foreach (var s in new[] { "+10 health", "+20 energy", "+5 xp", "playerPerCentXp: 5%" })
			Assert.Contains(s, g.Printed("show")[0]);
	}

	/// <summary>
	/// The stealth hit kills the sheep. Grab then lifts it to height 0.5 and carries it as the
	/// player walks forward, and a second grab puts it back on the ground. Eating fills one of ten
	/// meat slots, gives energy and hides the grab button.
	/// </summary>
	[Fact]
	public void B9_GrabCarryDropAndEatAKill()
	{
		var g = Play("goto behindSheep\npress attack2Btn\nwait 0.6\npress GrabButton\nwait 0.7\nshow eatEnemy\nshow attackBtn\nstick 0 1\nwait 1\nstick 0 0\nshow Sheep(Clone)\npress GrabButton\nwait 0.7\nshow Sheep(Clone)\nshow eatEnemy\ndown eatEnemy\nwait 2\nshow meatCountLabel\nshow GrabButton\nshow");
		var carried = g.Shows("Sheep(Clone)");
		Assert.StartsWith("pos (0.0, 0.5, 29.", carried[0]); // in the mouth, 4 units further
		Assert.StartsWith("pos (0.0, 0.0, 29.", carried[1]); // dropped on the ground
		Assert.Equal(Gone, g.Shows("eatEnemy")[0]);
		Assert.StartsWith("pos", g.Shows("eatEnemy")[1]);
		g.Shown("meatCountLabel", "1/10");
		g.Shown("GrabButton", Gone);
		Assert.Contains("+20 energy", g.Printed("show")[0]);
	}

	/// <summary>
	/// The saved pref gives the player a mate. With hunting switched on in the family window,
	/// attacking the tiger sends the mate to it, and the check measures the mate's distance from
	/// the tiger's spawn point.
	/// </summary>
	[Fact]
	public void B10_TheMateFollowsAndJoinsTheFight()
	{
		var g = Play("press familyBtn\npress huntToggle\npress closeFamilyBtn\ngoto Tiger(Clone)\npress attackBtn\nwait 4\nshow MateBody", "velnotia_rpgdata_find_mate", 1);
		var m = Regex.Match(g.Shows("MateBody")[0], @"pos \((-?[\d.]+), 0\.0, (-?[\d.]+)\)");
		double dx = double.Parse(m.Groups[1].Value) + 12, dz = double.Parse(m.Groups[2].Value) + 10;
		Assert.True(Math.Sqrt(dx * dx + dz * dz) < 3, "the mate ran from (2, -3) to the tiger at (-12, -10)");
	}

	/// <summary>
	/// Ten Space presses at 10 health each bring health from 100 to 0. The two waits add up to 4.5
	/// seconds, which is past the three-second restart, so the player is back, idle and at full
	/// health. The ads message appears during the first wait.
	/// </summary>
	[Fact]
	public void B11_DeathRestartsTheLocationAfterThreeSeconds()
	{
		var g = Play(string.Concat(Enumerable.Repeat("key Space\n", 10)) + "show Player\nwait 2.5\nwait 2\nshow playerHpLabel\nshow Player");
		Assert.EndsWith("dead", g.Shows("Player")[0]);
		Assert.Contains("Analytics: PlayerDied", g.Output);
		Assert.Contains("Ads: interstitial not available", g.Printed("wait 2.5")[0]);
		g.Shown("playerHpLabel", "100/100");
		Assert.EndsWith("idle", g.Shows("Player")[1]);
	}

	/// <summary>
	/// While the pause window is open, the lion's bites do no damage, so the first two health
	/// readings are equal. After resume, health starts falling again.
	/// </summary>
	[Fact]
	public void B12_PauseStopsCreaturesAndResumeRestartsThem()
	{
		var g = Play("goto lionSpot\nwait 2\npress pauseBtn\nshow playerHpLabel\nwait 3\nshow playerHpLabel\nshow pauseWindow\npress resumeBtn\nwait 2\nshow playerHpLabel\nshow pauseWindow");
		var hp = g.Numbers("playerHpLabel");
		Assert.Equal(hp[0], hp[1]);
		Assert.True(hp[2] < hp[1]);
		Assert.Equal(Gone, g.Shows("pauseWindow")[1]);
	}

	/// <summary>
	/// The shield costs 20 energy and is gone after five seconds. Pressing it again right after
	/// shows no new cost, because of the cooldown. Power-up shows a level hint instead of working.
	/// Two Space presses take health to 80, and one health potion brings it back to 100, using up
	/// the single saved potion.
	/// </summary>
	[Fact]
	public void B13_ManaSkillsCooldownLevelRuleAndPotions()
	{
		var g = Play("press shieldBtn\nshow playerManaLabel\nshow shield\nwait 5.1\nshow shield\npress shieldBtn\nshow playerManaLabel\npress powerUpBtn\nshow actionButtonActionHint\nkey Space\nkey Space\npress healthPotionBtn\nshow playerHpLabel",
			"velnotia_rpgdata_potion_health", 1);
		g.Shown("playerManaLabel", "80/100", "100/100"); // cooling down: not spent again
		Assert.StartsWith("pos", g.Shows("shield")[0]);
		Assert.Equal(Gone, g.Shows("shield")[1]);
		g.Shown("actionButtonActionHint", "Level5Key");
		g.Shown("playerHpLabel", "100/100");
		Assert.Equal("0", g.Pref("velnotia_rpgdata_potion_health"));
	}

	/// <summary>
	/// At the rest spot, the rest actions stack up as flags on the Player line. One second later
	/// only the jump has ended, because its clip finished, and moving the stick clears them all
	/// back to walking.
	/// </summary>
	[Fact]
	public void B14_LieDownSleepRoarAndJumpUntilTheStickMoves()
	{
		var g = Play("show layDownBtn\ngoto restSpot\nwait 0.1\npress layDownBtn\npress sleepBtn\npress roarBtn\npress jumpBtn\nshow Player\nwait 1\nshow Player\nstick 0 1\nshow Player");
		g.Shown("layDownBtn", Gone);
		var p = g.Shows("Player");
		Assert.EndsWith("idle lying sleeping roaring jumping", p[0]);
		Assert.EndsWith("idle lying sleeping roaring", p[1]); // the jump clip ended
		Assert.EndsWith("walking", p[2]);
	}

	/// <summary>
	/// Each kill step attacks, then waits four seconds in total. Three Jackals appear one after
	/// another, and the cleared sign shows only after the third kill.
	/// </summary>
	[Fact]
	public void B15_WaveArenaSpawnsOneAfterAnotherUntilCleared()
	{
		string kill = "press attackBtn\nwait 1\nshow waveClearedSign\nwait 3\n";
		var g = Play("goto waveGate\n" + kill + kill + kill);
		Assert.Equal(3, Regex.Matches(g.Output, "Enemy name: Jackal\\(Clone\\)").Count);
		Assert.Equal(3, Regex.Matches(g.Output, "KillEnemy Jackal").Count);
		g.Shown("waveClearedSign", Gone, Gone, "Wave cleared!");
	}

	/// <summary>
	/// The zebra has 80 health. Taking 30 leaves 50/80 = 0.625, shown as 0.6, and a crit of 37
	/// leaves 43/80 ≈ 0.54, shown as 0.5. The player's 88 shows that the sheet's attack of 12 is
	/// used.
	/// </summary>
	[Fact]
	public void B16_TheStatsSheetRowReplacesTheZebrasStats()
	{
		var g = Play("goto Zebra(Clone)\npress attackBtn\nwait 1\nshow playerHpLabel\nshow DamageLabel(Clone)\nshow enemyHpBar");
		g.Shown("playerHpLabel", "88/100"); // sheet attack 12, not 8
		bool crit = g.Shows("DamageLabel(Clone)")[0].Contains("Crit");
		Assert.Contains(crit ? "scale (0.5," : "scale (0.6,", g.Shows("enemyHpBar")[0]); // of 80 health: 43/80, 50/80
	}

	/// <summary>
	/// Two hits kill the rabbit and leave a loot box. Walking onto the box removes it and adds one
	/// potion, and the check accepts either kind.
	/// </summary>
	[Fact]
	public void B17_TheRabbitDropsALootBoxThatGivesAPotion()
	{
		var g = Play("goto Rabbit(Clone)\npress attackBtn\nwait 1\ngoto Rabbit(Clone)\npress attackBtn\nwait 1\nshow lootBox(Clone)\ngoto lootBox(Clone)\nwait 0.1\nshow lootBox(Clone)");
		Assert.StartsWith("pos", g.Shows("lootBox(Clone)")[0]);
		Assert.Equal(Gone, g.Shows("lootBox(Clone)")[1]);
		Assert.Equal("1", g.Pref("velnotia_rpgdata_potion_health") + g.Pref("velnotia_rpgdata_potion_mana"));
	}

	/// <summary>
	/// Tab is a debug key that adds xp (shown as 99%), and Space is one that removes 10 health.
	/// </summary>
	[Fact]
	public void B18_TabAddsXpAndSpaceRemovesHealth()
	{
		var g = Play("key Tab\nshow playerPerCentXp\nkey Space\nshow playerHpLabel");
		g.Shown("playerPerCentXp", "99%");
		g.Shown("playerHpLabel", "90/100");
	}

	/// <summary>
	/// The hyena runs the other creature logic. It waits idle at its spawn point, starts running
	/// once the player is close, then attacks while running. A bite of 6, minus what health
	/// regenerates in the meantime, puts health between 90 and 95.
	/// </summary>
	[Fact]
	public void B19_TheOlderAiHyenaChasesAndBites()
	{
		var g = Play("show Hyena\ngoto hyenaSpot\nwait 0.5\nshow Hyena\nwait 0.5\nshow Hyena\nshow playerHpLabel");
		var h = g.Shows("Hyena");
		Assert.Equal("pos (-70.0, 0.0, -20.0) rot (0.0, 0.0, 0.0) idle", h[0]);
		Assert.EndsWith("running", h[1]);
		Assert.EndsWith("running attacking", h[2]);
		Assert.InRange(g.Numbers("playerHpLabel")[0], 90, 95); // a bite of 6, healing 5/s
	}

	// ---- rules ----

	[Fact]
	public void StealthNeedsThePlayerWithinFortyDegreesOfTheBack()
	{
		// besideSheep is 45 degrees off the sheep's back, outside the 40-degree cone, so the hit
		// does normal damage and no stealth label appears anywhere in the output.
		var g = Play("goto besideSheep\npress attackBtn\nwait 0.4\nshow"); // 45 degrees off its back
		Assert.Matches("DamageLabel\\(Clone\\): (-30|Crit! -37)", g.Printed("show")[0]);
		Assert.DoesNotContain("Stealth", g.Output);
	}

	[Fact]
	public void LevelUpNeedsMoreThanTheThreshold()
	{
		// 80 saved xp plus 20 makes exactly 100, which shows as 100% but does not level up,
		// because a level needs more than the threshold.
		var g = Play("goto behindSheep\npress attack2Btn\nwait 0.5\nshow playerPerCentXp\nshow playerLevelLabel", "velnotia_rpgsys_xpforobj_player", 80);
		g.Shown("playerPerCentXp", "100%"); // 80 + 20 is 100 of 100: still level 1
		g.Shown("playerLevelLabel", "1");
	}

	[Fact]
	public void ACalmCreatureLetsThePlayerBeUntilProvoked()
	{
		// Standing next to the sheep for two seconds costs nothing. After one attack it fights
		// back, taking at least one bite of 8.
		var g = Play("goto Sheep(Clone)\nwait 2\nshow playerHpLabel\npress attackBtn\nwait 1\nshow playerHpLabel");
		var hp = g.Numbers("playerHpLabel");
		Assert.Equal(100, hp[0]);
		Assert.True(hp[1] <= 92);
	}

	/// <summary>
	/// Builds a creature with no scene around it, carrying only the components LiveSystem and
	/// AnimalBehaviorTest use, so the rule tests below can call them directly.
	/// </summary>
	static GameObject Animal(int health)
	{
		var go = new GameObject("animal");
		go.AddComponent<Stats>().maxHealth = health;
		go.AddComponent<LiveSystem>();
		go.AddComponent<Animator>();
		go.AddComponent<AnimalBehaviorTest>();
		return go;
	}

	[Fact]
	public void LiveSystemRaisesDeathOnceAndIgnoresHealingAfterIt()
	{
		var go = Animal(60);
		var ls = go.GetComponent<LiveSystem>();
		// The max health is changed after the components are added and is still the one used, so
		// LiveSystem reads it when first used: 30 damage leaves 50/80 = 0.625.
		go.GetComponent<Stats>().maxHealth = 80; // read on first use
		int died = 0;
		ls.onDied += () => died++;
		ls.takeDamage(30);
		Assert.Equal(0.625f, ls.getHealthLevel());
		// 60 more damage takes health to zero and raises death. The extra damage, healing and
		// restore that follow must not raise it again or bring health back, and the behaviour must
		// show the creature as dead.
		ls.takeDamage(60);
		ls.takeDamage(10);
		ls.incHealth(50);
		ls.RestoreHealth();
		Assert.Equal(1, died);
		Assert.Equal(0, ls.CurrentHealth);
		Assert.False(go.GetComponent<AnimalBehaviorTest>().IsAlive);
		UnityEngine.Object.Destroy(go);
	}

	/// <summary>
	/// Lying down survives being set to idle but ends on walking. While the attack clip plays, a
	/// second attack call is ignored. The clip's end event clears the attack flag, fires
	/// OnAttackEnded once, and leaves the animator's State integer at 1.
	/// </summary>
	[Fact]
	public void AttackClipGatesRepeatsAndItsEndEventReportsBack()
	{
		var go = Animal(60);
		var b = go.GetComponent<AnimalBehaviorTest>();
		int ended = 0;
		b.OnAttackEnded += () => ended++;
		b.LayDown();
		b.EnableState(AnimalBehaviorTest.AnimalState.ANIMAL_IDLE);
		Assert.True(b.IsLayDown); // idle keeps the pose
		b.EnableState(AnimalBehaviorTest.AnimalState.ANIMAL_WALKING);
		Assert.False(b.IsLayDown); // moving ends it
		b.Attack();
		b.Attack2();
		Assert.True(b.IsAttackAnimation);
		go.SendMessage("EndAttack"); // the clip's end event
		Assert.False(b.IsAttackAnimation);
		Assert.Equal(1, ended);
		Assert.Equal(1, go.GetComponent<Animator>().GetInteger("State"));
		UnityEngine.Object.Destroy(go);
	}

	/// <summary>
	/// "me" is at the origin facing +Z. A target 3 units ahead is exactly at the edge of a 3-unit,
	/// 60-degree reach and can be hit. A target placed on the 60-degree line passes with 0.01 of
	/// slack, which leaves room for rounding in its computed position, and fails with a 59.9-degree
	/// limit. At 3.1 units it is out of reach.
	/// </summary>
	[Fact]
	public void CombatReachIncludesItsBoundaries()
	{
		var me = new GameObject("me");
		var other = new GameObject("other");
		other.transform.position = new Vector3(0, 0, 3);
		Assert.True(RpgUtils.GetCombatData(me, other, 3, 60).CanAttack);
		other.transform.position = new Vector3(3 * Mathf.Sin(60 * Mathf.Deg2Rad), 0, 3 * Mathf.Cos(60 * Mathf.Deg2Rad));
		Assert.True(RpgUtils.GetCombatData(me, other, 3.01f, 60.01f).CanAttack);
		Assert.False(RpgUtils.GetCombatData(me, other, 3.01f, 59.9f).CanAttack);
		other.transform.position = new Vector3(0, 0, 3.1f);
		Assert.False(RpgUtils.GetCombatData(me, other, 3, 60).CanAttack);
		UnityEngine.Object.Destroy(me);
		UnityEngine.Object.Destroy(other);
	}
}
