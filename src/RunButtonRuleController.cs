/*
 * Mirrors the player's running state on the button sprite. It subscribes to run-state changes one
 * second after being enabled and unsubscribes when disabled.
 */
using System.Collections;
using UnityEngine;

public class RunButtonRuleController : ActionButtonRule
{
    void OnEnable()
    {
        StartCoroutine(subscribeWithDelay());
    }

    void OnDisable()
    {
        RpgPlayerController.Instance.RPGSYS.OnRunningStateChanged -= OnRunningStateChanged;
    }

    void OnRunningStateChanged()
    {
        // The event carries no value, so the current IsRunning state is read directly.
        SetSprite(RpgPlayerController.Instance.RPGSYS.IsRunning);
    }

    IEnumerator subscribeWithDelay()
    {
        yield return new WaitForSeconds(1);
        RpgPlayerController.Instance.RPGSYS.OnRunningStateChanged += OnRunningStateChanged;
    }
}
