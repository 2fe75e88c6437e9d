/*
 * Runs a three-day cycle of daily coin rewards and keeps the claimed day and the last claim time
 * in PlayerPrefs. Awake either pays day 1 at once or calls CheckTimer, which measures the time
 * since the last claim. Once a day has passed, CheckTimer calls RewardUser. RewardUser shows the
 * panel, animates the slot for the day, advances the stored day, saves the time and pays that
 * slot's coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardManager : MonoBehaviour {
	public GameObject root;

	public RewardItemController day1;
	public RewardItemController day2;
	public RewardItemController day3;

	private int OpenedDay {
		get { return PlayerPrefs.GetInt("opened_day_reward", 0); }
		set { PlayerPrefs.SetInt("opened_day_reward", value); }
	}

	/// <summary>
	/// Kept as a string because PlayerPrefs stores only ints, floats and strings; the default "0"
	/// means no reward was ever claimed.
	/// </summary>
	private long LastCheckedTime {
		get {
			return System.Convert.ToInt64(PlayerPrefs.GetString("reward_lst_time_checked", "0"));
		}
		set {
			PlayerPrefs.SetString("reward_lst_time_checked", value.ToString("G"));
		}
	}


	private void Awake () {
		// The first launch pays day 1 at once; RewardUser stores the time the next check measures from.
		if (LastCheckedTime == 0) RewardUser();
		else CheckTimer();
	}

	private void CheckTimer () {
		long currentTime = Velnotia.TimelineUtils.CurrentTimeMilis();
		long dif = currentTime - LastCheckedTime;

		const int twoDays = Velnotia.TimelineUtils.DAY_IN_MILLISECONS * 2;

		// Within a day of the last claim nothing is shown.
		if (dif < Velnotia.TimelineUtils.DAY_IN_MILLISECONS) {
			return;
		}
		else if (dif >= Velnotia.TimelineUtils.DAY_IN_MILLISECONS && dif < twoDays) {
			RewardUser();
		}
		else if (dif > twoDays) {
			// A gap of more than two days breaks the streak, so the cycle restarts at day 1.
			OpenedDay = 0;
			RewardUser();
		}
	}

	private void RewardUser () {
		root.SetActive(true);
		if (OpenedDay == 0) {
			day1.UnlockReward();
			OpenedDay = 1;
			LastCheckedTime = Velnotia.TimelineUtils.CurrentTimeMilis();
			RpgData.AddCoins(day1.Reward);
		}
		else if (OpenedDay == 1) {
			day1.AlreadyUnlockedReward();
			day2.UnlockReward();
			OpenedDay = 2;
			LastCheckedTime = Velnotia.TimelineUtils.CurrentTimeMilis();
			RpgData.AddCoins(day2.Reward);
		}
		else if (OpenedDay == 2) {
			day1.AlreadyUnlockedReward();
			day2.AlreadyUnlockedReward();
			day3.UnlockReward();
			// After day 3 the cycle wraps to 0, so the next claim pays day 1 again.
			OpenedDay = 0;
			LastCheckedTime = Velnotia.TimelineUtils.CurrentTimeMilis();
			RpgData.AddCoins(day3.Reward);
		}
	}
}
