// Player part of the scenes (runs first in each game scene): the scene controller and cameras, the
// ground, the player with its stats and clip events, the action buttons wired as the Inspector would,
// the floating-label prefabs (Config/PrefabList), and in desert_scene the creatures with their
// spawners, the lake, the resting spot, the wave arena and the older AnimalAi creature.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using Velnotia;
using Velnotia.SimEngine;

static partial class Scenes
{
	const int TerrainLayer = 8, PlayerLayer = 9, AnimalsLayer = 10, CubsLayer = 11;

	static partial void DesertPlayer()
	{
		World(false);
		Host.Add<AnimalEnabler>("animalEnabler");
		Host.Add<GoogleSheetDataLoader>("sheetLoader").sheetUrl = "Resources/Data/AnimalStats.csv";

		// Wild creatures, one spawner each, far enough apart that a hit reaches only the intended one.
		var sheep = Creature("Sheep", 60, 8, 20);
		Quest(sheep, "SHEEP");
		Spawner(sheep, new Vector3(0, 0, 25));
		Mark("behindSheep", new Vector3(0, 0, 23.5f));
		Mark("besideSheep", new Vector3(1.5f, 0, 23.5f));

		var rabbit = Creature("Rabbit", 60, 4, 15);
		rabbit.GetComponent<MobAi>().isScared = true;
		Quest(rabbit, "RABBIT");
		var drop = rabbit.AddComponent<LootDropper>();
		var box = Trigger("lootBox", null, Vector3.one, Vector3.zero);
		var potions = box.AddComponent<WatchVideoBoxLootDroper>(); // a potion box: health or energy
		potions.chanceWatchVideo = 0;
		potions.chanceHealth = 50;
		drop.lootPrefab = EngineHost.MakePrefab(box);
		Spawner(rabbit, new Vector3(25, 0, 25));

		var lion = Creature("Lion", 100, 8, 40);
		lion.AddComponent<MakeMobAgressive>();
		Quest(lion, "LION");
		Spawner(lion, new Vector3(60, 0, -20));
		Mark("lionSpot", new Vector3(60, 0, -26));

		var tiger = Creature("Tiger", 80, 10, 30);
		tiger.AddComponent<SpawnWithEffect>().effectPrefab = EngineHost.MakePrefab(Host.Make("spawnEffect"));
		tiger.GetComponent<MobAi>().enabled = false;
		tiger.GetComponent<AnimalBehaviorTest>().enabled = false;
		Quest(tiger, "TIGER");
		Spawner(tiger, new Vector3(-12, 0, -10));

		var zebra = Creature("Zebra", 60, 8, 20);
		zebra.AddComponent<StatUpdater>();
		Quest(zebra, "ZEBRA");
		Spawner(zebra, new Vector3(20, 0, 50));

		// The older AI: a scene hyena that chases and bites whoever PlayerControllerTest marks.
		var hyena = Body(Host.Make("Hyena"), "Hyena", 50, 6, 10);
		hyena.transform.position = new Vector3(-70, 0, -20);
		hyena.GetComponent<Stats>().senseDistance = 8;
		hyena.GetComponent<Animator>().AddClipEvent("Attack", 0.7f, "EndAttack");
		hyena.AddComponent<AnimalAi>().soundName = "sweep";
		Mark("hyenaSpot", new Vector3(-70, 0, -26));

		// Water, a resting spot and the wave arena.
		Trigger("lake", null, new Vector3(8, 4, 8), new Vector3(20, 0, -10)).AddComponent<WatterTrigger>();
		Trigger("restSpot", null, new Vector3(4, 2, 4), new Vector3(-15, 0, 15)).AddComponent<LayDownTrigger>();
		var arena = Trigger("waveArena", null, new Vector3(12, 4, 12), new Vector3(40, 0, 40));
		var waves = arena.AddComponent<WaveSpawner>();
		waves.mobPrefab = Creature("Jackal", 30, 5, 10);
		waves.mobCount = 3;
		waves.activeMobs = 1;
		waves.spawnDelay = 3;
		waves.width = waves.height = 0;
		waves.mask = 1 << TerrainLayer;
		var cleared = Host.Add<TextMesh>("waveClearedSign", arena.transform, false);
		cleared.text = "Wave cleared!";
		waves.OnWaveCleared.AddPersistentListener(cleared.gameObject, "SetActive", true);
		Mark("waveGate", new Vector3(40, 0, 37.5f));
	}

	static partial void HomePlayer() { World(true); }

	static partial void SnowPlayer() { World(true); }

	static partial void TutorialPlayer()
	{
		World(true);
		Spawner(Creature("Sheep", 60, 8, 20), new Vector3(0, 0, 15));
	}

	/// <summary>What every game scene holds for the player: controller, camera, ground, sounds, the player, its buttons
	/// (the lie-down group shown from the start, or only at a resting spot).</summary>
	static void World(bool layDownShown)
	{
		PrefabList();
		var gc = Host.Add<GameController>("GameController");
		var cam = Host.Add<Camera>("PlayerCamera");
		cam.tag = "PlayerCamera";
		cam.gameObject.AddComponent<AudioListener>();
		gc.PlayerCamera = cam;
		gc.SmoothFollowCamera = cam.gameObject.AddComponent<RpgCameraController>();
		var ground = Host.Add<Terrain>("terrain");
		ground.tag = "Terrain";
		ground.gameObject.layer = TerrainLayer;
		var audio = Host.Add<AudioManager>("AudioManager");
		string[] keys = { "castSkill", "castSkill2", "cheetah_roar", "danger", "holy_sound", "sneak_attack", "animalDie", "sweep", "step" };
		audio.sounds = System.Array.ConvertAll(keys, k => new AudioManager.Sound { key = k });
		Host.Add<PlayerInputController>("PlayerInputController");
		Host.Add<PlayerPosMarker>("playerStart");
		Buttons(Player(), layDownShown);
	}

	static RpgPlayerController Player()
	{
		var go = Host.Make("Player");
		go.tag = "Player";
		go.layer = PlayerLayer;
		go.AddComponent<ObjectId>().Id = "player";
		var rpg = go.AddComponent<RpgSystem>();
		rpg.xpPerLevel = new[] { 100, 200 };
		rpg.isLevelsEndless = true; // levels go on past the table (badges at 50 and 100)
		go.AddComponent<PlayerLiveSystem>();
		var s = go.AddComponent<Stats>();
		s.name = "Cheetah";
		s.attack = 30;
		s.critPercents = 10;
		s.maxHealth = 100;
		s.hitDistance = 3;
		s.hitAngle = 60;
		s.senseDistance = 15;
		s.walkSpeed = 4;
		s.runSpeed = 8;
		s.rewardXp = 5;
		s.rewardMana = 20;
		s.rewardHealth = 10;
		var a = go.AddComponent<Animator>();
		a.interrupting.Add("Die");
		a.AddClipEvent("Attack", 0.3f, "OnAttack", 1f);
		a.AddClipEvent("Attack", 0.7f, "EndAttack");
		a.AddClipEvent("Attack2", 0.4f, "OnAttack2");
		a.AddClipEvent("Attack2", 0.9f, "EndAttack");
		a.AddClipEvent("Jump", 0.8f, "EndJump");
		a.AddClipEvent("Roar", 0.2f, "CheetahRoar");
		go.AddComponent<AnimalBehaviorTest>();
		go.AddComponent<AnimalMotor>();
		Host.Add<SkinnedMeshRenderer>("PlayerBody", go.transform); // the model that wears the skin
		var aura = Host.Make("defaultAura", go.transform);
		go.AddComponent<WeaponController>().weapons = new[] { new Weapon { name = "Default", weaponViews = new[] { aura } } };
		go.AddComponent<PlayerMachine>();
		go.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
		var p = go.AddComponent<RpgPlayerController>();
		go.AddComponent<PlayerControllerTest>();
		go.AddComponent<FeatureTesting>();
		p.SweepSoundName = "sweep";
		p.DieSoundName = "animalDie";
		p.StepSoundName = "step";
		p.MouthParent = Host.Make("mouth", go.transform).transform;
		p.MouthParent.localPosition = new Vector3(0, 1, 1);
		var fp = Host.Add<FamilyPointStats>("familyPoint", go.transform);
		fp.transform.localPosition = new Vector3(0, 0, -3);
		fp.SmallRadius = 3;
		fp.BigRadius = 6;
		p.FamilyPoint = fp;
		p.shield = Host.Make("shield", go.transform, false);
		p.levelUpPrefab = Fx("levelUpEffect");
		p.incAttackFxPrefab = Fx("powerUpEffect");
		p.healEffectPrefab = Fx("healEffect");
		return p;
	}

	/// <summary>The action buttons (GameButtonsRootObject) and the pause buttons, wired as the Inspector would.</summary>
	static void Buttons(RpgPlayerController p, bool layDownShown)
	{
		var rpg = p.GetComponent<RpgSystem>();
		var root = Host.Make("GameButtonsRootObject").transform;
		Act("attackBtn", root, p, "AttackBtnAction");
		Act("attack2Btn", root, p, "Attack2Action");
		Act("roarBtn", root, p, "Roar");
		Act("jumpBtn", root, p, "Jump");
		var run = Act("runBtn", root, null, null);
		run.onClick.AddPersistentListener(() => rpg.IsRunning = !rpg.IsRunning);
		run.gameObject.AddComponent<RunButtonRuleController>();
		var lay = Host.Make("layDown", root, layDownShown);
		Act("layDownBtn", lay.transform, p, "LayDown");
		Act("sleepBtn", lay.transform, p, "Sleep");
		Act("GrabButton", root, p, "GrabTheVictim").gameObject.SetActive(false);
		Hold("eatEnemy", root);
		Hold("drinkWater", root);

		var shield = Timed<ManaSkillButton>("shieldBtn", root, 5, 10);
		shield.gameObject.AddComponent<ShieldButtonRuleController>().LevelToAllowedUseThisSkill = 1;
		shield.OnActionStarted.AddPersistentListener(p, "EnableShield", true);
		shield.OnActionStarted.AddPersistentListener(rpg, "IsShieldActive", true);
		shield.OnActionEnded.AddPersistentListener(p, "EnableShield", false);
		shield.OnActionEnded.AddPersistentListener(rpg, "IsShieldActive", false);
		var power = Timed<ManaSkillButton>("powerUpBtn", root, 3, 10);
		power.gameObject.AddComponent<PowerUpButtonRuleController>().LevelToAllowedUseThisSkill = 5;
		power.OnActionStarted.AddPersistentListener(p, "SpawnIncAttackParticle");
		var health = Timed<PotionSkillButton>("healthPotionBtn", root, 1, 5);
		health.potionType = PotionSkillButton.PotionType.POTION_HEALTH;
		health.OnActionStarted.AddPersistentListener(p.GetComponent<LiveSystem>(), "RestoreHealth");
		health.OnActionStarted.AddPersistentListener(p, "SpawnHealPrefab");
		var mana = Timed<PotionSkillButton>("manaPotionBtn", root, 1, 5);
		mana.potionType = PotionSkillButton.PotionType.POTION_MANA;
		mana.OnActionStarted.AddPersistentListener(p, "AddMana", 100);

		var gc = Host.Named("GameController");
		var pause = Host.Make("PauseButtonRootObject").transform;
		var window = Host.Make("pauseWindow", pause, false);
		var pb = Act("pauseBtn", pause, gc.GetComponent<GameController>(), "Pause");
		pb.onClick.AddPersistentListener(window, "SetActive", true);
		var rb = Act("resumeBtn", window.transform, gc.GetComponent<GameController>(), "Resume");
		rb.onClick.AddPersistentListener(window, "SetActive", false);
	}

	/// <summary>A button (Image + Button, as rule buttons need) calling target.method on click.</summary>
	static Button Act(string name, Transform parent, Object target, string method)
	{
		var b = Host.Add<Image>(name, parent).gameObject.AddComponent<Button>();
		if (target != null) b.onClick.AddPersistentListener(target, method);
		return b;
	}

	/// <summary>A hold-to-fill button (hidden at first): pointer down/up reach EatButtonController.OnDown/OnUp.</summary>
	static void Hold(string name, Transform parent)
	{
		var go = Host.Add<Image>(name, parent, false).gameObject;
		var eat = go.AddComponent<EatButtonController>();
		eat.ProgressBar = Host.Add<ProgressBar>(name + "Progress", go.transform);
		var trigger = go.AddComponent<EventTrigger>();
		trigger.Add(EventTriggerType.PointerDown, _ => eat.OnDown());
		trigger.Add(EventTriggerType.PointerUp, _ => eat.OnUp());
	}

	static T Timed<T>(string name, Transform parent, float duration, float reset) where T : TimedButton
	{
		var b = Act(name, parent, null, null).gameObject.AddComponent<T>();
		b.durationTime = duration;
		b.resetTime = reset;
		Host.Add<Slider>(name + "Cooldown", b.transform);
		return b;
	}

	/// <summary>The floating labels RpgUtils and RewardLabelsSystem spawn, registered once as Config/PrefabList.</summary>
	static void PrefabList()
	{
		if (Resources.Load("Config/PrefabList") != null) return;
		var list = ScriptableObject.CreateInstance<PrefabDataHolder>();
		list.DamageLabel = LabelPrefab("DamageLabel", "");
		list.StatsLabel = LabelPrefab("StatsLabel", "");
		list.StealthAttackLabel = LabelPrefab("StealthLabel", "Stealth attack!");
		Resources.Register("Config/PrefabList", list);
	}

	static GameObject LabelPrefab(string name, string text)
	{
		var t = Host.Add<TextMeshPro>(name);
		t.text = text;
		t.gameObject.AddComponent<TMProFadeOut>();
		t.gameObject.AddComponent<Destroyer>().DestroyTime = 2;
		return EngineHost.MakePrefab(t.gameObject);
	}

	/// <summary>A short-lived effect prefab.</summary>
	static GameObject Fx(string name)
	{
		var go = Host.Make(name);
		go.AddComponent<Destroyer>().DestroyTime = 3;
		return EngineHost.MakePrefab(go);
	}

	/// <summary>
	/// A wild creature prefab (MobAi): stats, health, clip events (bite at 0.3 s, end at 0.7 s), motor, world
	/// health bar, map marker, mouth pose and the eat trigger its death turns on. Add more components to it.
	/// </summary>
	public static GameObject Creature(string kind, int health, int attack, int rewardXp)
	{
		var go = Body(Host.Make(kind), kind, health, attack, rewardXp);
		var a = go.GetComponent<Animator>();
		a.AddClipEvent("Attack", 0.3f, "OnAttack", 1f);
		a.AddClipEvent("Attack", 0.7f, "EndAttack");
		var ai = go.AddComponent<MobAi>();
		ai.GrabPossition = Host.Make("grabPose", go.transform).transform;
		ai.GrabPossition.localPosition = new Vector3(0, -0.5f, 0.5f);
		var eat = Trigger("eatController", go.transform, new Vector3(4, 2, 4), Vector3.zero);
		eat.AddComponent<EatTrigger>();
		eat.layer = 2; // Ignore Raycast: spawners' ground rays pass through a body's eat zone
		eat.SetActive(false);
		ai.eatController = eat;
		return EngineHost.MakePrefab(go);
	}

	/// <summary>A pet prefab (mate or cub): follows the player and joins its fights; a child TextMesh shows its name.</summary>
	public static GameObject Pet(string name, int attack)
	{
		var go = Body(Host.Make(name), name, 80, attack, 0);
		go.layer = CubsLayer;
		var a = go.GetComponent<Animator>();
		a.AddClipEvent("Attack", 0.3f, "OnAttack", 1f);
		a.AddClipEvent("Attack", 0.7f, "EndAttack");
		go.GetComponent<Stats>().runSpeed = 7;
		var pet = go.AddComponent<PetAi>();
		pet.mobBodyRenderer = Host.Add<SkinnedMeshRenderer>(name + "Body", go.transform);
		pet.nameLabel = Host.Add<TextMesh>(name + "Label", go.transform).gameObject;
		pet.nameLabel.GetComponent<TextMesh>().text = name;
		pet.nameLabel.transform.localPosition = new Vector3(0, 2.5f, 0);
		var blood = Host.Make("blood");
		blood.AddComponent<SpriteRenderer>();
		blood.AddComponent<FadeOut>();
		go.AddComponent<BloodSpawner>().bloodPrefs = new[] { EngineHost.MakePrefab(blood) };
		return EngineHost.MakePrefab(go);
	}

	/// <summary>What every animal carries: stats, health, animator, behaviour, motor, controller, world bar, marker.</summary>
	static GameObject Body(GameObject go, string kind, int health, int attack, int rewardXp)
	{
		go.layer = AnimalsLayer;
		var s = go.AddComponent<Stats>();
		s.name = kind;
		s.maxHealth = health;
		s.attack = attack;
		s.hitDistance = 2;
		s.hitAngle = 60;
		s.senseDistance = 10;
		s.walkSpeed = 2;
		s.runSpeed = 6;
		s.rewardXp = rewardXp;
		s.rewardMana = 10;
		s.rewardHealth = 5;
		go.AddComponent<LiveSystem>();
		go.AddComponent<Animator>().interrupting.Add("Die"); // the death clip cuts a running bite short
		go.AddComponent<AnimalBehaviorTest>();
		go.AddComponent<AnimalMotor>();
		go.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
		var bg = Host.Make("hpBarBg", go.transform);
		bg.transform.localPosition = new Vector3(0, 2.3f, 0);
		var bar = go.AddComponent<HealthBarWorld>();
		bar.BarBg = bg;
		bar.HealthBar = Host.Make("hpBar", bg.transform);
		go.AddComponent<MapMarker>();
		return go;
	}

	static void Quest(GameObject creature, string item)
	{
		creature.AddComponent<QuestItem>().name = new ItemName { name = item };
	}

	/// <summary>One creature of the prefab at exactly pos (a spawn area of zero size), replaced 5 s after it dies.</summary>
	static void Spawner(GameObject prefab, Vector3 pos)
	{
		var s = Host.Add<AnimalSpawner>(prefab.name + "Spawner");
		s.transform.position = pos;
		s.animalPrefab = prefab;
		s.width = s.height = 0;
		s.count = 1;
	}

	/// <summary>A trigger box of that size standing on the ground at pos (local to parent).</summary>
	static GameObject Trigger(string name, Transform parent, Vector3 size, Vector3 pos)
	{
		var box = Host.Add<BoxCollider>(name, parent);
		box.isTrigger = true;
		box.size = size;
		box.center = new Vector3(0, size.y / 2, 0);
		box.transform.localPosition = pos;
		return box.gameObject;
	}

	/// <summary>A named spot for `goto`.</summary>
	static void Mark(string name, Vector3 pos)
	{
		Host.Make(name).transform.position = pos;
	}
}
