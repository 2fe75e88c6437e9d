/*
 * Shows one entry of the simple quest system: its coin and XP rewards, and either a progress
 * counter with icon or a claim button once the item count reaches the target. It redraws when
 * enabled and whenever the system reports an update for its questId, and Claim hands the claim to
 * the system.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia
{
	public class SimleQuestView : MonoBehaviour
	{
		/// <summary>
		/// Index into SimpleQuestSystem.questDb.
		/// </summary>
		public int questId;
        public GameObject claimBtn;
        public Text itemCounter;
        public Image icon;
        public Text xpLabel;
        public Text coinsLabel;

        void OnEnable()
		{
			UpdateView();
            // Subscribed here and removed in OnDisable, so only enabled views redraw;
            // SimpleQuestSystem.Instance must already exist.
            SimpleQuestSystem.Instance.onQuestUpdated += UpdateData;
        }

        void OnDisable()
        {
            SimpleQuestSystem.Instance.onQuestUpdated -= UpdateData;
        }

        void UpdateData(int id)
        {
            if (id == questId)
                UpdateView();
        }

        public void UpdateView()
        {
            var q = SimpleQuestSystem.Instance.GetQuestById(questId);
            // Counts are per item name and location, so quests needing the same item share one
            // count.
            var itemCount = SimpleQuestSystem.Instance.GetItemCount(q.itemNAme.name);

            xpLabel.text = q.xpReward.ToString();
            coinsLabel.text = q.coinsReward.ToString();

            // With killCount 10 a count of 10 shows the claim button; the notification and
            // analytics call run on every redraw while complete.
            if (itemCount >= q.killCount)
            {
                claimBtn.SetActive(true);
                itemCounter.gameObject.SetActive(false);
                icon.gameObject.SetActive(false);
                if (QuestNotificatorUIController.I != null)
                {
                    QuestNotificatorUIController.I.ShowNotification();
                }
                AnalyticsController.Instance.QuestDone();
            }
            else
            {
                claimBtn.SetActive(false);
                itemCounter.gameObject.SetActive(true);
                icon.gameObject.SetActive(true);
                // Shown as count over target, e.g. 3/10.
                itemCounter.text = itemCount.ToString() + "/" + q.killCount.ToString();
            }
        }

        public void Claim()
        {
            AudioManager.GetInstance().playSoundByKey("claim");
            AnalyticsController.Instance.Claim();
            SimpleQuestSystem.Instance.ClaimQuest(questId);
        }
	}
}
