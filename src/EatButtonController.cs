/*
 * Runs a hold-to-eat progress bar. OnDown starts eating and makes Update fill the session value.
 * OnUp ends eating and lets the value drain back toward the start value. Reaching 1 while held
 * fires completion once per enable and hides the grab button. OnEnable resets all three state
 * fields.
 */
using UnityEngine;
using System;

public class EatButtonController : MonoBehaviour
{
    public ProgressBar ProgressBar;
    /// <summary>
    /// This is the fill rate per second while held, and draining runs at half this rate. From 0.1,
    /// a steady hold reaches 1 after 1.8 seconds.
    /// </summary>
    private float ProgressDelta = 0.5f;
    private float _sessionProgress;
    private float _startValue = 0.1f;
    public Action OnEatCompleted;

    private bool _isIncreasing, _isCompleted;

    void OnEnable()
    {
        _sessionProgress = _startValue;
        _isCompleted = false;
        _isIncreasing = false;
    }

    void Update()
    {
        if(_isIncreasing)
        {
            if(_sessionProgress >= 1 && !_isCompleted)
            {
                // The flag is set even when nothing is subscribed, so completion cannot fire later
                // in the same enable.
                _isCompleted = true;
                if (OnEatCompleted != null)
                {
                    OnEatCompleted();
                    CanvasController.Instance.SetGrabButton(false);
                }
                
            }
            else
            {
                _sessionProgress += ProgressDelta * Time.deltaTime;
            }
        }
        else
        {
            if(_sessionProgress > _startValue)
                _sessionProgress -= ProgressDelta * Time.deltaTime/2;
        }

        ProgressBar.SetProgress(_sessionProgress);
    }

    public void OnDown()
    {
        RpgPlayerController.Instance.Eat();
        _isIncreasing = true;
    }

    public void OnUp()
    {
        _isIncreasing = false;

        RpgPlayerController.Instance.EndEat();
    }
}
