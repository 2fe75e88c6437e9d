using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Velnotia.SimEngine;
using Xunit;

/// <summary>Player, combat and creatures (jobs B1-B19), then the rules they rest on.</summary>
[Collection("Engine")]
public class PlayerTests
{
	const string Desert = "--scene desert_scene --seed 3";

	/// <summary>A run of the desert for a player whose prefs file holds these int keys (JSON members, ' for ").</summary>
	static GameRun Play(string lines, string ints = "")
	{
		var g = new GameRun();
		if (ints != "") File.WriteAllText(Path.Combine(g.DataDir, "playerprefs.json"), ("{'ints': {" + ints + "}}").Replace("'", "\""));
		g.Play(lines, Desert);
		return g;
	}

	/// <summary>Every reply to `show name`, in order.</summary>
	static string[] Shows(GameRun g, string name)
	{
		return Regex.Matches(g.Output, "> show " + Regex.Escape(name) + "\n([^\n]*)\n").Select(m => m.Groups[1].Value).ToArray();
	}

	/// <summary>The number in the reply to `show name` (the n-th, or the last), e.g. 92 from "92/100".</summary>
	static int Num(GameRun g, string name, int n = -1)
	{
		var all = Shows(g, name);
		return int.Parse(Regex.Match(all[n < 0 ? all.Length - 1 : n], ": -?(\\d+)").Groups[1].Value);
	}

	static string Pref(GameRun g, string key)
	{
		var m = Regex.Match(File.ReadAllText(Path.Combine(g.DataDir, "playerprefs.json")), "\"" + key + "\": (\\d+)");
		return m.Success ? m.Groups[1].Value : "";
	}

	// ---- jobs ----

	[Fact]
	public void B1_StickMovesTurnsAndRunningDrainsEnergyToZero()
	{
		var g = Play("stick 0 1\nwait 1\nshow Player\nstick 1 0\nwait 0.5\nshow Player\nstick 0 1\npress runBtn\nwait 1\nshow playerManaLabel\nshow Player\nwait 25\nshow playerManaLabel\nshow Player");
		var p = Shows(g, "Player");
		Assert.Equal("pos (0.0, 0.0, 4.0) rot (0.0, 0.0, 0.0) walking", p[0].Substring(8));
		Assert.Contains("rot (0.0, 62.4, 0.0) walking", p[1]);
		Assert.EndsWith("running", p[2]);
		Assert.Equal(96, Num(g, "playerManaLabel", 0));
		Assert.Equal("playerManaLabel: 0/100", Shows(g, "playerManaLabel")[1]);
		Assert.EndsWith("walking", p[3]);
	}

	[Fact]
	public void B2_AttackCostsEnergyHurtsTheCreatureAndShowsItsBar()
	{
		var g = Play("show enemyHpBar\ngoto Sheep(Clone)\npress attackBtn\nwait 0.4\nshow DamageLabel(Clone)\nshow enemyHpBar\nshow playerManaLabel");
		Assert.Equal("error: no active object enemyHpBar", Shows(g, "enemyHpBar")[0]);
		var label = Shows(g, "DamageLabel(Clone)")[0];
		Assert.Contains(label, new[] { "DamageLabel(Clone): -30", "DamageLabel(Clone): Crit! -37" });
		Assert.Contains(label.EndsWith("-30") ? "scale (0.5," : "scale (0.4,", Shows(g, "enemyHpBar")[1]); // 30/60, 23/60
		Assert.InRange(Num(g, "playerManaLabel"), 93, 95); // -7, then regeneration at 5/s
	}

	[Fact]
	public void B2_WithoutEnergyNoEnergyShowsAtMostOncePerThreeSeconds()
	{
		// Strafing with the run on keeps regeneration off; 14 attacks leave 2 energy.
		string attacks = string.Concat(Enumerable.Repeat("press attackBtn\nwait 0.72\n", 14));
		var g = Play("stick 1 0\npress runBtn\n" + attacks + "show playerManaLabel\npress attackBtn\nshow StatsLabel(Clone)\nwait 1\npress attackBtn\nshow");
		Assert.Equal("playerManaLabel: 2/100", Shows(g, "playerManaLabel")[0]);
		Assert.Equal("StatsLabel(Clone): No energy!", Shows(g, "StatsLabel(Clone)")[0]);
		Assert.Single(Regex.Matches(g.After("show"), "No energy!"));
	}

	[Fact]
	public void B3_StrongAttackIsFreeAndStealthFromBehindDoubles()
	{
		var g = Play("goto Tiger(Clone)\npress attack2Btn\nwait 0.5\nshow DamageLabel(Clone)\nshow playerManaLabel\nwait 0.5\ngoto behindSheep\npress attack2Btn\nwait 0.5\nshow");
		Assert.Contains(Shows(g, "DamageLabel(Clone)")[0], new[] { "DamageLabel(Clone): -45", "DamageLabel(Clone): Crit! -56" });
		Assert.Equal("playerManaLabel: 100/100", Shows(g, "playerManaLabel")[0]);
		var after = g.After("show");
		Assert.Contains("StealthLabel(Clone): Stealth attack!", after); // 45 x 2 kills the 60 hp sheep
		Assert.Contains("StatsLabel(Clone): +20 xp", after);
	}

	[Fact]
	public void B4_KillPaysLevelsUpAndTheSpawnerReplacesTheCreature()
	{
		var g = Play("goto Sheep(Clone)\npress attackBtn\nwait 0.8\npress attackBtn\nwait 0.5\nshow\nshow Sheep(Clone)\ngoto playerStart\nwait 5\nshow Sheep(Clone)", "'velnotia_rpgsys_xpforobj_player': 90");
		var after = g.After("show");
		foreach (var s in new[] { "+5 health", "+10 energy", "+20 xp", "coinsLabel: 10", "playerLevelLabel: 2", "playerPerCentXp: 0%", "playerHpLabel: 100/100", "highlighted: New points!" })
			Assert.Contains(s, g.Output);
		Assert.EndsWith("dead", Shows(g, "Sheep(Clone)")[0]);
		Assert.Equal("Sheep(Clone): pos (0.0, 0.0, 25.0) rot (0.0, 0.0, 0.0) idle", Shows(g, "Sheep(Clone)")[1]);
		Assert.Equal("1", Pref(g, "velnotia_rpgsys_freeptsforobj_player"));
	}

	[Fact]
	public void B5_AggressiveLionChasesAndBitesUntilTheBloodOverlayShows()
	{
		var g = Play("show bloodHud\ngoto lionSpot\nwait 1\nshow playerHpLabel\nwait 6\nshow playerHpLabel\nshow bloodHud\nshow Lion(Clone)");
		Assert.Equal("error: no active object bloodHud", Shows(g, "bloodHud")[0]);
		Assert.Equal("playerHpLabel: 92/100", Shows(g, "playerHpLabel")[0]); // one bite of 8
		Assert.True(Num(g, "playerHpLabel") <= 40);
		Assert.StartsWith("bloodHud: pos", Shows(g, "bloodHud")[1]);
		Assert.Contains("attacking", Shows(g, "Lion(Clone)")[0]);
	}

	[Fact]
	public void B5_ScaredRabbitFleesAndTheTigerSpawnsWithAnEffect()
	{
		var g = Play("show spawnEffect(Clone)\ngoto Rabbit(Clone)\npress attackBtn\nwait 2\nshow Rabbit(Clone)\nshow playerHpLabel\nwait 4\nshow spawnEffect(Clone)");
		Assert.StartsWith("spawnEffect(Clone): pos (-12.0, 0.0, -10.0)", Shows(g, "spawnEffect(Clone)")[0]);
		Assert.Equal("error: no active object spawnEffect(Clone)", Shows(g, "spawnEffect(Clone)")[1]); // gone after 5 s
		var rabbit = Regex.Match(Shows(g, "Rabbit(Clone)")[0], @"pos \(25\.0, 0\.0, ([\d.]+)\) .* running$");
		Assert.True(rabbit.Success && float.Parse(rabbit.Groups[1].Value) > 33); // ran off at 6 units/s
		Assert.Equal("playerHpLabel: 100/100", Shows(g, "playerHpLabel")[0]);
	}

	[Fact]
	public void B6_HealthAndEnergyRegenerateFiveSecondsAfterTheLastRun()
	{
		var g = Play("stick 0 1\npress runBtn\nwait 2\nkey Space\nstick 0 0\nshow playerHpLabel\nshow playerManaLabel\nwait 4.5\nshow playerHpLabel\nshow playerManaLabel\nwait 1.5\nshow playerHpLabel\nshow playerManaLabel");
		Assert.Equal(new[] { "playerHpLabel: 90/100", "playerHpLabel: 90/100", "playerHpLabel: 95/100" }, Shows(g, "playerHpLabel"));
		Assert.Equal(new[] { "playerManaLabel: 92/100", "playerManaLabel: 92/100", "playerManaLabel: 97/100" }, Shows(g, "playerManaLabel"));
	}

	[Fact]
	public void B7_SkillPointsRaiseHealthEnergyAndAttackByTen()
	{
		var g = Play("press characterBtn\nshow attackStats\npress vitalityBtn\npress manaBtn\npress strenghtBtn\nshow playerHpLabel\nshow playerManaLabel\nshow healthStats\nshow manaStats\nshow attackStats\nshow freePtsText\nshow vitalityBtn",
			"'velnotia_rpgsys_freeptsforobj_player': 3");
		Assert.Equal(new[] { "attackStats: 30", "attackStats: 40" }, Shows(g, "attackStats"));
		foreach (var s in new[] { "playerHpLabel: 100/110", "playerManaLabel: 100/110", "healthStats: 110", "manaStats: 110", "freePtsText: 0", "error: no active object vitalityBtn" })
			Assert.Contains(s, g.Output);
	}

	[Fact]
	public void B8_DrinkingAtTheLakeGivesTheWaterRewards()
	{
		var g = Play("show drinkWater\ngoto lake\nwait 0.1\nshow drinkWater\ndown drinkWater\nwait 2\nup drinkWater\nshow\ngoto playerStart\nwait 0.1\nshow drinkWater");
		var d = Shows(g, "drinkWater");
		Assert.Equal("error: no active object drinkWater", d[0]);
		Assert.StartsWith("drinkWater: pos", d[1]);
		Assert.Equal("error: no active object drinkWater", d[2]);
		foreach (var s in new[] { "+10 health", "+20 energy", "+5 xp", "playerPerCentXp: 5%" })
			Assert.Contains(s, g.After("show"));
	}

	[Fact]
	public void B9_GrabCarryDropAndEatAKill()
	{
		var g = Play("goto behindSheep\npress attack2Btn\nwait 0.6\npress GrabButton\nwait 0.7\nshow eatEnemy\nshow attackBtn\nstick 0 1\nwait 1\nstick 0 0\nshow Sheep(Clone)\npress GrabButton\nwait 0.7\nshow Sheep(Clone)\nshow eatEnemy\ndown eatEnemy\nwait 2\nshow meatCountLabel\nshow GrabButton\nshow");
		Assert.Equal("error: no active object eatEnemy", Shows(g, "eatEnemy")[0]);
		var carried = Shows(g, "Sheep(Clone)");
		Assert.StartsWith("Sheep(Clone): pos (0.0, 0.5, 29.", carried[0]); // in the mouth, 4 units further
		Assert.StartsWith("Sheep(Clone): pos (0.0, 0.0, 29.", carried[1]); // dropped on the ground
		Assert.StartsWith("eatEnemy: pos", Shows(g, "eatEnemy")[1]);
		Assert.Equal("meatCountLabel: 1/10", Shows(g, "meatCountLabel")[0]);
		Assert.Equal("error: no active object GrabButton", Shows(g, "GrabButton")[0]);
		Assert.Contains("+20 energy", g.After("show"));
	}

	[Fact]
	public void B10_TheMateFollowsAndJoinsTheFight()
	{
		var g = Play("goto Tiger(Clone)\npress attackBtn\nwait 4\nshow MateBody",
			"'velnotia_rpgdata_find_mate': 1, 'velnotia_rpgdata_hunt_family': 1");
		var m = Regex.Match(Shows(g, "MateBody")[0], @"pos \((-?[\d.]+), 0\.0, (-?[\d.]+)\)");
		double dx = double.Parse(m.Groups[1].Value) + 12, dz = double.Parse(m.Groups[2].Value) + 10;
		Assert.True(Math.Sqrt(dx * dx + dz * dz) < 3, "the mate ran from (2, -3) to the tiger at (-12, -10)");
	}

	[Fact]
	public void B11_DeathRestartsTheLocationAfterThreeSeconds()
	{
		var g = Play(string.Concat(Enumerable.Repeat("key Space\n", 10)) + "show Player\nwait 2.5\nwait 2\nshow playerHpLabel\nshow Player");
		Assert.EndsWith("dead", Shows(g, "Player")[0]);
		Assert.Contains("Analytics: PlayerDied", g.Output);
		Assert.Contains("Ads: interstitial not available", g.After("wait 2.5"));
		Assert.Equal("playerHpLabel: 100/100", Shows(g, "playerHpLabel")[0]);
		Assert.EndsWith("idle", Shows(g, "Player")[1]);
	}

	[Fact]
	public void B12_PauseStopsCreaturesAndResumeRestartsThem()
	{
		var g = Play("goto lionSpot\nwait 2\npress pauseBtn\nshow playerHpLabel\nwait 3\nshow playerHpLabel\nshow pauseWindow\npress resumeBtn\nwait 2\nshow playerHpLabel\nshow pauseWindow");
		Assert.Equal(Num(g, "playerHpLabel", 0), Num(g, "playerHpLabel", 1));
		Assert.True(Num(g, "playerHpLabel", 2) < Num(g, "playerHpLabel", 1));
		Assert.Equal("error: no active object pauseWindow", Shows(g, "pauseWindow")[1]);
	}

	[Fact]
	public void B13_ManaSkillsCooldownLevelRuleAndPotions()
	{
		var g = Play("press shieldBtn\nshow playerManaLabel\nshow shield\nwait 5.1\nshow shield\npress shieldBtn\nshow playerManaLabel\npress powerUpBtn\nshow actionButtonActionHint\nkey Space\nkey Space\npress healthPotionBtn\nshow playerHpLabel",
			"'velnotia_rpgdata_potion_health': 1");
		Assert.Equal("playerManaLabel: 80/100", Shows(g, "playerManaLabel")[0]);
		Assert.StartsWith("shield: pos", Shows(g, "shield")[0]);
		Assert.Equal("error: no active object shield", Shows(g, "shield")[1]);
		Assert.Equal("playerManaLabel: 100/100", Shows(g, "playerManaLabel")[1]); // cooling down: not spent again
		Assert.Equal("actionButtonActionHint: Level5Key", Shows(g, "actionButtonActionHint")[0]);
		Assert.Equal("playerHpLabel: 100/100", Shows(g, "playerHpLabel")[0]);
		Assert.Equal("0", Pref(g, "velnotia_rpgdata_potion_health"));
	}

	[Fact]
	public void B14_LieDownSleepRoarAndJumpUntilTheStickMoves()
	{
		var g = Play("show layDownBtn\ngoto restSpot\nwait 0.1\npress layDownBtn\npress sleepBtn\npress roarBtn\npress jumpBtn\nshow Player\nwait 1\nshow Player\nstick 0 1\nshow Player");
		Assert.Equal("error: no active object layDownBtn", Shows(g, "layDownBtn")[0]);
		var p = Shows(g, "Player");
		Assert.EndsWith("idle lying sleeping roaring jumping", p[0]);
		Assert.EndsWith("idle lying sleeping roaring", p[1]); // the jump clip ended
		Assert.EndsWith("walking", p[2]);
	}

	[Fact]
	public void B15_WaveArenaSpawnsOneAfterAnotherUntilCleared()
	{
		string kill = "press attackBtn\nwait 1\nshow waveClearedSign\nwait 3\n";
		var g = Play("goto waveGate\n" + kill + kill + kill);
		Assert.Equal(3, Regex.Matches(g.Output, "Enemy name: Jackal\\(Clone\\)").Count);
		Assert.Equal(3, Regex.Matches(g.Output, "KillEnemy Jackal").Count);
		Assert.Equal(new[] { "error: no active object waveClearedSign", "error: no active object waveClearedSign", "waveClearedSign: Wave cleared!" }, Shows(g, "waveClearedSign"));
	}

	[Fact]
	public void B16_TheStatsSheetRowReplacesTheZebrasStats()
	{
		var g = Play("goto Zebra(Clone)\npress attackBtn\nwait 1\nshow playerHpLabel\nshow DamageLabel(Clone)\nshow enemyHpBar");
		Assert.Equal("playerHpLabel: 88/100", Shows(g, "playerHpLabel")[0]); // sheet attack 12, not 8
		bool crit = Shows(g, "DamageLabel(Clone)")[0].Contains("Crit");
		Assert.Contains(crit ? "scale (0.5," : "scale (0.6,", Shows(g, "enemyHpBar")[0]); // of 80 health: 43/80, 50/80
	}

	[Fact]
	public void B17_TheRabbitDropsALootBoxThatGivesAPotion()
	{
		var g = Play("goto Rabbit(Clone)\npress attackBtn\nwait 1\ngoto Rabbit(Clone)\npress attackBtn\nwait 1\nshow lootBox(Clone)\ngoto lootBox(Clone)\nwait 0.1\nshow lootBox(Clone)");
		Assert.StartsWith("lootBox(Clone): pos", Shows(g, "lootBox(Clone)")[0]);
		Assert.Equal("error: no active object lootBox(Clone)", Shows(g, "lootBox(Clone)")[1]);
		Assert.Equal("1", Pref(g, "velnotia_rpgdata_potion_health") + Pref(g, "velnotia_rpgdata_potion_mana"));
	}

	[Fact]
	public void B18_TabAddsXpAndSpaceRemovesHealth()
	{
		var g = Play("key Tab\nshow playerPerCentXp\nkey Space\nshow playerHpLabel");
		Assert.Equal("playerPerCentXp: 99%", Shows(g, "playerPerCentXp")[0]);
		Assert.Equal("playerHpLabel: 90/100", Shows(g, "playerHpLabel")[0]);
	}

	[Fact]
	public void B19_TheOlderAiHyenaChasesAndBites()
	{
		var g = Play("show Hyena\ngoto hyenaSpot\nwait 0.5\nshow Hyena\nwait 0.5\nshow Hyena\nshow playerHpLabel");
		var h = Shows(g, "Hyena");
		Assert.Equal("Hyena: pos (-70.0, 0.0, -20.0) rot (0.0, 0.0, 0.0) idle", h[0]);
		Assert.EndsWith("running", h[1]);
		Assert.EndsWith("running attacking", h[2]);
		Assert.InRange(Num(g, "playerHpLabel"), 90, 95); // a bite of 6, healing 5/s
	}

	// ---- rules ----

	[Fact]
	public void StealthNeedsThePlayerWithinFortyDegreesOfTheBack()
	{
		var g = Play("goto besideSheep\npress attackBtn\nwait 0.4\nshow"); // 45 degrees off its back
		Assert.Matches("DamageLabel\\(Clone\\): (-30|Crit! -37)", g.After("show"));
		Assert.DoesNotContain("Stealth", g.Output);
	}

	[Fact]
	public void LevelUpNeedsMoreThanTheThresholdAndDropsTheSurplus()
	{
		var g = Play("goto behindSheep\npress attack2Btn\nwait 0.5\nshow playerPerCentXp\nshow playerLevelLabel\nkey Tab\nshow playerPerCentXp\nshow playerLevelLabel",
			"'velnotia_rpgsys_xpforobj_player': 80");
		Assert.Equal(new[] { "playerPerCentXp: 100%", "playerPerCentXp: 0%" }, Shows(g, "playerPerCentXp")); // 100 of 100 stays; 199 -> level 2 at 0
		Assert.Equal(new[] { "playerLevelLabel: 1", "playerLevelLabel: 2" }, Shows(g, "playerLevelLabel"));
		Assert.Equal("0", Pref(g, "velnotia_rpgsys_xpforobj_player"));
	}

	[Fact]
	public void ThePlayerDiesOnceAndDoesNotHealAfterwards()
	{
		var g = Play(string.Concat(Enumerable.Repeat("key Space\n", 12)) + "wait 1\nshow playerHpLabel");
		Assert.Single(Regex.Matches(g.Output, "Analytics: PlayerDied"));
		Assert.Equal("playerHpLabel: 0/100", Shows(g, "playerHpLabel")[0]);
	}

	[Fact]
	public void ACalmCreatureLetsThePlayerBeUntilProvoked()
	{
		var g = Play("goto Sheep(Clone)\nwait 2\nshow playerHpLabel\npress attackBtn\nwait 1\nshow playerHpLabel");
		Assert.Equal("playerHpLabel: 100/100", Shows(g, "playerHpLabel")[0]);
		Assert.True(Num(g, "playerHpLabel", 1) <= 92);
	}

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
		go.GetComponent<Stats>().maxHealth = 80; // read on first use
		int died = 0;
		ls.onDied += () => died++;
		ls.takeDamage(30);
		Assert.Equal(0.625f, ls.getHealthLevel());
		ls.takeDamage(60);
		ls.takeDamage(10);
		ls.incHealth(50);
		ls.RestoreHealth();
		Assert.Equal(1, died);
		Assert.Equal(0, ls.CurrentHealth);
		Assert.False(go.GetComponent<AnimalBehaviorTest>().IsAlive);
		UnityEngine.Object.Destroy(go);
	}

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
