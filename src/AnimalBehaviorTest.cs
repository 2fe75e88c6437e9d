using System;
using UnityEngine;
using Velnotia.SimEngine;

/// <summary>
/// Drives an animal's Animator and holds its action flags. Animator parameters: int "State" (the
/// AnimalState), triggers "Attack", "Attack2", "Jump", "Roar", "Die", bools "Eat", "LayDown",
/// "Sleep". The clips' events call back by name: EndAttack when an attack clip ends, EndJump when
/// the jump ends.
/// </summary>
public class AnimalBehaviorTest : MonoBehaviour
{
    public enum AnimalState
    {
        ANIMAL_IDLE,
        ANIMAL_WALKING,
        ANIMAL_RUNNING,
        ANIMAL_WALKING_BACK
    }

    public Action OnAttackEnded;

    public AnimalState State { get; private set; }
    public bool IsAttackAnimation { get; private set; }
    public bool IsEat { get; private set; }
    public bool IsLayDown { get; private set; }
    public bool IsSleep { get; private set; }
    public bool IsRoar { get; private set; }
    public bool IsJump { get; private set; }

    public bool IsAlive
    {
        get { return !_liveSystem.isDead(); }
    }

    private Animator _animator;
    private LiveSystem _liveSystem;

    void Awake()
    {
        _animator = GetComponent<Animator>();
        _liveSystem = GetComponent<LiveSystem>();
        _liveSystem.onDied += OnDied;
    }

    /// <summary>
    /// With turnActionsOff a move also ends the poses (lie down, sleep, eat, roar, jump).
    /// </summary>
    public void EnableState(AnimalState state, bool turnActionsOff = true)
    {
        if (turnActionsOff && state != AnimalState.ANIMAL_IDLE)
            TurnAllStatesOff();
        State = state;
        _animator.SetInteger("State", (int)state);
    }

    public void TurnAllStatesOff()
    {
        IsEat = IsLayDown = IsSleep = IsRoar = IsJump = false;
        _animator.SetBool("Eat", false);
        _animator.SetBool("LayDown", false);
        _animator.SetBool("Sleep", false);
    }

    /// <summary>
    /// Ignored while an attack clip plays, so callers may repeat it every step.
    /// </summary>
    public void Attack()
    {
        StartAttack("Attack");
    }

    public void Attack2()
    {
        StartAttack("Attack2");
    }

    public void Eat()
    {
        IsEat = true;
        _animator.SetBool("Eat", true);
    }

    public void EndEat()
    {
        IsEat = false;
        _animator.SetBool("Eat", false);
    }

    public void LayDown()
    {
        IsLayDown = true;
        _animator.SetBool("LayDown", true);
    }

    public void Sleep()
    {
        IsSleep = true;
        _animator.SetBool("Sleep", true);
    }

    public void Roar()
    {
        IsRoar = true;
        _animator.SetTrigger("Roar");
    }

    public void Jump()
    {
        IsJump = true;
        _animator.SetTrigger("Jump");
    }

    private void StartAttack(string trigger)
    {
        if (IsAttackAnimation)
            return;
        IsAttackAnimation = true;
        _animator.SetTrigger(trigger);
    }

    /// <summary>
    /// Animation event at the end of the attack clips.
    /// </summary>
    private void EndAttack()
    {
        IsAttackAnimation = false;
        if (OnAttackEnded != null)
            OnAttackEnded();
    }

    /// <summary>
    /// Animation event at the end of the jump clip.
    /// </summary>
    private void EndJump()
    {
        IsJump = false;
    }

    private void OnDied()
    {
        _animator.SetTrigger("Die");
    }
}
