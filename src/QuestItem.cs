/*
 * Reports one collected item to RpgData, to the simple quest system when one exists, and to the
 * quest controller only while a current quest remains.
 */
using UnityEngine;
using Velnotia;

public class QuestItem : MonoBehaviour
{
	public ItemName name;

    public void RewardItem()
	{
        RpgData.AddKilled(name, 1);

        if (SimpleQuestSystem.Instance != null)
            SimpleQuestSystem.Instance.RegisterItem(name);

        if (QuestController.Instance != null && QuestController.Instance.CurrentQuest != null)
            QuestController.Instance.CheckInItem(name);
    }
}
