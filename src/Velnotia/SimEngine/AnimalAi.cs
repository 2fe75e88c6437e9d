/*
 * Runs a per-frame state machine for an animal relative to the single player object: wandering
 * (idle and walking on random timers), running away if isScared, chasing otherwise, and attacking.
 * Awake gathers sibling components and subscribes to attack-end, death and health-change events,
 * whose handlers switch state, refresh the health bar or hide the body. One countdown, _timeLeft,
 * drives every timed transition. Beyond 100 units from the player the Animator is disabled and no
 * logic runs.
 */
using UnityEngine;

namespace Velnotia.SimEngine
{
[RequireComponent(typeof (AnimalBehaviorTest))]
public class AnimalAi : MonoBehaviour
{
    private AnimalBehaviorTest _behavior;
    /// <summary>
    /// Seconds left in the current wander phase, flight or chase; UpdateTimer clamps it to exactly
    /// 0 so the equality tests elsewhere work.
    /// </summary>
    private float _timeLeft;
    private AnimalMotor _motor;
    private Stats _stats;
    /// <summary>
    /// Only read while _aiState is STATE_WANDERING; starts as STATE_IDLE, the enum default.
    /// </summary>
    private WanderState _state;
    private Vector3 _runDir;
    private Animator _animator;
    private HealthBarWorld _hpBar;
    private LiveSystem _liveSys;
    /// <summary>
    /// Starts as STATE_WANDERING, the first enum value.
    /// </summary>
    private AiState _aiState;
    public bool isScared;
    public string soundName;
    public float soundDelay;

    private enum AiState
    {
        STATE_WANDERING,
        STATE_RUNNUNG_AWAY,
        STATE_CHASING,
        STATE_ATTACKING,
    }

    public enum WanderState
    {
        STATE_IDLE,
        STATE_WALKING
    }

    public GameObject damagePrefab;
    public GameObject nameLabel;


    private void Awake()
    {
        _behavior = GetComponent<AnimalBehaviorTest>();
        // The integer overload excludes the maximum, so the first wander change comes after 3 or 4
        // seconds.
        _timeLeft = Random.Range(3, 5);
        _motor = GetComponent<AnimalMotor>();
        _stats = GetComponent<Stats>();
        _animator = GetComponent<Animator>();
        _liveSys = GetComponent<LiveSystem>();
        _hpBar = GetComponent<HealthBarWorld>();

        // These subscriptions are the only way the AI leaves STATE_ATTACKING, updates the health
        // bar or reacts to death.
        _behavior.OnAttackEnded += OnAttackEnded;
        _liveSys.onDied += OnDied;
        _liveSys.onHealthChanged += OnTakeDamage;
    }

    void OnTakeDamage()
    {
        _hpBar.SetHealthLevel(_liveSys.getHealthLevel());
    }

    void OnDied()
    {
        // hide body
        var hider = gameObject.AddComponent<BodyHider>();
        // BodyHider destroys this GameObject after its destroyAfter delay.
        hider.Activate();

        // remove marker
        var mapMarker = GetComponent<MapMarker>();
        // Removes only the marker image's GameObject, not the MapMarker component.
        Destroy(mapMarker.MarkerImage.gameObject);

        // hide world hp
        _hpBar.BarBg.SetActive(false);

        if (nameLabel != null)
        {
            nameLabel.SetActive(false);
        }
    }

    void OnAttackEnded()
    {
        // With the player dead, zeroing the timer makes ChangeState pick a new wander phase on the
        // next frame.
        if (!PlayerControllerTest.playerObject.IsAlive)
        {
            _timeLeft = 0;
            _aiState = AiState.STATE_WANDERING;
        }
        else
        {
            _aiState = AiState.STATE_CHASING;
        }
    }

    void OnAttack()
    {
        LiveSystem liveSystem = PlayerControllerTest.playerObject.GetComponent<LiveSystem>();
        // Damage is applied at once; only the sound waits soundDelay seconds.
        liveSystem.takeDamage(_stats.attack);

        StartCoroutine(PlayAttackSound());
    }

    System.Collections.IEnumerator PlayAttackSound()
    {
        yield return new WaitForSeconds(soundDelay);
        AudioManager.GetInstance().playSoundByKey(soundName);
    }

    private void UpdateTimer()
    {
        if (_timeLeft > 0)
        {
            _timeLeft -= Time.deltaTime;
            // Clamp so the timer lands on exactly 0: with 0.01 left and a 0.016 frame it would
            // reach -0.006, which no == 0 test would match.
            if (_timeLeft < 0)
            {
                _timeLeft = 0;
            }
        }
    }

    private void ChangeState()
    {
        if (_timeLeft == 0)
        {
            if (_state == WanderState.STATE_IDLE)
            {
                // Idle to walking: random heading and 4 to 9 whole seconds of walking; walking to
                // idle lasts 4 to 7 seconds.
                transform.Rotate(0, Random.Range(0, 360), 0);
                _timeLeft = Random.Range(4, 10);
                _state = WanderState.STATE_WALKING;
            }
            else
            {
                if (_state == WanderState.STATE_WALKING)
                {
                    _timeLeft = Random.Range(4, 8);
                    _state = WanderState.STATE_IDLE;
                }
            }
        }
    }

    bool PlayerInRange()
    {
        var distance = Vector3.Distance(transform.position, PlayerControllerTest.playerObject.transform.position);
        // A dead player is never in range, whatever the distance.
        return PlayerControllerTest.playerObject.IsAlive && distance <= _stats.senseDistance;
    }

    bool PlayerInAttackRange()
    {
        var distance = Vector3.Distance(transform.position, PlayerControllerTest.playerObject.transform.position);
        return PlayerControllerTest.playerObject.IsAlive && distance <= _stats.hitDistance;
    }

    private void CheckWanderSubState()
    {
        switch (_state)
        {
            case WanderState.STATE_IDLE:
                _behavior.EnableState(AnimalBehaviorTest.AnimalState.ANIMAL_IDLE, false);
                
                break;

            case WanderState.STATE_WALKING:
                _behavior.EnableState(AnimalBehaviorTest.AnimalState.ANIMAL_WALKING, false);
                // Called every frame the walking sub-state holds.
                _motor.Walk();
                break;

            default:
                break;
        }
    }

    public float runAwayTime = 5;
    public float chaseTime = 5;

    private void CheckWanderConditions()
    {
        // Checked each wandering frame after the sub-state has acted, so the switch takes effect
        // on the next frame.
        if (PlayerInRange())
        {
            if (isScared)
            {
                _aiState = AiState.STATE_RUNNUNG_AWAY;
                _timeLeft = runAwayTime;
                // The animal faces away from the player's position, so it runs straight away from it.
                var away = transform.position - PlayerControllerTest.playerObject.transform.position;
                // Zeroing the vertical part keeps the animal upright when the player stands higher
                // or lower.
                away.y = 0;
                transform.forward = away;
            }
            else
            {
                _aiState = AiState.STATE_CHASING;
                _timeLeft = chaseTime;
            }
        }
    }

    void Update()
    {
        // The distance test comes first, so distant animals freeze entirely, with no timer updates
        // or state changes.
        float dst = Vector3.Distance(transform.position, PlayerControllerTest.playerObject.transform.position);
        float SHOW_DISTANCE = 100;
        if (dst > SHOW_DISTANCE)
        {
            _animator.enabled = false;
            return;
        }
        // Dead animals keep the Animator running but skip all AI.
        if (!_behavior.IsAlive)
        {
            if (!_animator.enabled)
                _animator.enabled = true;
            return;
        }
        if (!_animator.enabled)
            _animator.enabled = true;

        UpdateTimer();

        switch (_aiState)
        {
            case AiState.STATE_WANDERING:
                ChangeState();
                CheckWanderSubState();
                CheckWanderConditions();
                break;

            case AiState.STATE_RUNNUNG_AWAY:
                // Refreshing the timer while the player is sensed makes flight last runAwayTime
                // after the player leaves sense range.
                if (PlayerInRange())
                {
                    _timeLeft = runAwayTime;
                }
                _behavior.EnableState(AnimalBehaviorTest.AnimalState.ANIMAL_RUNNING, false);
                _motor.Run();
                if (_timeLeft == 0)
                {
                    _aiState = AiState.STATE_WANDERING;
                }
                break;

            case AiState.STATE_CHASING:
                if (PlayerInRange())
                {
                    _timeLeft = chaseTime;
                }

                // LookAt turns fully toward the player's transform, which can tilt the animal if
                // heights differ.
                transform.LookAt(PlayerControllerTest.playerObject.transform);

                _behavior.EnableState(AnimalBehaviorTest.AnimalState.ANIMAL_RUNNING, false);
                _motor.Run();

                // OnAttack runs once on entering STATE_ATTACKING, so each attack deals damage
                // once; OnAttackEnded returns the AI to chasing or wandering.
                if (PlayerInAttackRange())
                {
                    _aiState = AiState.STATE_ATTACKING;
                    OnAttack();
                }
                else
                {
                    // Chasing ends when the timer runs out with the player out of sense range, or
                    // when the player has died.
                    if (_timeLeft == 0 || !PlayerControllerTest.playerObject.IsAlive)
                    {
                        _timeLeft = 0;
                        _aiState = AiState.STATE_WANDERING;
                        break;
                    }
                }

                break;

            case AiState.STATE_ATTACKING:
                // Called every frame while in this state, until the attack-ended event changes it.
                _behavior.Attack();
                break;

            default:
                break;
        }
    }
}
}
