/*
 * Runs a rotating set of simple item-collection quests per location, kept in PlayerPrefs: the
 * active quest ids as a semicolon list, the next id to hand out, and item counts by item name and
 * location. RegisterItem raises a count when an active quest wants that item, and ClaimQuest
 * spends the required amount, pays coins and XP and drops the quest. Every third claim since the
 * last lock locks quests for five minutes; a coroutine reports the seconds left, then unlocking
 * refills the set to three quests. Views redraw from its events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Velnotia
{
    public class SimpleQuestSystem : MonoBehaviour
    {
        /// <summary>
        /// Filled with location, so each location keeps its own id list.
        /// </summary>
        private const string SAVE_KEY_BASE = "velnotia_simplequest_{0}_ids";
        static readonly TimeSpan TimerDelay = new TimeSpan(0, 5, 0);
        /// <summary>
        /// Claims since the last lock; static and not saved, so it starts at 0 each run and is
        /// shared by every instance.
        /// </summary>
        static int QuestsCompletedStreak = 0;
        static long _cachedTime;
        /// <summary>
        /// Static, so Awake fills the queue only for the first instance in a run; later fills come
        /// from UnlockQuests.
        /// </summary>
        static bool _isInited = false;

        [System.Serializable]
        public class SimpleQuest
        {
            public string questName;
            public ItemName itemNAme;
            public int killCount;
            public int xpReward;
            public int coinsReward;
            public Sprite icon;
        }

        public string location = string.Empty;

        public SimpleQuest[] questDb;

        public static SimpleQuestSystem Instance;

        /// <summary>
        /// Size of the active quest set and also the number of claims that triggers a lock.
        /// </summary>
        readonly static int StartQuestCount = 3;

        public Action<int> onQuestAdded;
        public Action<int> onQuestCompleted;
        public Action<int> onQuestUpdated;
        public Action onQuestsLocked;
        public Action onQuestsUnlocked;
        public Action<int> onSecondsLeftUntilQuests;

        /// <summary>
        /// Setting writes both the in-memory copy and PlayerPrefs; reads use only the copy, which
        /// Awake loads.
        /// </summary>
        static long QuestAvailableTimeMilisCached
        {
            get
            {
                return _cachedTime;
            }
            set
            {
                _cachedTime = value;
                QuestAvailableTimeMilis = value;
            }
        }

        static string QuestAvailableTimeStr
        {
            get
            {
                // Saved as a string of milliseconds; with nothing saved it defaults to the current
                // time.
                return PlayerPrefs.GetString("qp_qTimeAv", TimelineUtils.CurrentTimeMilis().ToString());
            }

            set
            {
                PlayerPrefs.SetString("qp_qTimeAv", value);
            }
        }

        static long QuestAvailableTimeMilis
        {
            get {
                return Convert.ToInt64(QuestAvailableTimeStr);
            }
            set {
                QuestAvailableTimeStr = value.ToString();
            }
        }

        public static bool QuestsAreLocked()
        {
            // Strictly greater, so an unlock time equal to now, such as the unsaved default,
            // counts as unlocked.
            return QuestAvailableTimeMilisCached > TimelineUtils.CurrentTimeMilis();
        }

        string _saveKey
        {
            get
            {
                return string.Format(SAVE_KEY_BASE, location);
            }
        }

        /// <summary>
        /// Gives 0;1;2; for three quests, the id list used while nothing is saved.
        /// </summary>
        static string GetDefaultQuestsStr()
        {
            string res = string.Empty;
            for (int i = 0; i < StartQuestCount; i++)
                res += i + ";";
            return res;
        }

        void Awake()
        {
            Instance = this;

            QuestAvailableTimeMilisCached = QuestAvailableTimeMilis;

            if (!_isInited)
            {
                _isInited = true;
                FillQuestQueue();
            }

            // A lock saved in an earlier session resumes its countdown here.
            if (QuestsAreLocked())
            {
                StartCoroutine(TimerRoutine());
                LockQuests();
            }
            else
                UnlockQuests();
        }

        IEnumerator TimerRoutine()
        {
            WaitForSeconds pause = new WaitForSeconds(0.5f);
            int seconds;
            long deltaMilis;

            while (QuestsAreLocked())
            {
                deltaMilis = QuestAvailableTimeMilisCached - TimelineUtils.CurrentTimeMilis();
                // 125400 ms left reports 125 seconds.
                seconds = (int)deltaMilis / 1000;
                if (onSecondsLeftUntilQuests != null)
                    onSecondsLeftUntilQuests(seconds);
                yield return pause; 
            }

            UnlockQuests();
        }

        void FillQuestQueue()
        {
            List<int> current = GetCurrentQuestIds();
            // Adds only what is missing to reach three; a full list gets nothing.
            int addCount = StartQuestCount - current.Count;

            for (int i = 0; i < addCount; i++)
                AddNewQuest();
        }

        public SimpleQuest GetQuestById(int id)
        {
            return questDb[id];
        }

        public List<int> GetCurrentQuestIds()
        {
            List<int> res = new List<int>();
            // Each id ends with a semicolon, so splitting leaves an empty last element the loop
            // skips: 0;1;2; gives 0, 1, 2, and an empty saved string gives no ids.
            var savedQIds = PlayerPrefs.GetString(_saveKey, GetDefaultQuestsStr());
            var savedQStrList = savedQIds.Split(';');

            for (int i = 0; i < savedQStrList.Length - 1; i++)
                res.Add(int.Parse(savedQStrList[i]));

            return res;
        }

        void AddNewId(int id)
        {
            string current = PlayerPrefs.GetString(_saveKey, GetDefaultQuestsStr());
            current += id + ";";
            PlayerPrefs.SetString(_saveKey, current);
        }

        void RemoveId(int id)
        {
            List<int> current = GetCurrentQuestIds();
            // Removes only the first occurrence of the id, then rewrites the whole list.
            current.Remove(id);

            string newStr = string.Empty;

            foreach (var i in current)
                newStr += i + ";";

            PlayerPrefs.SetString(_saveKey, newStr);
        }

        public void RegisterItem(ItemName name)
        {
            if (QuestsAreLocked())
                return;

            var current = GetCurrentQuestIds();
            // Stops at the first quest wanting this item, so the shared count rises by one even
            // when several active quests need it; then every active quest is told to refresh.
            for (int i = 0; i < current.Count; i++)
            {
                var qId = current[i];
                var quest = GetQuestById(qId);
                if (quest.itemNAme.name.Equals(name.name))
                {
                    ChangeItemCount(name.name, 1);
                    Updatall();
                    break;
                }
            }
        }

        public void ClaimQuest(int id)
        {
            var q = GetQuestById(id);
            var itemCount = GetItemCount(q.itemNAme.name);

            // Spends only the required amount, so 12 collected against a target of 10 leaves 2 for
            // the next quest using that item.
            if (itemCount >= q.killCount)
            {
                ChangeItemCount(q.itemNAme.name, -q.killCount);
                RewardUser(q);
                RemoveId(id);
                OnQuestCompletedAction(id);
            }
            else
            {
                Debug.LogError("Trying to claim incompleted quest");
            }
        }

        void RewardUser(SimpleQuest q)
        {
            RpgData.AddCoins(q.coinsReward);
            RpgPlayerController.Instance.RPGSYS.IncXp(q.xpReward);
        }

        public void Updatall()
        {
            var questIds = GetCurrentQuestIds();
            for (int i = 0; i < questIds.Count; i++)
                OnQuestUpdatedAction(questIds[i]);
        }

        public int GetItemCount(string name)
        {
            return PlayerPrefs.GetInt(string.Format("velnotia_qitem_{0}_{1}", name, location), 0);
        }

        /// <summary>
        /// Increase count by delta and return new count of item
        /// </summary>
        public int ChangeItemCount(string name, int delta)
        {
            int current = GetItemCount(name);
            current += delta;
            PlayerPrefs.SetInt(string.Format("velnotia_qitem_{0}_{1}", name, location), current);
            return current;
        }

        void AddNewQuest()
        {
            // Hands out ids in sequence from the saved counter, wrapped by the database size: with
            // 5 quests and the counter at 3, new quests get 3, 4, then 0.
            var nextId = LastQuestId;
            LastQuestId++;
            nextId %= questDb.Length;
            var q = GetQuestById(nextId);
            AddNewId(nextId);
            OnQuestAddedAction(nextId);
        }

        public int LastQuestId
        {
            get
            {
                // Defaults to 3 so the first new id follows the default list 0, 1, 2.
                return PlayerPrefs.GetInt(string.Format("velnotia_lastQid_{0}", location), StartQuestCount);
            }
            set
            {
                PlayerPrefs.SetInt(string.Format("velnotia_lastQid_{0}", location), value);
            }
        }

        void CheckQuestLock()
        {
            if (QuestsCompletedStreak >= StartQuestCount)
            {
                QuestsCompletedStreak = 0;

                // Sets the unlock time five minutes (300000 ms) ahead and saves it, so the lock
                // survives a restart.
                QuestAvailableTimeMilisCached = TimelineUtils.CurrentTimeMilis() + (int)TimerDelay.TotalMilliseconds;

                StartCoroutine(TimerRoutine());

                LockQuests();
            }
        }

        void LockQuests()
        {
            if (onQuestsLocked != null)
                onQuestsLocked();
        }

        void UnlockQuests()
        {
            // Refills only when no claims have been made since the last lock, so slots freed by
            // claims stay empty until a lock has ended.
            if (QuestsCompletedStreak == 0)
                FillQuestQueue();

            if (onQuestsUnlocked != null)
                onQuestsUnlocked();
        }

        #region ACTIONS

        void OnQuestCompletedAction(int id)
        {
            if (onQuestCompleted != null)
                onQuestCompleted(id);

            // The completed event fires before the streak is counted and the lock check runs.
            QuestsCompletedStreak++;
            CheckQuestLock();
        }

        void OnQuestAddedAction(int id)
        {
            if (onQuestAdded != null)
                onQuestAdded(id);
        }

        void OnQuestUpdatedAction(int id)
        {
            if (onQuestUpdated != null)
                onQuestUpdated(id);
        }

        #endregion
    }
}
