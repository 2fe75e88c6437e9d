/*
 * Drives a linear quest chain loaded from the QuestData resource and keeps all progress in
 * PlayerPrefs: the current quest index, each quest's state under a key built from its questId, and
 * item counts per quest and item. Items checked in while the current quest is active raise
 * matching counts, and the quest becomes completed once every required count is reached. Closing a
 * quest rewards the player, advances the index and marks the next quest available. An index equal
 * to the quest count means the chain is finished. Events report state changes, item increments and
 * closing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class QuestController : MonoBehaviour {
	/// <summary>
	/// The first controller to wake stays the instance.
	/// </summary>
	private static QuestController _instance;

	static QuestData _questData;

	public enum QuestState
	{
		QUEST_NOT_OPENED,
		QUEST_AVAILABLE,
		QUEST_ACTIVE,
		QUEST_COMPLETED,
		QUEST_CLOSED
	}

	public GameObject[] questsModels;

	public Action OnQuestStateChanged;

	public Action OnQuestItemIncreased;

	public Action OnQuestStateActive;
	public Action OnQuestStateClosed;

	public static QuestController Instance
	{
		get {
			return _instance;
		}
	}
		
	/// <summary>
	/// Saved index into the quest list, 0 when nothing is saved; it may equal the quest count,
	/// which means every quest has been closed.
	/// </summary>
	public static int CurerntQuestIndex
	{
		get {
			return PlayerPrefs.GetInt ("velnotia_quest_index_", 0);
		}
		private set {
			PlayerPrefs.SetInt ("velnotia_quest_index_", value);
		}
	}

	public static int NumberOfQuests()
	{
		return _questData.quests.Count;
	}

	public static string CurrentQuestName
	{
		get {
			return _questData.quests [CurerntQuestIndex].questName;
		}
	}

	void Awake()
	{
		// A later controller removes only this component, not its GameObject.
		if (_instance != null && _instance != this) {
			Debug.LogError ("Another instance of quest controller is destroyed");
			Destroy (this);
			return;
		}

		// Shared static asset; when the resource is missing it stays null and lookups through it,
		// including the state change below, throw.
		_questData = Resources.Load<QuestData> ("Data/QuestData");

		if (_questData == null) {
			Debug.Log ("Quest data resource is missing");
		}

		_instance = this;

		// Runs on every load, so the saved state of the current quest is overwritten with active
		// and its scene model is shown.
		SetCurrentQuestState (QuestState.QUEST_ACTIVE);

	}


	public Quest CurrentQuest {
		get {
			if (CurerntQuestIndex == _questData.quests.Count) {
				return null;
			}
			return _questData.quests [CurerntQuestIndex];
		}
	}

	public string GetQuestNameByIndex(int index)
	{
		string questName = null;

		if (index > _questData.quests.Count - 1)
		{
			Debug.LogError ("Index: " + index + " out of bounds. Quests count: " + _questData.quests.Count);
		}
		else
			questName = _questData.quests [index].questName;

		return questName;
	}

	public void SetCurrentQuestState (QuestState state)
	{
		// After the last quest is closed there is no current quest left to change.
		if (CurrentQuest == null) {
			return;
		}

		// check message
		if (state == QuestState.QUEST_COMPLETED) {
			
			string questOverMessage = CurrentQuest.questOverMessage;

			if (!string.IsNullOrEmpty (questOverMessage)) {

			}
		}

        if (state == QuestState.QUEST_ACTIVE)
        {
            string questActivateMessage = CurrentQuest.questActivatedMessage;

            ActivateQuestByIndex(CurerntQuestIndex);

            if (!string.IsNullOrEmpty(questActivateMessage))
            {
               
            }
        }

		// Saved as the enum's int value under velnotia_questsys_ plus the questId, which
		// GetQuestState reads back.
		PlayerPrefs.SetInt ("velnotia_questsys_" + CurrentQuest.questId, (int)state);

		if (OnQuestStateChanged != null)
			OnQuestStateChanged.Invoke ();

		// The reward and close event still see the quest at the old index; then the index moves on
		// and the recursive call marks the next quest available. With 3 quests, closing index 2
		// moves it to 3, CurrentQuest becomes null and the recursion stops.
		if (state == QuestState.QUEST_CLOSED) {
			
			// reward for quest

			GameController.Instance.RewardForQuest (CurrentQuest);

			if (OnQuestStateClosed != null)
				OnQuestStateClosed.Invoke ();
			
			CurerntQuestIndex++;
			SetCurrentQuestState (QuestState.QUEST_AVAILABLE);
		}

	}

	public void IncObjectCount (string questId, string itemName)
	{
		// Counts are kept per quest and item, e.g. questId q1 and item wolf use key
		// velnotia_questsys_count_q1_wolf, so the same item gathered for another quest counts
		// separately.
		int itemCountValue = PlayerPrefs.GetInt ("velnotia_questsys_count_" + questId + "_" + itemName, 0);
		itemCountValue++;
		PlayerPrefs.SetInt ("velnotia_questsys_count_" + questId + "_" + itemName, itemCountValue);

		if (OnQuestItemIncreased != null)
			OnQuestItemIncreased.Invoke ();

	}

	public int GetOBjectCount (string questId, string itemName)
	{
		return PlayerPrefs.GetInt ("velnotia_questsys_count_" + questId + "_" +  itemName, 0);
	}

	/// <summary>
	/// Reads the required items from the current quest but the counts under the given questId; a
	/// quest with no items counts as done at once.
	/// </summary>
	public bool QuestCompelted (string questId)
	{
		var currentQuest = CurrentQuest;

		foreach (var item in currentQuest.items) {
			int itemCount = GetOBjectCount (questId, item.itemName.name);

			if (itemCount < item.itemNumber) {
				return false;
			}
		}

		return true;
	}

	public void CheckInItem (ItemName itemName)
	{
		Debug.Log ("Check in item: " + itemName);


		// GetCurrentQuestState reads the saved state, so items are ignored unless the current
		// quest is saved as active.
		if (GetCurrentQuestState () == QuestState.QUEST_ACTIVE) {

			Debug.Log ("Checking in item [" + itemName.name + "]. Current quest: [" + CurrentQuest.questId + "]");

			var currentQuest = CurrentQuest;

			// Only the first entry with the same item name is raised, by one.
			foreach (var item in currentQuest.items) {
				if (item.itemName.name == itemName.name) {
					IncObjectCount (currentQuest.questId, itemName.name);
					break;
				}
			}

			// Rechecked after every active check-in, even when no entry matched.
			if (QuestCompelted (currentQuest.questId)) {
				SetCurrentQuestState (QuestState.QUEST_COMPLETED);
			}
		}
	}

	void ActivateQuestByIndex (int index)
	{
		Debug.Log ("Activate quests model #" + index);
		// Only the model at the given index stays active; an index past the array end hides all of
		// them.
		for(int i = 0; i < questsModels.Length; i++)
		{
			questsModels[i].SetActive(i == index);
		}
	}

	public QuestState GetQuestState (string id)
	{
		// Unsaved ids read as 0, which casts to QUEST_NOT_OPENED.
		int state = PlayerPrefs.GetInt ("velnotia_questsys_" + id, 0);
		return (QuestState) state;
	}

	public QuestState GetCurrentQuestState ()
	{
		return GetQuestState(CurrentQuest.questId);
	}

	public List<QuestItems> GetCurrentQuestItems ()
	{
		Debug.Log ("Get current quest item");
		return CurrentQuest.items;
	}
}

[System.Serializable]
public class QuestId {
	public string id;
}

[System.Serializable]
public class ItemName {
	public string name;
}

[System.Serializable]
public class QuestItems {
	/// <summary>
	/// Matched against checked-in items by its name string.
	/// </summary>
	public ItemName itemName;
	public Sprite iconForQuests;
	/// <summary>
	/// How many of the item must be counted before the quest can complete.
	/// </summary>
	public int itemNumber;
	public string description;
}
