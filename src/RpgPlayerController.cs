/*
 * Drives the player animal by turning stick and keyboard axes plus one-shot action flags into
 * movement input, animation states, attacks on the nearest enemy, and the health, energy and UI
 * updates that follow. Public action methods only raise flags or adjust energy, and FixedUpdate
 * consumes those flags once per physics step, picks an animation state, then clears them all.
 * Update regenerates health and energy once a five-second restore timer has run out, and drains
 * energy while running. Health, experience and level changes arrive as events from the LiveSystem
 * and RpgSystem components, subscribed in OnEnable and Start, and are pushed to CanvasController.
 * Death disables the colliders and schedules ads and a restart through coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using Velnotia;
using Velnotia.SimEngine;
using CnControls;
using UnityEngine;

/// <summary>
/// Only these two components are guaranteed by attributes; Awake also fetches Stats, RpgSystem,
/// AbstractMotor, WeaponController and Animator from the same object.
/// </summary>
[RequireComponent(typeof(AnimalBehaviorTest))]
[RequireComponent(typeof(LiveSystem))]
public class RpgPlayerController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if several instances exist, the last one to wake is kept.
    /// </summary>
    public static RpgPlayerController Instance;

    public GameObject incAttackFxPrefab;
    public GameObject damageLabelPrefab;
    public GameObject healEffectPrefab;
    public GameObject bloodEffectPrefab;
    public GameObject levelUpPrefab;
    public GameObject shield;

    public Transform bloodPosition;
    
    private bool _isRunningAnimationPlaying;

    [Header("Sounds")]
    [Space(5)]
    public string AttackSoundName;
    public string SweepSoundName;
    public string StartAttackVeryFirstTimeSoundName;
    [Range(0, 100)]
    public int chanseToShoutFirstTime;
    public string StepSoundName;
    public string DieSoundName;
    [Space(10)]
    [Header("Grab The In the mouth")]
    public Transform MouthParent;
    /// <summary>
    /// Grab, drop and death handling all dereference this, so it has to be assigned before
    /// GrabTheVictim or DropTheVictimImmediately is called.
    /// </summary>
    public IGrabbable GrabTheVictimGO;

    /// <summary>
    /// One-shot requests raised by the public action methods and cleared at the end of each
    /// FixedUpdate; while paused FixedUpdate returns early, so requests made then wait until
    /// resume.
    /// </summary>
    bool _attackBtnPressed;
    bool _attack2;
    bool _layDown;
    bool _eat;
    bool _endEat;
    bool _sleep;
    bool _roar;
    bool _jump;
    
    /// <summary>
    /// Flipped by GrabTheVictim before the delayed attach or drop runs, so during that 0.6 s wait
    /// it already reflects the requested state.
    /// </summary>
    public bool IsGrabbing { get; private set; }

    AbstractMotor _motor;
    WeaponController _weapons;
    
    PlayerMachine _playerMachine;

    /// <summary>
    /// Current energy, kept within 0..MaxMana() by AddMana and ReduceMana; Start fills it to the
    /// maximum.
    /// </summary>
    private int _mana;
    bool _miss;

    [Space(10)]
    [Header("Family")]
    public FamilyPointStats FamilyPoint;
    
    /// <summary>
    /// Raised with the new value after every AddMana or ReduceMana call, even when clamping left
    /// the value unchanged.
    /// </summary>
    public System.Action<int> OnManaLevelChanged;

    public List<GameObject> CloseTargets => _closeTargets;

    public LiveSystem LS { get; private set; }
    public AnimalBehaviorTest BEHAVIOR { get; private set; }
    public Stats STATS { get; private set; }
    public RpgSystem RPGSYS { get; private set; }
    public WeaponController WEAPONS => _weapons;

    Animator _animator;
    private bool _paused;

    void Awake()
    {
        Instance = this;
        LS = GetComponent<LiveSystem>();
        BEHAVIOR = GetComponent<AnimalBehaviorTest>();
        STATS = GetComponent<Stats>();
        RPGSYS = GetComponent<RpgSystem>();
        _motor = GetComponent<AbstractMotor>();
        _weapons = GetComponent<WeaponController>();
        _animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Runs after Awake on this object, so LS and RPGSYS are already set, but
    /// GameController.Instance must exist by now. Health is refreshed on stats changes as well, so
    /// a new maximum health shows too.
    /// </summary>
    void OnEnable()
    {
        LS.onHealthChanged += UpdateHealthData;
        LS.onDied += OnPlayerDied;
        RPGSYS.onXpChanged += UpdatePlayerXp;
        RPGSYS.OnLevelUp += OnLvlUp;
        RPGSYS.onStatsChanged += UpdateHealthData;
        RPGSYS.onStatsChanged += UpdateManaData;
        GameController.Instance.OnResumed += OnResumed;
        GameController.Instance.OnPaused += OnPaused;
    }

    /// <summary>
    /// Requires a PlayerPosMarker in the scene and copies both its position and its rotation.
    /// </summary>
    public void SetInitialPosition()
    {
        var posMarker = FindObjectOfType<PlayerPosMarker>().transform;
        transform.position = posMarker.position;
        transform.rotation = posMarker.rotation;
    }

    void OnDisable()
    {
        LS.onHealthChanged -= UpdateHealthData;
        LS.onDied -= OnPlayerDied;
        RPGSYS.onXpChanged -= UpdatePlayerXp;
        RPGSYS.OnLevelUp -= OnLvlUp;
        RPGSYS.onStatsChanged -= UpdateHealthData;
        RPGSYS.onStatsChanged -= UpdateManaData;
        // Removes the handler that Start adds; removing a delegate that was never added does
        // nothing.
        RPGSYS.onStatsChanged -= CanvasController.Instance.UpdateStats;
        GameController.Instance.OnResumed -= OnResumed;
        GameController.Instance.OnPaused -= OnPaused;
    }

    void OnResumed()
    {
        _paused = false;
        _animator.speed = 1;
    }

    /// <summary>
    /// Freezes animation and replaces the shared input with zero movement, so the character stops
    /// until FixedUpdate writes input again after resume.
    /// </summary>
    void OnPaused()
    {
        _paused = true;
        _animator.speed = 0;
        PlayerInputController.Instance.Current = new PlayerInput
        {
            MoveInput = Vector3.zero,
            MouseInput = Vector3.zero,
            JumpInput = false
        };
    }

    /// <summary>
    /// _mana is filled before UpdateManaData draws it. PlayerMachine is fetched here, and Update
    /// and FixedUpdate rely on it, which holds because Unity runs Start before the first Update or
    /// FixedUpdate.
    /// </summary>
    void Start()
    {
        UpdateHealthData();
        _mana = MaxMana();
        UpdateManaData();
        UpdatePlayerLvl(RPGSYS.CurrentLevel);
        UpdatePlayerXp();
        FindPets();
        _playerMachine = GetComponent<PlayerMachine>();
        _playerMachine.WalkSpeed = STATS.walkSpeed;
        RPGSYS.onStatsChanged += CanvasController.Instance.UpdateStats;
        SetInitialPosition();
    }

    /// <summary>
    /// Each hit also restarts the five-second delay before health and energy regenerate.
    /// </summary>
    public void OnHit(int damage)
    {
        LS.takeDamage(damage);
        ResetRestoreTimer();
    }

    public int MaxMana()
    {
        // For example, with base 100, 3 points and 10 per point, the maximum is 130.
        return PlayerConfig.MaxEnergy + RPGSYS.ManaPts * PlayerConfig.EnergyPerPoint;
    }

    public int CurrentMana()
    {
        return _mana;
    }

    public void AddMana(int amount)
    {
        // Dead players gain nothing, which also stops regeneration and the level-up refill from
        // raising energy.
        if (LS.isDead())
            return;

        _mana += amount;
        int maxMana = MaxMana();
        if (_mana > maxMana)
            _mana = maxMana;
        ManaLevelChanged();
    }

    public void ReduceMana(int amount)
    {
        _mana -= amount;
        if (_mana < 0)
            _mana = 0;
        ManaLevelChanged();
    }

    public bool HasEnoughMana(int amount)
    {
        // True when amount does not exceed the current energy; equal values pass.
        return _mana - amount >= 0;
    }

    public void ManaLevelChanged()
    {
        UpdateManaData();
        if (OnManaLevelChanged != null)
            OnManaLevelChanged(_mana);
    }

    /// <summary>
    /// Grants the Stats reward values for experience, energy and health, and shows them as labels
    /// over the player.
    /// </summary>
    public void DrinkWater()
    {
        RPGSYS.IncXp(STATS.rewardXp);
        AddMana(STATS.rewardMana);
        LS.incHealth(STATS.rewardHealth);
        RewardLabelsSystem.Show(gameObject, STATS.rewardMana, STATS.rewardHealth, STATS.rewardXp);
    }

    /// <summary>
    /// Gives exactly the same rewards as DrinkWater.
    /// </summary>
    public void EatEnemy()
    {
        DrinkWater();
    }

    public void SpawnIncAttackParticle()
    {
        // Parented to the player 3.45 units above its origin so it follows the character.
        GameObject incAttackFx = Instantiate(incAttackFxPrefab);
        incAttackFx.transform.SetParent(transform);
        incAttackFx.transform.localPosition = new Vector3(0, 3.45f, 0);
        AudioManager.GetInstance().playSoundByKey("castSkill");
    }

    public void RestartGame()
    {
        LoadingSceneController.RestartCurrent();
    }

    public int GetCurrentAttack()
    {
        // Adds a flat 5 when the statue flag is set: with attack 20, the statue on and 2 points at
        // 3 per point, the result is 20 + 5 + 6 = 31.
        int statueBuff = 0;
        if (RpgData.StatueOfMasterChee)
        {
            statueBuff = 5;
        }
        return STATS.attack + statueBuff + RPGSYS.AttackPts * PlayerConfig.AttackPerPoint;
    }

    public int GetCurrentCrit()
    {
        return STATS.critPercents;
    }

    public void AttackBtnAction()
    {
        _attackBtnPressed = true;
    }
    
    public void Attack2Action()
    {
        _attack2 = true;
    }

    public void LayDown()
    {
        _layDown = true;
    }

    /// <summary>
    /// Drops at once, without the 0.6 s delay or the eat animation of GrabTheVictim.
    /// </summary>
    public void DropTheVictimImmediately()
    {
        IsGrabbing = false;
        GrabTheVictimGO.BeenDropped();
    }

    /// <summary>
    /// Acts as a toggle: the first call grabs and the next call releases.
    /// </summary>
    public void GrabTheVictim()
    {
        IsGrabbing = !IsGrabbing;
        StartCoroutine(GrabTheVictimWithDelay(0.6f));
    }

    /// <summary>
    /// Starts the eat animation now and ends it after the delay. Only then is the victim parented
    /// to MouthParent and the action buttons hidden; when releasing, the buttons are restored and
    /// the victim is told it was dropped.
    /// </summary>
    IEnumerator GrabTheVictimWithDelay(float delay)
    {
        _eat = true;
        
        yield return new WaitForSeconds(delay);

        _endEat = true;
        if (IsGrabbing)
        {
            GrabTheVictimGO.gameObject.transform.SetParent(MouthParent);
            GrabTheVictimGO.BeenGrabbed();
            CanvasController.Instance.SetButtonViews(false);
            CanvasController.Instance.SetEatButton(false);
        }
        else
        {
            CanvasController.Instance.SetButtonViews(true);
            CanvasController.Instance.SetEatButton(true);
            GrabTheVictimGO.BeenDropped();
        }
    }

    /// <summary>
    /// Pets eat alongside the player, and EndEat returns them to idle.
    /// </summary>
    public void Eat()
    {
        _eat = true;
        EatPets();
    }

    public void EndEat()
    {
        _endEat = true;
        PetsIdle();
    }

    public void Sleep()
    {
        _sleep = true;
    }

    public void Roar()
    {
        _roar = true;
    }

    public void PetsIdle()
    {
        foreach (var pet in _pets)
            pet.Idle();
    }

    public void SpawnHealPrefab()
    {
        GameObject heal = Instantiate(healEffectPrefab);
        heal.transform.SetParent(transform);
        heal.transform.localPosition = new Vector3(0, 3.45f, 0);
    }

    public void Jump()
    {
        _jump = true;
    }

    public void EnablePets(bool state)
    {
        Debug.Log("EnablePets");
        foreach (var pet in _pets)
            pet.enabled = state;
    }

    public void FindPets()
    {
        // Only pets that are enabled at this moment are collected, each once.
        foreach (var pet in FindObjectsOfType<PetAi>())
        {
            if (pet.enabled && !_pets.Contains(pet))
                _pets.Add(pet);
        }
        // Clears entries whose objects were destroyed, which compare equal to null in Unity.
        _pets.RemoveAll(t => t == null);
    }

    /// <summary>
    /// A level-up refills health and energy; AddMana clamps MaxMana() to the new maximum.
    /// </summary>
    void OnLvlUp(int lvl)
    {
        LS.RestoreHealth();
        AddMana(MaxMana());
        SpawnLevelUpPrefab();
        UpdatePlayerLvl(lvl);
    }

    void UpdatePlayerXp()
    {
        CanvasController.Instance.SetPlayerXp(RPGSYS.CurrentXp, RPGSYS.MaxXp);
    }

    void UpdatePlayerLvl(int lvl)
    {
        CanvasController.Instance.SetPlayerLevel(lvl);
    }

    void SpawnLevelUpPrefab()
    {
        AudioManager.GetInstance().playSoundByKey("holy_sound");
        GameObject levelUp = Instantiate(levelUpPrefab);
        levelUp.transform.SetParent(transform);
        levelUp.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// If the player is carrying a victim, GrabTheVictim toggles grabbing off and drops it after
    /// its delay. Colliders are disabled at once, ads come after 2 s and the restart after 3 s.
    /// </summary>
    void OnPlayerDied()
    {
        if (IsGrabbing)
        {
            GrabTheVictim();
            CanvasController.Instance.SetGrabButton(false);
        }
        AudioManager.GetInstance().playSoundByKey(DieSoundName);
        StartCoroutine(ShowGameOverScreen());
        foreach (var col in GetComponents<Collider>())
            col.enabled = false;
        AnalyticsController.Instance.PlayerDied();
        StartCoroutine(ShowAdsAfterDied(2));
    }

    /// <summary>
    /// _askForVideoAds starts true and flips after each death on this instance. Deaths therefore
    /// alternate between asking to watch a video (except when the next scene is "snowscene") and a
    /// plain restart.
    /// </summary>
    IEnumerator ShowGameOverScreen()
    {
        yield return new WaitForSeconds(3);
        if (_askForVideoAds)
        {
            Debug.LogFormat("[{0}] : NextScene {1} ", name, CoreConfig.NextScene);
            if (CoreConfig.NextScene != "snowscene")
                GameController.Instance.RestartGameAndAskForAdsWatching();
            else
                GameController.Instance.RestartGame();
        }
        else
        {
            GameController.Instance.RestartGame();
        }
        _askForVideoAds = !_askForVideoAds;
    }

    /// <summary>
    /// Heavy attack that takes the same path as OnAttack, with damage scaled by 1.5.
    /// </summary>
    void OnAttack2()
    {
        OnAttack(1.5f);
    }

    void OnStepDown()
    {
        AudioManager.GetInstance().playSoundByKey(StepSoundName);
    }

    void CheetahRoar()
    {
        AudioManager.GetInstance().playSoundByKey("cheetah_roar");
    }

    public MobAi LastTarget { get; private set; }

    private void OnStealthAttack()
    {
        RpgUtils.SpawnTMProLabelOverObject(_nearest.gameObject, PrefabManager.StealthAttackLabel);
    }

    /// <summary>
    /// Targets the enemy found by the last FixedUpdate; with none, only the sweep sound plays. Pets
    /// are sent at it even if the hit is then out of range or angle. Example: attack 20 times 1.5
    /// gives 30, a crit adds (int)(30 * 0.25) = 7 for 37, and a stealth hit doubles that to 74.
    /// </summary>
    void OnAttack(float times = 1.0f)
    {
        if (_nearest == null)
        {
            AudioManager.GetInstance().playSoundByKey(SweepSoundName);
            return;
        }
        LastTarget = _nearest;
        PetAttack(_nearest);
        // Random.Range on ints returns 0..99, so the chance is critPercents in 100; 0 percent
        // never crits.
        bool crit = Random.Range(0, 100) < GetCurrentCrit();
        int damage = (int) (GetCurrentAttack() * times);
        if (crit)
            damage += (int)(damage * 0.25f);
        // Range and angle come from Stats; outside them no damage is dealt.
        CombatData data = RpgUtils.GetCombatData(gameObject, _nearest.gameObject, STATS.hitDistance, STATS.hitAngle);
        if (data.CanAttack)
        {
            bool stealth = false;
            // A stealth hit needs a wandering enemy with the player in its rear half-space and
            // within StealthAttackAngle of straight behind. It replaces the damage label with the
            // stealth label and the sneak sound.
            if (_nearest.IsWandering())
            {
                if (IsPlayerBehind(_nearest.transform))
                {
                    if (GetAngleBehind(_nearest.transform) <= PlayerConfig.StealthAttackAngle)
                    {
                        damage *= 2;
                        stealth = true;
                        OnStealthAttack();
                    }
                }
            }

            _nearest.LS.takeDamage(damage);
            if (!stealth)
                RpgUtils.SpawnDamageLabelTMPro(_nearest.gameObject, PrefabManager.DamageLabel, damage, crit);
            SpawnBlood();
            if (stealth)
                AudioManager.GetInstance().playSoundByKey("sneak_attack");
            else
                AudioManager.GetInstance().playSoundByKey(SweepSoundName);
        }
    }
    
    private void PetAttack(MobAi target)
    {
        foreach (var pet in _pets)
        {
            if (pet != null)
                pet.AttackEnemy(target);
        }
    }

    /// <summary>
    /// Zeroes the height difference so the player only turns around its vertical axis.
    /// </summary>
    void LookAtPos(Vector3 position)
    {
        Vector3 targetPos = position;
        targetPos.y = transform.position.y;
        transform.LookAt(targetPos);
    }

    void CheckLookAt()
    {
        if (_nearest != null)
        {
            LookAtPos(_nearest.gameObject.transform.position);
        }
    }

    void EatPets()
    {
        foreach (var pet in _pets)
            pet.Eat();
    }

    /// <summary>
    /// Above 40% health the blood overlay is off. Below that, its alpha rises linearly from 0.2 at
    /// 40% to 0.9 at zero; at 20% it is 0.7 * 0.5 + 0.2 = 0.55.
    /// </summary>
    void UpdateHealthData()
    {
        CanvasController.Instance.SetPlayerHealth(LS.CurrentHealth, LS.MaxHealth);
        float health_level = LS.getHealthLevel();
        if (health_level > 0.4f)
        { 
            CanvasController.Instance.SetBloodHudState(false);
        }
        else
        {
            CanvasController.Instance.SetBloodHudState(true);
            float aplha = 0.7f * (1 - health_level / 0.4f) + 0.2f;
            CanvasController.Instance.SetBloodMaxAlpha(aplha);
        }
    }

    void UpdateManaData()
    {
        CanvasController.Instance.SetPlayerMana(CurrentMana(), MaxMana());
    }

    /// <summary>
    /// Scans colliders within radius and keeps the closest one that carries MobAi, returning null
    /// if there is none. Dead enemies are not excluded; FixedUpdate checks that itself for the
    /// enemy bar.
    /// </summary>
    MobAi GetNearestObject(float radius)
    {
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, radius);
        Collider myCollider = GetComponent<Collider>();
        MobAi retObject = null;
        float dist = 0;
        foreach (var hitCollider in hitColliders)
        {
            MobAi targetElement = hitCollider.GetComponent<MobAi>();
            if (targetElement != null)
            {
                if (retObject == null)
                {
                    retObject = targetElement;
                    dist = Vector3.Distance(transform.position, retObject.transform.position);
                }
                else
                {
                    float newDist = Vector3.Distance(transform.position, hitCollider.transform.position);
                    if (newDist < dist)
                    {
                        dist = newDist;
                        retObject = targetElement;
                    }
                }
            }
        }
        return retObject;
    }

    public void LoadMenu()
    {
        LoadingSceneController.LoadScene("StartScene");
    }

    private readonly List<GameObject> _closeTargets = new List<GameObject>();
    private MobAi _nearest = null;
    
    void SpawnBlood()
    {
    }

    /// <summary>
    /// Also plays a cast sound, but only when the shield is turned on.
    /// </summary>
    public void EnableShield(bool state)
    {
        Debug.Log("Shield : "+ state);
        shield.SetActive(state);
        if (state)
            AudioManager.GetInstance().playSoundByKey("castSkill2");
    }

    private readonly List<PetAi> _pets = new List<PetAi>();

    private float _angleCorection = 30;

    bool _canSpawnNoManaLabel = true;
    bool _askForVideoAds = true;
    /// <summary>
    /// Regeneration runs only when _restoreTimer is zero; otherwise the timer counts down and is
    /// clamped at zero.
    /// </summary>
    void Update()
    {
        if (_paused)
            return;

        // WalkSpeed is written only when IsRunning changes, tracked through _wasRunning, not every
        // frame.
        if (!_wasRunning && RPGSYS.IsRunning)
            _playerMachine.WalkSpeed = STATS.runSpeed;
        if (_wasRunning && !RPGSYS.IsRunning)
            _playerMachine.WalkSpeed = STATS.walkSpeed;
        _wasRunning = RPGSYS.IsRunning;
        if (_restoreTimer == 0)
        {
            if (!LS.FullHealth())
            {
                // Fractions carry over between frames. At a rate of 10 per second and 0.016 s
                // frames, each frame adds 0.16; on the seventh frame 1.12 has built up, so 1 point
                // is applied and 0.12 is kept.
                _hpAccum += Time.deltaTime * PlayerConfig.HealthRestoreSpeed;
                int hpOnAccum = (int) _hpAccum;
                LS.incHealth(hpOnAccum);
                _hpAccum -= hpOnAccum;
            }
            if (_mana < MaxMana())
            {
                _manaAccum += Time.deltaTime * PlayerConfig.EnergyRestoreSpeed;
                int manaOnAccum = (int) _manaAccum;
                AddMana(manaOnAccum);
                _manaAccum -= manaOnAccum;
            }
        }
        else
        {
            _restoreTimer -= Time.deltaTime;
            if (_restoreTimer < 0)
                _restoreTimer = 0;
        }

        // Energy drains only while running and while the running animation is active, which
        // FixedUpdate sets when moving forward. Running stops once energy reaches zero.
        if (RPGSYS.IsRunning && _isRunningAnimationPlaying)
        {
            if (_mana == 0)
            {
                RPGSYS.IsRunning = false;
            }
            else
            {
                _manaAccumRunning += Time.deltaTime * PlayerConfig.RunDecreaseEnergySpeed;
                int manaOnAccum = (int) _manaAccumRunning;
                ReduceMana(manaOnAccum);
                _manaAccumRunning -= manaOnAccum;
            }
        }
    }

    /// <summary>
    /// Seconds left before regeneration resumes; ResetRestoreTimer sets it to 5, and zero means
    /// regeneration is active.
    /// </summary>
    float _restoreTimer;
    float _hpAccum;
    float _manaAccum;
    float _manaAccumRunning;

    /// <summary>
    /// Limits the "No energy!" label to at most one every three seconds.
    /// </summary>
    IEnumerator ResetLabelDelay()
    {
        yield return new WaitForSeconds(3);
        _canSpawnNoManaLabel = true;
    }

    /// <summary>
    /// Runs 2 s after death, before ShowGameOverScreen flips _askForVideoAds. When a video ad is
    /// available, the interstitial shows only on deaths that will not ask for a video; otherwise it
    /// shows whenever an AdsController exists.
    /// </summary>
    IEnumerator ShowAdsAfterDied(float time)
    {
        yield return new WaitForSeconds(time);
        if (AdsController.Instance != null && AdsController.Instance.IsVideoAdsAvailable())
        {
            if (!_askForVideoAds && AdsController.Instance != null)
                AdsController.Instance.ShowInterstitial();
        }
        else
        {
            if (AdsController.Instance != null)
                AdsController.Instance.ShowInterstitial();
        }
    }
    
    /// <summary>
    /// Once BEHAVIOR reports the player is not alive, input is cleared every step and nothing else
    /// runs, so pending action flags stay set.
    /// </summary>
    void FixedUpdate()
    {
        if (_paused)
            return;

        if (!BEHAVIOR.IsAlive)
        {
            PlayerInputController.Instance.Current = new PlayerInput();
            return;
        }
        // Refreshes _nearest each step; OnAttack, CheckLookAt and MakeClosedTargetPeaceful all use
        // this value.
        _nearest = GetNearestObject(STATS.hitDistance);
        if (_nearest != null && !_nearest.LS.isDead())
        {
            CanvasController.Instance.ShowEnemyBar(true);
            CanvasController.Instance.SetEnemyHealth(_nearest.LS.getHealthLevel());
            CanvasController.Instance.SetEnemyIcon(_nearest.MapMarker.markerSprite);
        }
        else
            CanvasController.Instance.ShowEnemyBar(false);
        float horiz = GetHorizontalAxis();
        float vert = GetVerticalAxis();

        // Movement is zeroed during an attack animation so the character stands while striking;
        // the turning below is also skipped then.
        float moveScale = (BEHAVIOR.IsAttackAnimation ? 0 : 1);
        
        PlayerInputController.Instance.Current = new PlayerInput
        {
            MoveInput = new Vector3(horiz * moveScale, 0, vert * moveScale),
            MouseInput = Vector3.zero,
            JumpInput = false
        };
        
        bool hasMoveInput = Mathf.Abs(horiz) > 0.1f || Mathf.Abs(vert) > 0.1f;
        // Running with stick input delays regeneration; holding IsRunning while standing still
        // does not.
        if (RPGSYS.IsRunning && hasMoveInput)
            ResetRestoreTimer();

        bool hit = hitBtn();
        // A basic attack costs ManaDecreasePerHit energy and needs the current attack animation to
        // be over; the player turns to face the nearest enemy first.
        if (hit
            && !BEHAVIOR.IsAttackAnimation
            && _mana >= PlayerConfig.ManaDecreasePerHit )
        {
            CheckLookAt();
            BEHAVIOR.Attack();

            ReduceMana(PlayerConfig.ManaDecreasePerHit);
            _miss = false;
            
            
            
            _isRunningAnimationPlaying = false;
        }

        // The same press without enough energy shows a label instead, at most once every three
        // seconds.
        if (_canSpawnNoManaLabel
            && hit
            && !BEHAVIOR.IsAttackAnimation 
            && _mana < PlayerConfig.ManaDecreasePerHit)
        {
            RewardLabelsSystem.SpawnLabel(gameObject, Color.blue, "No energy!");
            _canSpawnNoManaLabel = false;
            StartCoroutine(ResetLabelDelay());
        }

        // The second attack is gated only by the animation and costs no energy.
        if (_attack2
            && !BEHAVIOR.IsAttackAnimation)
        {
            CheckLookAt();
            BEHAVIOR.Attack2();
            _miss = false;
            
            _isRunningAnimationPlaying = false;
        }

        if (_jump)
            BEHAVIOR.Jump();

        if (_layDown)
            BEHAVIOR.LayDown();
        if (_eat)
            BEHAVIOR.Eat();
        if (_endEat)
            BEHAVIOR.EndEat();
        if (_roar)
            BEHAVIOR.Roar();
        if (_sleep)
            BEHAVIOR.Sleep();

        // Forward while running plays running, and backward plays walking back and cancels
        // running. Forward alone plays walking. No input shows idle unless lying, sleeping,
        // eating, roaring or jumping is active.
        if (!BEHAVIOR.IsAttackAnimation)
        {
            if (hasMoveInput)
            {
                BEHAVIOR.TurnAllStatesOff();
                if (RPGSYS.IsRunning && vert > 0.1f)
                {
                    BEHAVIOR.EnableState(AnimalBehaviorTest.AnimalState.ANIMAL_RUNNING);
                    
                    _isRunningAnimationPlaying = true;
                }
                else if (vert < -0.1f)
                {
                    BEHAVIOR.EnableState(AnimalBehaviorTest.AnimalState.ANIMAL_WALKING_BACK);
                    RPGSYS.IsRunning = false;
                    
                    _isRunningAnimationPlaying = false;
                }
                else if (vert > 0.1f)
                {
                    BEHAVIOR.EnableState(AnimalBehaviorTest.AnimalState.ANIMAL_WALKING);
                    _isRunningAnimationPlaying = false;
                }
            }
            else if (!BEHAVIOR.IsLayDown && !BEHAVIOR.IsSleep && !BEHAVIOR.IsEat && !BEHAVIOR.IsRoar && !BEHAVIOR.IsJump)
            {
                BEHAVIOR.EnableState(AnimalBehaviorTest.AnimalState.ANIMAL_IDLE);
                _isRunningAnimationPlaying = false;
            }

            // Turning on the spot shows the walking state; with forward or back input, the state
            // picked above is kept.
            if (Mathf.Abs(horiz) > 0.1f)
            {
                _motor.Turn(horiz);
                if (Mathf.Abs(vert) < 0.1f)
                {
                    BEHAVIOR.EnableState(AnimalBehaviorTest.AnimalState.ANIMAL_WALKING);
                    _isRunningAnimationPlaying = false;
                }
            }
        }

        // All one-shot requests are cleared here whether or not they were acted on, so an attack
        // pressed mid-animation is dropped.
        _attackBtnPressed = false;
        _attack2 = false;
        _layDown = false;
        _eat = false;
        _endEat = false;
        _roar = false;
        _sleep = false;
        _jump = false;
    }

    public void ResetRestoreTimer()
    {
        _restoreTimer = 5;
    }

    /// <summary>
    /// The virtual stick wins whenever it reads nonzero; otherwise the Input Manager axis is used.
    /// </summary>
    float GetVerticalAxis()
    {
        float stickAxis = CnInputManager.GetAxis("Vertical");
        float inputAxis = Input.GetAxis("Vertical");
        if (stickAxis != 0)
            return stickAxis;
        return inputAxis;
    }

    float GetHorizontalAxis()
    {
        float stickAxis = CnInputManager.GetAxis("Horizontal");
        float inputAxis = Input.GetAxis("Horizontal");
        if ( stickAxis != 0)
            return stickAxis;
        return inputAxis;
    }

    bool hitBtn()
    {
        return _attackBtnPressed;
    }

    /// <summary>
    /// Acts on the enemy found in the latest FixedUpdate, if there is one.
    /// </summary>
    public void MakeClosedTargetPeaceful()
    {
        if (_nearest != null)
        {
            _nearest.MakePeaceful();
        }
    }

    private bool _wasRunning;

    /// <summary>
    /// A negative dot product means the player lies in the half-space behind the enemy's facing.
    /// </summary>
    bool IsPlayerBehind(Transform other)
    {
        Vector3 otherToMe = transform.position - other.position;
        return Vector3.Dot(other.transform.forward, otherToMe) < 0;
    }

    /// <summary>
    /// Returns the angle in degrees, 0 to 180, between the enemy's back direction and the direction
    /// to the player; 0 means directly behind.
    /// </summary>
    float GetAngleBehind(Transform other)
    {
        Vector3 otherBack = -other.forward;
        Vector3 otherToMe = transform.position - other.position;
        return Mathf.Abs(Vector3.Angle(otherBack, otherToMe));
    }
}
