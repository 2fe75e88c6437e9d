/*
 * Animates one daily reward slot and holds its coin amount. Awake caches the slot's Animator and
 * writes Reward into the first Text on it or its children. UnlockReward sets lockState 1 on all
 * four animators; AlreadyUnlockedReward sets 2 on the slot animator only.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardItemController : MonoBehaviour {

	public int Reward;
	private Animator lockSystemAnimator;

	public Animator coinTextAnimator;
	public Animator lockAnimator;
	public Animator lockLightAnimator;

	private void Awake () {
		lockSystemAnimator = GetComponent<Animator>();
		GetComponentInChildren<Text>().text = Reward.ToString();
	}

	public void UnlockReward() {
		lockSystemAnimator.SetInteger("lockState", 1);
		coinTextAnimator.SetInteger("lockState", 1);
		lockAnimator.SetInteger("lockState", 1); 
		lockLightAnimator.SetInteger("lockState", 1);
	}

	public void AlreadyUnlockedReward () {
		lockSystemAnimator.SetInteger("lockState", 2);
	}


}
