/*
 * Runs a mob's AI and death handling. FixedUpdate drives a four-state machine (wandering, running
 * away, chasing, attacking) based on distance to the player. _timeLeft, counted down in Update,
 * times the wander phases and how long a chase or flight lasts. Damage reported by LiveSystem
 * makes the mob aggressive, and only then does wandering turn into chasing or, for scared mobs,
 * fleeing. On death the mob rewards the player, drops loot, enables its eat trigger and starts a
 * body-hide timer; a grab cancels that timer and a drop restarts it.
 */
using Velnotia;
using Velnotia.SimEngine;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class MobAi : IGrabbable
{
    /// <summary>
    /// Seconds a dead, uneaten body stays before a BodyHider is added. The timer restarts on every
    /// drop.
    /// </summary>
    private const float TimeHideUneatenEnemy = 60;
    /// <summary>
    /// Divides the knock-back push: 30 / 3 gives a starting impact speed of 10 units per second.
    /// </summary>
    private const float Mass = 3f;
    /// <summary>
    /// Beyond this distance FixedUpdate also turns the Animator off.
    /// </summary>
    private const float MaxDist = 100; //for optimization - dont start ai logic if target is too far

    /// <summary>
    /// Picks the reaction when an aggressive mob senses the player: flee if true, chase if false.
    /// </summary>
    public bool isScared;
    /// <summary>
    /// Turned on at death so the body can be eaten.
    /// </summary>
    public GameObject eatController;
    private bool _isEaten;

    [Space(5f)]
    [Header("Sounds")]
    public string AttackSoundName;
    public string DieSoundName;

    private Coroutine _hideBodyCoroutine;
    /// <summary>
    /// Wander sub-state; ChangeState switches it only while _aiState is wandering.
    /// </summary>
    private WanderState _state;
    private AnimalBehaviorTest _behavior;
    private AnimalMotor _motor;
    private Stats _stats;
    private Vector3 _runDir;
    private Animator _animator;
    private HealthBarWorld _hpBar;
    private LiveSystem _liveSys;
    /// <summary>
    /// Shared countdown in seconds: the length of a wander phase, or the chase or flee window.
    /// Update clamps it to exactly 0, which the == 0 checks rely on.
    /// </summary>
    private float _timeLeft;
    /// <summary>
    /// Set by damage or MakeAgressive. Wandering reacts to the player only while this is true, and
    /// the end of a chase or flight clears it.
    /// </summary>
    private bool _isAgressive;
    private QuestItem _questItem;

    private enum AiState
    {
        STATE_WANDERING,
        STATE_RUNNUNG_AWAY,
        STATE_CHASING,
        STATE_ATTACKING
    }

    private AiState _aiState;

    public float runAwayTime = 5;
    public float chaseTime = 5;
    public bool autoTrack = true;
    /// <summary>
    /// Makes the danger sound play once per chase; it is reset when the player leaves sense range
    /// while being chased.
    /// </summary>
    public bool _hasStartedAttack;
    private bool _paused;

    public bool IsEaten
    {
        get { return _isEaten; }
        set { _isEaten = value; }
    }

    public void MakeAgressive()
    {
        _isAgressive = true;
    }

    public LiveSystem LS
    {
        get { return _liveSys; }
    }

    public MapMarker MapMarker { get; private set; }

    public enum WanderState
    {
        STATE_IDLE,
        STATE_WALKING
    }

    public bool IsWandering()
    {
        return _aiState == AiState.STATE_WANDERING;
    }

    private void Awake()
    {

        if (string.IsNullOrEmpty(DieSoundName))
        {
            DieSoundName = "animalDie";
        }

        if (string.IsNullOrEmpty(AttackSoundName))
        {
            AttackSoundName = "sweep";
        }


        _behavior = GetComponent<AnimalBehaviorTest>();
        // The int overload of Random.Range excludes the max, so the first idle phase lasts 3 or 4
        // seconds.
        _timeLeft = Random.Range(3, 5);
        _motor = GetComponent<AnimalMotor>();
        _stats = GetComponent<Stats>();
        _animator = GetComponent<Animator>();
        _liveSys = GetComponent<LiveSystem>();
        _hpBar = GetComponent<HealthBarWorld>();
        _questItem = GetComponent<QuestItem>();
        MapMarker = GetComponent<MapMarker>();
        // This handler is added before OnDied, so the quest item is rewarded first when the mob
        // dies.
        if(_questItem != null)
        {
            _liveSys.onDied += OnRewardQuestItem;
        }
        _behavior.OnAttackEnded += OnAttackEnded;
        _liveSys.onDied += OnDied;
        _liveSys.onHealthChanged += OnTakeDamage;

        // Kept so BeenDropped can put the carried body back under its first parent.
        _parent = gameObject.transform.parent;
    }

    private void Start()
    {
        // Tracking starts here; OnDied and OnDestroy both stop it.
        if (autoTrack && AnimalEnabler.Instance != null)
        {
            AnimalEnabler.Instance.StartTracking(gameObject);
        }
    }

    public void OnAttack()
    {
        // No damage and no sound while the character screen is open.
        if (GameController.Instance.IsOpenedCharacterScreen)
        {
            return;
        }

        RpgPlayerController.Instance.OnHit(_stats.attack);
        AudioManager.GetInstance().playSoundByKey(AttackSoundName);
    }

    public void SetEaten()
    {
        _isEaten = true;

        // Meat is added only below the cap, but the body is hidden either way.
        if (RpgData.MeatCount < RpgData.MeatCountMax)
        {
            RpgData.AddMeat(1);
        }
        AddBodyHider();
    }

    private Vector3 _impact = Vector3.zero;
    private bool _isKnoked;
    private CharacterController _charController;

    public void KnokBack()
    {
        // Pushes backwards along the mob's own facing, not away from the player.
        Vector3 dir = -transform.forward;

        dir.Normalize();
       
        // Each call adds 30 / Mass = 10, so knocks that come before the impact has died down
        // stack.
        _impact += dir.normalized * 30f / Mass;
        
        _isKnoked = true;
        // FixedUpdate's knock-back branch uses this controller, which is fetched only here.
        _charController = GetComponent<CharacterController>();
    }

    public override void BeenGrabbed()
    {
        // Only the first grab after a death or a drop counts: it stops the hide timer and snaps
        // the body to the grab point.
        if (IsCanGrabInMouth)
        {
            StopCoroutine(_hideBodyCoroutine);

            transform.localPosition = GrabPossition.localPosition;
            transform.localRotation = GrabPossition.localRotation;

            IsCanGrabInMouth = false;
        }
    }

    public override void BeenDropped()
    {
        IsCanGrabInMouth = true;

        gameObject.transform.SetParent(_parent);
        Vector3 position = gameObject.transform.position;
        // Puts the dropped body on the terrain surface. SampleHeight is relative to the terrain's
        // origin, so the terrain's y is added.
        position.y = Terrain.activeTerrain.SampleHeight(position) + Terrain.activeTerrain.transform.position.y;
        transform.position = position;
        _hideBodyCoroutine = StartCoroutine(HideBodyIn(TimeHideUneatenEnemy));
    }

    public void MakePeaceful()
    {
        _isAgressive = false;
    }

    private void OnTakeDamage()
    {
        // Any health change, not only a loss, makes the mob aggressive.
        _isAgressive = true;
        if (_hpBar != null)
        {
            _hpBar.SetHealthLevel(_liveSys.getHealthLevel());
        }
    }

    private void OnRewardQuestItem()
    {
        _questItem.RewardItem();
    }

    private void OnDied()
    {
        AudioManager.GetInstance().playSoundByKey(DieSoundName);

        // Markers, health bar and colliders go first, then rewards and loot, then the body becomes
        // grabbable and edible with a hide timer running.
        DestroyLiveElements();
        RewardPlayer();
        DropLoot();

        IsCanGrabInMouth = true;
        _hideBodyCoroutine = StartCoroutine(HideBodyIn(TimeHideUneatenEnemy));
        EnableEatTrigger();

        if (AnimalEnabler.Instance != null)
        {
            AnimalEnabler.Instance.StopTracking(gameObject);
        }

        AnalyticsController.Instance.KillTotal();
        AnalyticsController.Instance.KillEnemy(_stats.name);
    }

    private void DropLoot()
    {
        LootDropper dropper = GetComponent<LootDropper>();
        if(dropper != null)
            dropper.DropLoot();
    }

    private void DestroyLiveElements()
    {
        var mpMarker = GetComponent<MapMarker>();
        if (mpMarker != null)
        {
            // Destroys only the marker image's object; the MapMarker component itself stays.
            Destroy(mpMarker.MarkerImage.gameObject);
        }

        if (_hpBar != null)
        {
            _hpBar.BarBg.SetActive(false);
        }

        // GetComponents reaches only colliders on this GameObject, not those on its children.
        var colliders = GetComponents<Collider>();
        foreach (var col in colliders)
        {
            col.enabled = false;
        }
    }

    private void RewardPlayer()
    {
        RpgPlayerController.Instance.RPGSYS.IncXp(_stats.rewardXp);
        RpgPlayerController.Instance.AddMana(_stats.rewardMana);
        RpgPlayerController.Instance.LS.incHealth(_stats.rewardHealth);
        // A flat 10 coins per kill, whatever the Stats say.
        RpgData.AddCoins(10);

        RewardLabelsSystem.Show(
            this.gameObject,
            _stats.rewardMana,
            _stats.rewardHealth,
            _stats.rewardXp
        );
    }

    private IEnumerator HideBodyIn(float time)
    {
        yield return new WaitForSeconds(time);
        AddBodyHider();
    }

    private void OnDestroy()
    {
        if (AnimalEnabler.Instance != null)
        {
            AnimalEnabler.Instance.StopTracking(gameObject);
        }
    }

    private void AddBodyHider()
    {
        // Each call adds a new BodyHider and activates it at once.
        var component = gameObject.AddComponent<BodyHider>();
        component.Activate();
    }

    private void EnableEatTrigger()
    {
        if (eatController != null)
        {
            eatController.SetActive(true);
        }
    }

    private void OnAttackEnded()
    {
        // Runs when an attack animation ends. If the player is dead, a _timeLeft of 0 makes
        // ChangeState start a new wander phase on the next tick; otherwise the mob keeps chasing.
        if (!RpgPlayerController.Instance.BEHAVIOR.IsAlive)
        {
            _timeLeft = 0;
            _aiState = AiState.STATE_WANDERING;
        }
        else
        {
            _aiState = AiState.STATE_CHASING;
        }
    }

    private void UpdateTimer()
    {
        // Counts down only while the value is positive and clamps it to 0, because the state
        // machine compares _timeLeft with 0 exactly.
        if (_timeLeft > 0)
        {
            _timeLeft -= Time.deltaTime;
            if (_timeLeft < 0)
            {
                _timeLeft = 0;
            }
        }
    }

    private void ChangeState()
    {
        // A phase ends only when the countdown is exactly 0. Idle picks a random heading and walks
        // for 4 to 9 s; walking then idles for 4 to 7 s, since int Random.Range excludes the max.
        if (_timeLeft == 0)
        {
            if (_state == WanderState.STATE_IDLE)
            {
                transform.Rotate(0, Random.Range(0, 360), 0);
                _timeLeft = Random.Range(4, 10);
                _state = WanderState.STATE_WALKING;
            }
            else if (_state == WanderState.STATE_WALKING)
            {
                _timeLeft = Random.Range(4, 8);
                _state = WanderState.STATE_IDLE;
            }
        }
    }

    private bool PlayerInRange()
    {
        return RpgPlayerController.Instance.BEHAVIOR.IsAlive && Vector3.Distance(transform.position, RpgPlayerController.Instance.transform.position) <= _stats.senseDistance;
    }

    private bool PlayerInAttackRange()
    {
        return RpgPlayerController.Instance.BEHAVIOR.IsAlive && Vector3.Distance(transform.position, RpgPlayerController.Instance.transform.position) <= _stats.hitDistance;
    }

    private void CheckWanderSubState()
    {
        // Runs every physics tick while wandering, enabling the behaviour state again and calling
        // Walk each time.
        switch (_state)
        {
            case WanderState.STATE_IDLE:
                _behavior.EnableState(AnimalBehaviorTest.AnimalState.ANIMAL_IDLE);
                break;
            case WanderState.STATE_WALKING:
                _behavior.EnableState(AnimalBehaviorTest.AnimalState.ANIMAL_WALKING);
                _motor.Walk();
                break;
        }
    }

    private void CheckWanderConditions()
    {
        // A player in range changes nothing unless the mob is already aggressive.
        if (PlayerInRange() && _isAgressive)
        {
            if (isScared)
            {
                _aiState = AiState.STATE_RUNNUNG_AWAY;
                _timeLeft = runAwayTime;
                // Facing away from the player's position makes the scared mob run away from it,
                // flattened so it only turns around the vertical axis.
                var away = transform.position - RpgPlayerController.Instance.transform.position;
                away.y = 0;
                transform.forward = away;
            }
            else
            {
                _aiState = AiState.STATE_CHASING;
                _timeLeft = chaseTime;
                if (!_hasStartedAttack)
                {
                    _hasStartedAttack = true;
                    AudioManager.GetInstance().playSoundByKey("danger");
                }

            }
        }
    }

    #region Hack
    /// <summary>
    /// Pause events are subscribed on enable and removed on disable, so they reach only active
    /// mobs.
    /// </summary>
    void OnEnable()
    {
        _animator = GetComponent<Animator>();
        if (GameController.Instance != null)
        {
            GameController.Instance.OnResumed += OnResumed;
        }
        if (GameController.Instance != null)
        {
            GameController.Instance.OnPaused += OnPaused;
        }
    }

    private void OnDisable()
    {
        GameController.Instance.OnResumed -= OnResumed;
        GameController.Instance.OnPaused -= OnPaused;
    }

    void OnResumed()
    {
        _paused = false;
        _animator.speed = 1;
    }

    void OnPaused()
    {
        _paused = true;
        _animator.speed = 0;
    }
    #endregion

    void Update()
    {
        // While paused the countdown stops too, so the timers resume where they left off.
        if (_paused)
        {
            return;
        }
        UpdateTimer();
    }

    private void FixedUpdate()
    {
        if (_paused)
        {
            return;
        }
        #region Hack
        if (GameController.Instance != null)
        {
            if (GameController.Instance.IsOpenedCharacterScreen)
            {
                return;
            }
        }

        // A far mob keeps its state, but its animator is off and it does nothing until the player
        // comes closer.
        float dist = Vector3.Distance(transform.position, RpgPlayerController.Instance.transform.position);
        if (dist > MaxDist)
        {

            _animator.enabled = false;
            return;
        }

        // A dead mob gets its animator turned on again but runs no AI and no knock-back.
        if (!_behavior.IsAlive)
        {
            if (!_animator.enabled)
            {
                _animator.enabled = true;
            }
            return;
        }

        if (!_animator.enabled)
        {
            _animator.enabled = true;
        }
        #endregion

        // Knock-back overrides the AI. It moves by the impact, and Lerp with 8·dt scales the
        // impact by (1 − 8·dt) each tick; it stops below 0.1. Example: 10 with dt 0.02 becomes
        // 8.4, then 7.06, and so on.
        if (_isKnoked)
        {
            _charController.Move(_impact * Time.deltaTime);
            _impact = Vector3.Lerp(_impact, Vector3.zero, 8f * Time.deltaTime);
            if (_impact.magnitude < 0.1f)
            {
                _impact = Vector3.zero;
                _isKnoked = false;
            }
            return;
        }

        switch (_aiState)
        {
            case AiState.STATE_WANDERING:
                {
                    ChangeState();
                    CheckWanderSubState();
                    CheckWanderConditions();
                }
                break;

            case AiState.STATE_RUNNUNG_AWAY:
                {
                    // Flight lasts runAwayTime after the player was last within sense range.
                    if (PlayerInRange())
                    {
                        _timeLeft = runAwayTime;
                    }
                    _behavior.EnableState(AnimalBehaviorTest.AnimalState.ANIMAL_RUNNING);
                    _motor.Run();
                    if (_timeLeft == 0)
                    {
                        // The end of a flight also calms the mob, so it needs fresh damage to
                        // react again.
                        _aiState = AiState.STATE_WANDERING;
                        _isAgressive = false;
                    }
                }
                break;

            case AiState.STATE_CHASING:
                {
                    if (PlayerInRange())
                    {
                        _timeLeft = chaseTime;
                    }
                    else
                    {
                        _hasStartedAttack = false;
                    }

                    // y is zeroed so the mob turns only around the vertical axis while it chases.
                    var dir = RpgPlayerController.Instance.transform.position - transform.position;
                    dir.y = 0;
                    transform.forward = dir;

                    // Attack range is checked before the timeout, so a player within reach is
                    // attacked even when the chase window has run out.
                    if (PlayerInAttackRange())
                    {
                        _aiState = AiState.STATE_ATTACKING;
                    }
                    else if (_timeLeft == 0 || !RpgPlayerController.Instance.BEHAVIOR.IsAlive)
                    {
                        _timeLeft = 0;
                        _aiState = AiState.STATE_WANDERING;
                        _isAgressive = false;
                    }
                    else
                    {
                        _behavior.EnableState(AnimalBehaviorTest.AnimalState.ANIMAL_RUNNING);
                        _motor.Run();
                    }
                }
                break;

            case AiState.STATE_ATTACKING:
                {
                    if (!PlayerInAttackRange())
                    {
                        _aiState = AiState.STATE_CHASING;
                        // Returns without attacking; the next tick turns the mob and runs the
                        // chase.
                        return;
                    }

                    // LookAt works in full 3D, so unlike chasing it can tilt the mob toward the
                    // player's height.
                    transform.LookAt(RpgPlayerController.Instance.transform);
                    // Called every tick in this state; OnAttackEnded moves the mob back to chasing
                    // or wandering.
                    _behavior.Attack();
                }
                break;
        }
    }
}
