/*
 * Abstract button that runs a timed action. Invoke fires OnActionStarted, disables the button and
 * starts two independent coroutines. One drains a child Slider from 1 to 0 over resetTime seconds
 * and then re-enables the button. The other fires OnActionEnded after durationTime, whichever
 * finishes first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public abstract class TimedButton : AbstractButton
{
    public UnityEvent OnActionStarted;

	public UnityEvent OnActionEnded;
    
    [Header("Time of the ducation of the action")]
	public float durationTime = 1f;

    [Header("How long the button is incactive")]
    public float resetTime = 2f;

    private Slider _slider;

    private void Awake()
    {
        _slider = GetComponentInChildren<Slider>();
        if (_slider == null)
        {
            Debug.LogError("TimedButton must contain slider");
        }
    }

    public bool IsActive() {
        return Btn.interactable;
    }

    public void Invoke()
    {
        // Presses during the cooldown are ignored, so the two coroutines never overlap with a
        // second set.
        if (!Btn.interactable)
        {
            return;
        }

        if (OnActionStarted != null)
        {
            OnActionStarted.Invoke();
        }

        Btn.interactable = false;

        StartCoroutine(ResetSlider()); 
        StartCoroutine(ResetAction());
    }

	private IEnumerator ResetSlider()
	{
		_slider.value = 1f;

		// This is the drain per second: with resetTime 2 the slider loses 0.5 per second, and the
		// loop ends after about 2 s once the value reaches 0.
		var dx = 1f / resetTime;

		while (_slider.value > 0f) {
			_slider.value -= dx * Time.deltaTime;
			yield return null;
		}

		Btn.interactable = true;
	}

	private IEnumerator ResetAction()
	{
		yield return new WaitForSeconds(durationTime);

		if (OnActionEnded != null) {
			OnActionEnded.Invoke();
		}
	}

}
