/*
 * Keeps a UI list of quest views in step with SimpleQuestSystem. On enable it rebuilds the list
 * from the current quest ids, applies the lock state and subscribes to the add, complete, lock,
 * unlock and countdown events; OnDisable removes those handlers. Added quests append a view built
 * from the prefab under the list; a completed quest destroys and drops its view. While quests are
 * locked, the scroll view is hidden behind a lock screen showing the remaining minutes and
 * seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Velnotia
{
	public class QuestListController : MonoBehaviour
	{
		/// <summary>
		/// Views in the order they were added; each carries its questId, so completion can find it.
		/// </summary>
		private List<SimleQuestView> questViews = new List<SimleQuestView>();

		public GameObject questViewPrefab;
		public ContentSizeFitter list;
		public GameObject scrollView;
		public GameObject lockScreen;

		public Text lockTimer;

		#region Unity methods
		private void OnEnable()
		{
			// The rebuild runs on every enable because events raised while disabled were never
			// received.
			UpdateData();

			SimpleQuestSystem.Instance.onQuestAdded += OnQuestAdded;
			SimpleQuestSystem.Instance.onQuestCompleted += OnQuestCompleted;
			SimpleQuestSystem.Instance.onQuestsLocked += OnQuestsLocked;
			SimpleQuestSystem.Instance.onQuestsUnlocked += OnQuestsUnlocked;
			SimpleQuestSystem.Instance.onSecondsLeftUntilQuests += OnQuestTimer;
		}

		private void OnDisable()
		{
			SimpleQuestSystem.Instance.onQuestAdded -= OnQuestAdded;
			SimpleQuestSystem.Instance.onQuestCompleted -= OnQuestCompleted;
			SimpleQuestSystem.Instance.onQuestsLocked -= OnQuestsLocked;
			SimpleQuestSystem.Instance.onQuestsUnlocked -= OnQuestsUnlocked;
			SimpleQuestSystem.Instance.onSecondsLeftUntilQuests -= OnQuestTimer;
		}
		#endregion

		void OnQuestsLocked()
		{
			scrollView.SetActive(false);
			lockScreen.SetActive(true);
		}

		void OnQuestsUnlocked()
		{
			scrollView.SetActive(true);
			lockScreen.SetActive(false);
		}

		void OnQuestTimer(int seconds)
		{
			// For example, 125 seconds shows as "2m 5s".
			var mins = seconds/60;
			var secs = seconds%60;
			lockTimer.text = mins + "m " + secs + "s";
		}

		void ClearList()
		{
			foreach (SimleQuestView questView in questViews)
			{
				Destroy(questView.gameObject);
			}

			// The list is emptied after the destroys, so it holds no references to destroyed
			// views.
			questViews.Clear();
		}

		void UpdateData()
		{
			FillList();
			if (SimpleQuestSystem.QuestsAreLocked())
			{
				OnQuestsLocked();
			}
			else
			{
				OnQuestsUnlocked();
			}
		}

		void FillList()
		{
			// Clearing first keeps repeated rebuilds from duplicating views.
			ClearList();

			List<int> ids = SimpleQuestSystem.Instance.GetCurrentQuestIds();

			foreach (int id in ids)
			{
				SimpleQuestSystem.SimpleQuest q = SimpleQuestSystem.Instance.GetQuestById(id);

				AddQuestToList(q, id);
			}
		}

		void AddQuestToList(SimpleQuestSystem.SimpleQuest q, int id)
		{
			GameObject questView = Instantiate(questViewPrefab);
			SimleQuestView view = questView.GetComponent<SimleQuestView>();

			RectTransform rt = questView.GetComponent<RectTransform>();
			// SetParent keeps the world transform by default, so the scale is reset to one
			// afterward to match the list.
			rt.SetParent(list.GetComponent<RectTransform>());
			rt.transform.localScale = Vector3.one;

			view.questId = id;
			view.icon.sprite = q.icon;
			view.UpdateView();

			questViews.Add(view);
		}

		void OnQuestAdded(int id)
		{
			SimpleQuestSystem.SimpleQuest q = SimpleQuestSystem.Instance.GetQuestById(id);
			AddQuestToList(q, id);
		}

		void OnQuestCompleted(int id)
		{
			// Remove from the list
			int questIndex = -1;
			// The search stops at the first view with this id, and only that view is removed.
			for (int i = 0; i < questViews.Count; i ++) {
				if (questViews[i].questId == id) {
					Destroy(questViews[i].gameObject);
					questIndex = i;
					break;
				}
			}
			// questIndex stays -1 when no view has the id, so nothing is removed.
			if (questIndex >= 0) {
				questViews.RemoveAt(questIndex);
			}
		}
	}
}
