/*
 * Base component for scene objects that carry an item name and a reward behaviour each subclass
 * supplies.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class AbstractQuestItem : MonoBehaviour {

	public string itemName;

	abstract public void RewardItem ();

}
