/*
 * Drives a pet companion that wanders, follows the player around an offset of the player's family
 * point, and fights MobAi targets. FixedUpdate runs a state machine on _aiState, while Update only
 * counts down the wander timer and the attack window. AttackEnemy, Eat and Idle set the state from
 * outside. OnAttackEnded, OnAttack and the LiveSystem and pause callbacks feed events back into
 * it. Start caches every component and subscribes the callbacks, so it has to run before any of
 * them fire.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PetAi : MonoBehaviour
{
    /// <summary>
    /// Written into _stats.runSpeed by RunToPlayerForward: the big-range speed while closing in on
    /// the family point, and the small-range speed once the pet is inside.
    /// </summary>
    const float CHASING_SPEED_SMALL_RANGE = 6.5f;
    const float CHASING_SPEED_BIG_RANGE  = 8.5f;

    const float EPS = 0.01f;

    /// <summary>
    /// Top-level states dispatched in FixedUpdate; wandering has its own idle/walking sub-state.
    /// </summary>
    public enum AiState
    {
        STATE_WANDERING,
        STATE_CHASING,
        STATE_ATTACKING,
        STATE_EATING
    };

    /// <summary>
    /// Wandering sub-state, alternated by ChangeState each time _timeLeft reaches zero.
    /// </summary>
    public enum WanderState
    {
        STATE_IDLE,
        STATE_WALKING
    };

    public float runAwayTime = 5.0f;
    public GameObject damageLabelPrefab;
    /// <summary>
    /// When true, FixedUpdate keeps running even while RpgData.FindMate is false; only the open
    /// character screen halts it.
    /// </summary>
    public bool IsInteractNotFound;

    [Header("Sounds")]
    [Space(5)]
    public string AttackSoundName;
    public string SweepSoundName;
    public string DieSoundName;

    [Space(5)]
    [Header("World labels")]
    public GameObject nameLabel;
    public GameObject experienceRewardLabel;
    public GameObject manaRewardLabel;
    public GameObject healthRewardLabel;

    public SkinnedMeshRenderer mobBodyRenderer;

    /// <summary>
    /// Length of the attack window in seconds; every AttackEnemy call restarts it, and Update calls
    /// StopAttack when it runs out.
    /// </summary>
    private float ATTACK_TIME = 3f;

    private AnimalBehaviorTest _behavior;

    private Velnotia.SimEngine.AnimalMotor _motor;

    private Velnotia.SimEngine.Stats _stats;

    private WanderState _wanderingState;

    private Vector3 _runDir;

    private Animator _animator;
    private HealthBarWorld _hpBar;

    private Velnotia.SimEngine.LiveSystem _liveSys;
    private TextMesh _name;

    /// <summary>
    /// Per-pet jitter in [-0.7, 0.7] added to the family point radii, e.g. a SmallRadius of 3 with
    /// -0.5 gives an effective 2.5.
    /// </summary>
    private float _randDist = 0;

    public AiState _aiState;
    private List<GameObject> _closeTargets;
    private MobAi _closeTarget;
    private float _attackTimeLeft;

    float shift = 0;
    float oneFifthShift = 0;

    /// <summary>
    /// Set by the GameController pause events; Update and FixedUpdate return at once while it is
    /// set.
    /// </summary>
    bool _paused;

    /// <summary>
    /// Subscribes only if a GameController exists when the pet is enabled; OnDisable removes the
    /// same handlers.
    /// </summary>
    void OnEnable()
    {
        if (GameController.Instance != null)
        {
            GameController.Instance.OnResumed += OnResumed;
            GameController.Instance.OnPaused += OnPaused;
        }
    }

    void OnDisable()
    {
        if (GameController.Instance != null)
        {
            GameController.Instance.OnResumed -= OnResumed;
            GameController.Instance.OnPaused -= OnPaused;
        }
    }


    void OnResumed()
    {
        _paused = false;
        _animator.speed = 1;

        if (_name)
        {
            _name.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// An animator speed of 0 freezes the current animation frame, and the name label is hidden
    /// until OnResumed.
    /// </summary>
    void OnPaused()
    {
        _paused = true;
        _animator.speed = 0;

        if (_name)
        {
            _name.gameObject.SetActive(false);
        }
    }

    void Start()
    {
        _behavior = GetComponent<AnimalBehaviorTest>();
        _motor = GetComponent<Velnotia.SimEngine.AnimalMotor>();
        _stats = GetComponent<Velnotia.SimEngine.Stats>();
        _animator = GetComponent<Animator>();
        _liveSys = GetComponent<Velnotia.SimEngine.LiveSystem>();
        _hpBar = GetComponent<HealthBarWorld>();

        // The first TextMesh found on this object or its children serves as the name label toggled
        // on pause.
        _name = GetComponentInChildren<TextMesh>();

        _behavior.OnAttackEnded += OnAttackEnded;
        _liveSys.onDied += OnDied;
        _liveSys.onHealthChanged += OnTakeDamage;

        // Example: a CubUtils.ShiftPosition of 1.1 gives shift 1.5 and oneFifthShift 0.3.
        shift = CubUtils.ShiftPosition + 0.4f;
        oneFifthShift = shift / 5f;

        CharacterController meCC = GetComponent<CharacterController>();
        CapsuleCollider cc = RpgPlayerController.Instance.GetComponent<CapsuleCollider>();
        // Lets the pet's CharacterController pass through the player's capsule instead of being
        // blocked by it.
        Physics.IgnoreCollision(meCC, cc);

        // This is a global layer setting, so it affects every object on the Animals and Cubs
        // layers, not just this pet.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Animals"), LayerMask.NameToLayer("Cubs"));

        _randDist = Random.Range(-0.7f, 0.7f);

        // The first argument is a float, so the float overload is used: x lies anywhere in [-10,
        // 10] and z in [-7, 7], giving each pet its own slot around the family point.
        _localOffset = new Vector3(Random.Range(-10f,10),0, Random.Range(-7f, 7f));
    }

    private Vector3 _localOffset;

    /// <summary>
    /// Adds the pet's offset to the family point's local position and converts the sum through the
    /// player's transform, so the slot moves and turns with the player. An offset of (5,0,0) lands
    /// 5 units to the player's right of the family point.
    /// </summary>
    Vector3 FamilyPointPos()
    {
        return RpgPlayerController.Instance.transform.TransformPoint(RpgPlayerController.Instance.FamilyPoint.transform.localPosition + _localOffset);
    }

    /// <summary>
    /// Called on every health change: refreshes the world health bar, if there is one, and flashes
    /// the body.
    /// </summary>
    void OnTakeDamage()
    {
        if (_hpBar != null)
        {
            _hpBar.SetHealthLevel(_liveSys.getHealthLevel());
        }

        EnableHightlight();
    }

    bool _isAttackMode;
    bool _isEatkMode;

    /// <summary>
    /// If the pet is already attacking it stays in that state; otherwise it chases the new target.
    /// Attack mode is switched on and the window is reset to the full ATTACK_TIME.
    /// </summary>
    public void AttackEnemy(MobAi closeTarget)
    {
        _closeTarget = closeTarget;

        if (_aiState != AiState.STATE_ATTACKING)
        {
            _aiState = AiState.STATE_CHASING;
        }

        _isAttackMode = true;
        _attackTimeLeft = ATTACK_TIME;
    }

    /// <summary>
    /// Sends the pet chasing unless it is already eating.
    /// </summary>
    public void Eat()
    {
        if (_aiState != AiState.STATE_EATING)
        {
            _aiState = AiState.STATE_CHASING;
        }

        _isEatkMode = true;
    }

    void EnableHightlight()
    {
        // Reading .material gives this renderer its own material instance, so the flash affects
        // only this pet.
        mobBodyRenderer.material.SetFloat("_SelfIllumination", 2);
        StartCoroutine(DisableHightlight());
    }

    /// <summary>
    /// Hits landing less than 0.3 s apart start overlapping coroutines, and the earliest one resets
    /// the illumination to 1.
    /// </summary>
    IEnumerator DisableHightlight()
    {
        yield return new WaitForSeconds(0.3f);
        mobBodyRenderer.material.SetFloat("_SelfIllumination", 1);
    }

    /// <summary>
    /// Death handling: attaches a BodyHider, removes the map marker image, hides the health bar
    /// background and name label, spawns blood and plays the death sound.
    /// </summary>
    void OnDied()
    {
        BodyHider hider = gameObject.AddComponent<BodyHider>();
        hider.Activate();

        MapMarker marker = GetComponent<MapMarker>();
        if (marker != null)
        {
            Destroy(marker.MarkerImage.gameObject);
        }

        if (_hpBar != null)
        {
            _hpBar.BarBg.SetActive(false);
        }

        if (nameLabel != null)
        {
            nameLabel.SetActive(false);
        }

        GetComponent<BloodSpawner>().SpawnBlood();
        Velnotia.AudioManager.GetInstance().playSoundByKey(DieSoundName);
    }

    /// <summary>
    /// Called when an attack finishes. If the target is dead, the wander timer is cleared so
    /// ChangeState picks a new sub-state on the next wandering tick. Otherwise the pet goes back to
    /// chasing, so FixedUpdate checks the range again before the next attack.
    /// </summary>
    void OnAttackEnded()
    {
        if (_closeTarget.LS.isDead())
        {
            _timeLeft = 0;
            StopAttack();
        }
        else
        {
            _aiState = AiState.STATE_CHASING;
        }
    }

    /// <summary>
    /// Deals _stats.attack damage to a living target and plays the attack sound; if the target is
    /// already dead, it ends attack mode instead.
    /// </summary>
    public void OnAttack()
    {
        if (!_closeTarget.LS.isDead())
        {
            _closeTarget.LS.takeDamage(_stats.attack);
			Velnotia.AudioManager.GetInstance().playSoundByKey(AttackSoundName);
        }
        else
        {
            StopAttack();
        }
    }

    private bool VictimInSmallRange()
    {
		if (_closeTarget == null)
		{
			return false;
		}
		
		
        return Vector3.Distance(_closeTarget.transform.position, transform.position) <= _stats.hitDistance;
    }

    /// <summary>
    /// Always false while the player is dead; the radius includes _randDist.
    /// </summary>
    private bool PlayerInSmallRange()
    {
        return RpgPlayerController.Instance.BEHAVIOR.IsAlive && Vector3.Distance(transform.position, FamilyPointPos()) <= RpgPlayerController.Instance.FamilyPoint.SmallRadius + _randDist;
    }

    private bool PlayerInBigRange()
    {
        return RpgPlayerController.Instance.BEHAVIOR.IsAlive && Vector3.Distance(transform.position, FamilyPointPos()) <= RpgPlayerController.Instance.FamilyPoint.BigRadius + _randDist;
    }

    /// <summary>
    /// Measured to the player's own position, not to the family point slot.
    /// </summary>
    private float DistanceToPlayer()
    {
        return Vector3.Distance(transform.position, RpgPlayerController.Instance.transform.position);
    }

    /// <summary>
    /// Reapplies the animation for the current sub-state every fixed tick; the motor is driven only
    /// while walking.
    /// </summary>
    private void CheckWanderSubState()
    {
        switch (_wanderingState)
        {
            case WanderState.STATE_IDLE:
                _behavior.EnableState(AnimalBehaviorTest.AnimalState.ANIMAL_IDLE, false);
                break;
            case WanderState.STATE_WALKING:
                _behavior.EnableState(AnimalBehaviorTest.AnimalState.ANIMAL_WALKING, false);
                _motor.Walk();
                break;
        }
    }

    float _timeLeft = 0;

    /// <summary>
    /// Clamps at zero because ChangeState tests _timeLeft == 0 exactly. For example, 0.01 left with
    /// a deltaTime of 0.02 would give -0.01, which is clamped to 0.
    /// </summary>
    private void UpdateTimer()
    {
        if (_timeLeft > 0)
        {
            _timeLeft -= Time.deltaTime;
            if (_timeLeft < 0)
            {
                _timeLeft = 0;
            }
        }
    }
    void Update()
    {
        if (_paused)
        {
            return;
        }
        UpdateTimer();

        // The > 0 guard makes StopAttack fire once, on the frame the window crosses zero; a window
        // that is already at 0 is ignored.
        if (_attackTimeLeft > 0)
        {
            _attackTimeLeft -= Time.deltaTime;
            if (_attackTimeLeft <= 0)
            {
                StopAttack();
            }
        }
    }

    /// <summary>
    /// Returns the pet to wandering. _closeTarget is kept, and the wander sub-state is left as it
    /// was.
    /// </summary>
    void StopAttack()
    {
        _isAttackMode = false;
        _aiState = AiState.STATE_WANDERING;
        _attackTimeLeft = 0;
    }

    /// <summary>
    /// Acts only when the timer has expired. From idle, a player farther than their senseDistance
    /// triggers chasing, with the sub-state left at idle. Otherwise the pet turns to a random whole
    /// degree (0–359) and walks for 2 or 3 s. After walking it idles for 3, 4 or 5 s, because the
    /// int Random.Range excludes its upper bound.
    /// </summary>
    private void ChangeState()
    {
        if (_timeLeft == 0)
        {
            if (_wanderingState == WanderState.STATE_IDLE)
            {
                float dist = DistanceToPlayer();
                if (dist > RpgPlayerController.Instance.STATS.senseDistance)
                {
                    _aiState = AiState.STATE_CHASING;
                }
                else
                {
                    transform.Rotate(0, Random.Range(0, 360), 0);
                    _timeLeft = Random.Range(2, 4);
                    _wanderingState = WanderState.STATE_WALKING;
                }
            }
            else if (_wanderingState == WanderState.STATE_WALKING)
            {
                _timeLeft = Random.Range(3, 6);
                _wanderingState = WanderState.STATE_IDLE;
            }
        }
    }

    /// <summary>
    /// Only turns the pet; the movement comes from _motor.Run in FixedUpdate. Zeroing y keeps the
    /// turn horizontal. Once the pet is within the player's hitDistance, it drops back to
    /// wandering.
    /// </summary>
    private void RunToPlayer()
    {
        float dist = DistanceToPlayer();
        if (dist > RpgPlayerController.Instance.STATS.hitDistance)
        {
            Vector3 runDir = RpgPlayerController.Instance.transform.position - transform.position;
            runDir.y = 0;
            transform.forward = runDir;
        }
        else
        {
            _aiState = AiState.STATE_WANDERING;
        }
    }

    /// <summary>
    /// Hysteresis flag: set on entering the small radius and cleared only after leaving the big
    /// radius, so the pet does not flicker between the two behaviours near one edge.
    /// </summary>
    bool _reachedInner = false;


    /// <summary>
    /// Example with SmallRadius 2 and BigRadius 5: at distance 6 the pet heads for the slot at 8.5.
    /// On the tick it drops below 2 it only sets the flag. Afterwards, until it reaches 5 or more,
    /// it copies the player's facing at 6.5. These checks use the raw radii without _randDist.
    /// </summary>
    private void RunToPlayerForward()
    {
        float dist = Vector3.Distance(transform.position, FamilyPointPos());
        bool inBigRadius = dist < RpgPlayerController.Instance.FamilyPoint.BigRadius;
        bool inSmallRadius = dist < RpgPlayerController.Instance.FamilyPoint.SmallRadius;

        if(_reachedInner){
            if(!inBigRadius){
                _reachedInner = false;
            }

            else{
                ChangeRunningSpeed(CHASING_SPEED_SMALL_RANGE);
 
                transform.forward =  RpgPlayerController.Instance.transform.forward;  
            }
            return;
		}

        else if(inSmallRadius){
            _reachedInner = true;
        }
        else{
            Vector3 runDir = FamilyPointPos() - transform.position;
            runDir.y = 0;
            transform.forward =  runDir; 
            ChangeRunningSpeed(CHASING_SPEED_BIG_RANGE);

        }
    }

    bool _isPlayerRunning;

    /// <summary>
    /// Without a GameController no gating applies. With one, an open character screen halts the
    /// pet, and unless IsInteractNotFound is set, so does a false RpgData.FindMate.
    /// </summary>
    void FixedUpdate()
    {
        if (_paused)
        {
            return;
        }

        if(GameController.Instance!=null) {
            if (IsInteractNotFound)
            {
                if (GameController.Instance.IsOpenedCharacterScreen)
                {
                    return;
                }
            }
            else if(GameController.Instance.IsOpenedCharacterScreen || !RpgData.FindMate)
            {
                return;
            }
        }

        // Detects the tick on which the player starts running; comparing with _lastPlayerState
        // keeps the delayed coroutine from starting again on every running tick.
        if (!_isAttackMode)
        {
            AnimalBehaviorTest.AnimalState playerState = RpgPlayerController.Instance.BEHAVIOR.State;
            if (playerState == AnimalBehaviorTest.AnimalState.ANIMAL_RUNNING && _lastPlayerState != playerState)
            {
                _isPlayerRunning = true;
                StartCoroutine(StartRunIn(0.5f));
            }
            else if (playerState != AnimalBehaviorTest.AnimalState.ANIMAL_RUNNING)
            {
                _isPlayerRunning = false;
            }

            _lastPlayerState = playerState;
        }

        switch (_aiState)
        {
            case AiState.STATE_WANDERING:
                ChangeState();
                CheckWanderSubState();
                break;
            case AiState.STATE_CHASING:
                // Following the player: while the player runs, the pet takes its slot near the
                // family point; otherwise it heads straight for the player.
                if (!_isAttackMode)
                {
                    if (!_isPlayerRunning)
                    {
                        RunToPlayer();
                    }
                    else
                    {
                        RunToPlayerForward();
                    }

                    _behavior.EnableState(AnimalBehaviorTest.AnimalState.ANIMAL_RUNNING, false);
                    _motor.Run();

                }
                else
                {
                    // Attack mode: the pet attacks once the target is in range, wanders if the
                    // target has died, and otherwise runs at the target.
                    if (PlayerTargetInAttackRange())
                    {
                        _aiState = AiState.STATE_ATTACKING;
                    }
                    else if (_closeTarget.LS.isDead())
                    {
                        _aiState = AiState.STATE_WANDERING;
                    }
                    else
                    {
                        LookAtTarget();
                        _behavior.EnableState(AnimalBehaviorTest.AnimalState.ANIMAL_RUNNING, false);
                        _motor.Run();
                    }
                }
                break;

            // _behavior.Attack is called every fixed tick in this state; the pet leaves it only
            // through OnAttackEnded, OnAttack or StopAttack.
            case AiState.STATE_ATTACKING:
                LookAtTarget();
                _behavior.Attack();
                break;
            case AiState.STATE_EATING:
                LookAtTarget();
                _behavior.Eat();
                break;
        }
    }

    private void LookAtTarget()
    {
        Vector3 dir = _closeTarget.transform.position - transform.position;
        dir.y = 0;
        transform.forward = dir;
    }

    /// <summary>
    /// The value stays on this pet's Stats component until it is changed again, including after
    /// chasing ends.
    /// </summary>
    private void ChangeRunningSpeed(float speed)
    {
        _stats.runSpeed = speed;
    }

    /// <summary>
    /// Switches to chasing after the delay only if the player is still running, so a short burst of
    /// running does not pull the pet along.
    /// </summary>
    private IEnumerator StartRunIn(float t)
    {
        yield return new WaitForSeconds(t);
        if (_isPlayerRunning)
        {
            _aiState = AiState.STATE_CHASING;
        }
    }
    
    AnimalBehaviorTest.AnimalState _lastPlayerState;

    /// <summary>
    /// Requires a living player, a living target and a target within the pet's own hitDistance.
    /// </summary>
    private bool PlayerTargetInAttackRange()
    {
        return RpgPlayerController.Instance.BEHAVIOR.IsAlive && !_closeTarget.LS.isDead() && Vector3.Distance(transform.position, _closeTarget.transform.position) <= _stats.hitDistance;
    }

    /// <summary>
    /// _timeLeft is not touched, so the idle lasts whatever time remains; if none remains,
    /// ChangeState decides on the next wandering tick.
    /// </summary>
    public void Idle()
    {
        _aiState = AiState.STATE_WANDERING;
        _wanderingState = WanderState.STATE_IDLE;
    }

    Vector3 prevPlayerPos;
}
