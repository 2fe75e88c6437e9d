/*
 * Runs a trigger-started task through four states: entering while INACTIVE shows the start dialog,
 * its end sets ACTIVE, CompleteAction sets FINISHED, and entering then shows the end dialog, whose
 * end sets CLOSED. The sign is shown at Start and after CompleteAction, and hidden when either
 * dialog ends. Dialog endings arrive through DialogController.OnDialogEnded and are matched by
 * dialog name.
 */
using UnityEngine;
using UnityEngine.Events;

public class DialogAction : MonoBehaviour
{
  public enum ActionState
  {
    INACTIVE,
    ACTIVE,
    FINISHED,
    CLOSED
  }

  public GameObject sign;
  public DialogName startDialog;
  public DialogName endDialog;

  public UnityEvent onActionStarted;
  public UnityEvent onActionOver;
  
  private ActionState _state = ActionState.INACTIVE;

  public void CompleteAction()
  {
    _state = ActionState.FINISHED;
    sign.SetActive(true);
  }

  private void OnTriggerEnter(Collider other)
  {
    // In ACTIVE or CLOSED, entering shows nothing.
    if (_state == ActionState.INACTIVE)
    {
      DialogController.Instance.ShowDialog(startDialog.name,BasicDialogView.Instance);
    }

    if (_state == ActionState.FINISHED)
    {
      DialogController.Instance.ShowDialog(endDialog.name, BasicDialogView.Instance);
    }
  }

  private void DialogOver(string dialogId)
  {
    if (dialogId == startDialog.name)
    {
      sign.SetActive(false);
      _state = ActionState.ACTIVE;

      if (onActionStarted != null)
      {
        onActionStarted.Invoke();
      }
    }

    if (dialogId == endDialog.name)
    {
      sign.SetActive(false);
      _state = ActionState.CLOSED;

      if (onActionOver != null)
      {
        onActionOver.Invoke();
      }
    }
    
  }

  private void Start()
  {
    sign.SetActive(true);
    DialogController.Instance.OnDialogEnded += DialogOver;
  }

  private void OnDestroy()
  {
    if (DialogController.Instance != null)
    {
      DialogController.Instance.OnDialogEnded -= DialogOver;
    }
  }
}
