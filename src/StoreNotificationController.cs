/*
 * Shows a message box for duration seconds. Calling ShowNotification again while the box is shown
 * only resets the countdown and text; it doesn't start a second hide coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StoreNotificationController : MonoBehaviour
{
	public Animator msgBoxAnim;
	public Text msgText;
	public float duration = 5f;

	private float _timeLeft;
	private bool _isShown;

	public void ShowNotification(string text)
	{
		msgBoxAnim.gameObject.SetActive(true);
		msgText.text = text;
		_timeLeft = duration;
		msgBoxAnim.SetTrigger("IsShown");

		// _isShown stays true until HideBox finishes, which guards against parallel countdowns.
		if (!_isShown) {
			_isShown = true;
			StartCoroutine(HideBox());
		}
	}

	IEnumerator HideBox()
	{
		while (_timeLeft > 0) {
			_timeLeft -= Time.deltaTime;
			yield return null;
		}
		msgBoxAnim.SetTrigger("IsHidden");
		_isShown = false;
	}

	public void HideNow()
	{
		// HideBox sees zero on its next step and fires the hide trigger.
		_timeLeft = 0;
	}
}
