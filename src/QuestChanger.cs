/*
 * When the current quest is completed, closes it, waits five seconds, then sets the current quest
 * state back to active. A static flag shared by every instance keeps just one wait running at a
 * time, and OnDisable clears it so a later completion can start a new wait.
 */
using Velnotia.SimEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(LiveSystem))]
[RequireComponent(typeof(QuestItem))]

public class QuestChanger : MonoBehaviour
{
    private static bool isNewQuestProccess;


	// Use this for initialization
	void Start () {

	}

    void OnChangeQuestState()
    {
        if(QuestController.Instance.QuestCompelted(QuestController.Instance.CurrentQuest.questId))
        {
            if(!isNewQuestProccess)
            {
                isNewQuestProccess = true;
                // The coroutine runs on this object, so disabling it ends the wait before
                // QUEST_ACTIVE is set.
                StartCoroutine(WaitBeforeActivateNewQuest());
            }  
        }
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// Disabling or destroying the object stops the wait, so the next handover may start.
    /// </summary>
    private void OnDisable()
    {
        isNewQuestProccess = false;
    }

    IEnumerator WaitBeforeActivateNewQuest()
    {
        QuestController.Instance.SetCurrentQuestState(QuestController.QuestState.QUEST_CLOSED);
        // WaitForSeconds counts scaled time, so a time scale of zero stalls the handover.
        yield return new WaitForSeconds(5.0f);
        Debug.Log("Activate new quest");
        QuestController.Instance.SetCurrentQuestState(QuestController.QuestState.QUEST_ACTIVE);
        isNewQuestProccess = false;
    }
}
