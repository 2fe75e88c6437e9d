/*
 * Overwrites a Stats component's combat and reward values with the GoogleSheetDataLoader row that
 * matches its name. It uses data already loaded when the component is enabled, plus any
 * OnStatsUpdated events received while it stays enabled.
 */
using UnityEngine;
using Velnotia.SimEngine;

[RequireComponent(typeof(Stats))]
public class StatUpdater : MonoBehaviour {
	private Stats _stats;
	/// <summary>
	/// Once true, this flag stops the lookup on enable, but rows arriving through the event are
	/// still applied.
	/// </summary>
	private bool _isUpdated = false;

	void Awake() {
		_stats = GetComponent<Stats>();
	}

	private void TryUpdateStats() {
		if (_isUpdated) {
			return;
		}

		if (GoogleSheetDataLoader.I != null) {
			GoogleSheetDataLoader.AnimalStats stats = GoogleSheetDataLoader.I.GetStats(_stats.name);
			if (stats != null) {
				UpdateStatsFromRemote(stats);
			}
		}
	}

	void OnEnable() {
		TryUpdateStats();

		GoogleSheetDataLoader.OnStatsUpdated += UpdateStatsFromRemote;
	}

	void OnDisable() {
		GoogleSheetDataLoader.OnStatsUpdated -= UpdateStatsFromRemote;
	}

	void UpdateStatsFromRemote(GoogleSheetDataLoader.AnimalStats stats) {
		// Rows for other names are ignored. The sheet's health value becomes maxHealth.
		if (stats.name == _stats.name) {
			_stats.attack = stats.attack;
			_stats.maxHealth = stats.health;
			_stats.hitDistance = stats.hitDistance;
			_stats.hitAngle = stats.hitAngle;
			_stats.senseDistance = stats.senseDistance;
			// Rewards
			_stats.rewardXp = stats.rewardXp;
			_stats.rewardMana = stats.rewardMana;
			_stats.rewardHealth = stats.rewardHealth;

			_isUpdated = true;
		}
	}
}
