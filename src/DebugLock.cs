/*
 * Drives four animators through a shared integer lockState parameter. Idle sets all four to 0 and
 * Unlock sets all four to 1. Unlocked sets 2 on the main animator only and leaves the other three
 * in their last state.
 */
using UnityEngine;

public class DebugLock : MonoBehaviour {

	public Animator animator;
	public Animator coinTextAnimator;
	public Animator lockAnimator;
	public Animator lockLightAnimator;

    public void Idle() {
        animator.SetInteger("lockState", 0);
        coinTextAnimator.SetInteger("lockState", 0);
        lockAnimator.SetInteger("lockState", 0);
        lockLightAnimator.SetInteger("lockState", 0);
    }

    public void Unlock () {
		animator.SetInteger("lockState", 1);
		coinTextAnimator.SetInteger("lockState", 1);
		lockAnimator.SetInteger("lockState", 1);
		lockLightAnimator.SetInteger("lockState", 1);
	}

	public void Unlocked() {
		animator.SetInteger("lockState", 2);
	}
}
