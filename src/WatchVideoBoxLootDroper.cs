/*
 * On Start, randomly sets the required Collectible's type and amount: a watch-video reward or a
 * single health or mana potion.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Collectible))]
public class WatchVideoBoxLootDroper : MonoBehaviour
{
	private Collectible _collectible;
	public int chanceWatchVideo = 70;
	public int chanceHealth = 15;
	public int chanceMana = 15;

	void Start ()
	{
		_collectible = GetComponent<Collectible>();
		chooseWhatToDrop();
	}

	void chooseWhatToDrop ()
	{
		// Range(0, 100) yields 0–99; with the defaults, 0–69 picks watch video (amount 5–39),
		// 70–84 a health potion, and 85–99 mana, which takes whatever the first two ranges leave.
		var randValue = UnityEngine.Random.Range(0, 100);
		if(chanceWatchVideo > randValue) {
			_collectible.type = Collectible.CollectibleType.WATCH_VIDEO;
			_collectible.amount = UnityEngine.Random.Range(5, 40);
		} else if( randValue >= chanceWatchVideo && randValue < (chanceWatchVideo + chanceHealth) ) {
			_collectible.amount = 1;
			_collectible.type = Collectible.CollectibleType.HEALTH_POTION;
		} else {
			_collectible.amount = 1;
			_collectible.type = Collectible.CollectibleType.MANA_POTION;
		}
	}
	
}
