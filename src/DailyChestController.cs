using UnityEngine;

/// <summary>
/// The winter event's chest. The player walking in sees the quest in progress, the reward once
/// every boss is dead, or when the event comes back after the reward is taken.
/// </summary>
public class DailyChestController : MonoBehaviour {

	private bool _rewardReady;

	public void SetEventCompleted()
	{
		_rewardReady = true;
	}

	public void SetOpened()
	{
		_rewardReady = false;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (!RpgUtils.IsPlayer(other.gameObject))
			return;

		var snowEvent = SnowmanBossController.I;
		// Asked on each visit, since a restarted event does not tell the chest.
		if (!snowEvent.EventCompleted())
		{
			snowEvent.ShowQuestInProgressWindow();
		}
		else if (_rewardReady)
		{
			_rewardReady = false;
			snowEvent.ShowRewardWindow();
		}
		else
		{
			snowEvent.ShowComeBackInWindow();
		}
	}
}
