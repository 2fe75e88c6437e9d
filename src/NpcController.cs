/*
 * Lets an NPC hand out, advance and close the current quest through dialogs. CheckQuestState shows
 * the sign and the quest map marker when this NPC gives an available or completed quest, or is the
 * talk target of an active dialog quest; it runs at Start and on every quest state change.
 * Entering the trigger opens the matching quest dialog, or else a random idle dialog, and
 * DialogEnded moves the quest state one step when a dialog this NPC opened finishes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(MapMarker))]
public class NpcController : MonoBehaviour
{
    public NpcName npcName;
    public GameObject sign;
    public List<DialogName> idleDialogs;

    private QuestController _qc;
    private DialogController _dc;
    /// <summary>
    /// Set only when a quest dialog is opened here, so endings of idle dialogs or other NPCs'
    /// dialogs change no state.
    /// </summary>
    private bool _isTalking;

    //Minimap
    private MapMarker _marker;
    public Sprite regular;
    public Sprite quest;

    void Start()
    {
        // The marker must be fetched before SetRegularMarker writes to it; RequireComponent
        // ensures it exists.
        _marker = GetComponent<MapMarker>();
        SetRegularMarker();
        
        _dc = DialogController.Instance;
        _qc = QuestController.Instance;

        _qc.OnQuestStateChanged += CheckQuestState;
        _dc.OnDialogEnded += DialogEnded;
        // Called once after subscribing so the sign and marker reflect the state at load, not only
        // later changes.
        CheckQuestState();
    }

    void SetRegularMarker()
    {
        _marker.markerSprite = regular;
        _marker.UpdateSprite();
    }
    
    void SetQuestMarker()
    {
        _marker.markerSprite = quest;
        _marker.UpdateSprite();
    }

    private void OnDestroy()
    {
        if (_qc != null)
        {
            _qc.OnQuestStateChanged -= CheckQuestState;
        }

        if (_dc != null)
        {
            _dc.OnDialogEnded -= DialogEnded;
        }
    }

    void DialogEnded(string dialogId)
    {
        // Every dialog end reaches every subscribed NPC; this flag limits handling to the one that
        // opened a quest dialog.
        if (!_isTalking) return;
        _isTalking = false;
        sign.SetActive(false);
        
        SetRegularMarker();

        Quest quest = _qc.CurrentQuest;
        if (quest == null)
            return;
        
        if (quest != null)
        {
            // Each match returns, so one dialog end advances at most one step; ending startDialog
            // while AVAILABLE sets QUEST_ACTIVE, and the talk check below is not reached in the
            // same call.
            if (_qc.GetCurrentQuestState() == QuestController.QuestState.QUEST_AVAILABLE 
                && quest.npcName.name == npcName.name
                && dialogId == quest.startDialog.name)
            {
                _qc.SetCurrentQuestState(QuestController.QuestState.QUEST_ACTIVE);
                return;
            }
            if (_qc.GetCurrentQuestState() == QuestController.QuestState.QUEST_COMPLETED
                && quest.npcName.name == npcName.name
                && dialogId == quest.endDialog.name)
            {
                _qc.SetCurrentQuestState(QuestController.QuestState.QUEST_CLOSED);
                return;
            }
            // Completes a DIALOG quest when its talkDialog ends at the talk target, which may be a
            // different NPC from the giver.
            if (_qc.GetCurrentQuestState() == QuestController.QuestState.QUEST_ACTIVE 
                && quest.type == Quest.QuestType.DIALOG
                && quest.talkTarget.name == npcName.name
                && dialogId == quest.talkDialog.name)
            {
                _qc.SetCurrentQuestState(QuestController.QuestState.QUEST_COMPLETED);
                return;
            }
        }
        
    }

    public void CheckQuestState()
    {
        // Reset first; the three checks below may then turn the sign and quest marker back on.
        sign.SetActive(false);
        SetRegularMarker();
        
        Quest quest = _qc.CurrentQuest;
        if (quest == null)
            return;
        
        if (quest != null)
        {
            if (_qc.GetCurrentQuestState() == QuestController.QuestState.QUEST_AVAILABLE && quest.npcName.name == npcName.name)
            {
                sign.SetActive(true);
                SetQuestMarker();
            }
            
            if (_qc.GetCurrentQuestState() == QuestController.QuestState.QUEST_COMPLETED && quest.npcName.name == npcName.name)
            {
                sign.SetActive(true);
                SetQuestMarker();
            }
            
            if (_qc.GetCurrentQuestState() == QuestController.QuestState.QUEST_ACTIVE && quest.type == Quest.QuestType.DIALOG && quest.talkTarget.name == npcName.name)
            {
                sign.SetActive(true);
                SetQuestMarker();
            }
        }
        
    }
    
    private void OnTriggerEnter(Collider other)
    {
        Quest quest = _qc.CurrentQuest;
        if (quest == null)
            return;

        Vector3 backward = -transform.forward;
        
        RpgPlayerController.Instance.transform.LookAt(transform);
        
        if (quest != null)
        {
            // Checks follow the quest flow; the first match opens its dialog, sets _isTalking and
            // returns, so no idle dialog plays.
            if (_qc.GetCurrentQuestState() == QuestController.QuestState.QUEST_AVAILABLE && quest.npcName.name == npcName.name)
            {
                _isTalking = true;
                _dc.ShowDialog(quest.startDialog.name, BasicDialogView.Instance);
                RpgCameraController.Instance.LookAtVec(backward);
                return;
            }
            if (_qc.GetCurrentQuestState() == QuestController.QuestState.QUEST_COMPLETED && quest.npcName.name == npcName.name)
            {
                _isTalking = true;
                _dc.ShowDialog(quest.endDialog.name, BasicDialogView.Instance);
                RpgCameraController.Instance.LookAtVec(backward);
                return;
            }
            
            if (_qc.GetCurrentQuestState() == QuestController.QuestState.QUEST_ACTIVE && quest.type == Quest.QuestType.DIALOG && quest.talkTarget.name == npcName.name)
            {
                _isTalking = true;
                _dc.ShowDialog(quest.talkDialog.name, BasicDialogView.Instance);
                RpgCameraController.Instance.LookAtVec(backward);
                return;
            }
        }

        // Reached only when a quest exists but no check matches this NPC; with no current quest
        // the method has already returned. Idle dialogs leave _isTalking unset.
        if (idleDialogs.Count > 0)
        {
            // Random.Range with ints excludes the upper bound, so the index runs from 0 to Count -
            // 1.
            _dc.ShowDialog(idleDialogs[Random.Range(0,idleDialogs.Count)].name, BasicDialogView.Instance);
            RpgCameraController.Instance.LookAtVec(backward);
        }
    }

    private void OnTriggerExit(Collider other)
    {

    }
}
