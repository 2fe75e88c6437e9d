using System.Collections;
using I2.Loc;
using UnityEngine;

/// <summary>
/// Runs the tutorial steps in order: each step shows after its delay, and EndTutorialBlock hides
/// it and moves on to the next.
/// </summary>
public class TutorialController : MonoBehaviour
{
	public static TutorialController I;

	public TutorialElement[] Elements;

	/// <summary>
	/// Hint labels at the top and at the bottom of the screen; a step picks one by IsTopPossition.
	/// </summary>
	public Localize TopHint;
	public Localize BottomHint;

	/// <summary>
	/// Receives the animationTrigger of steps that are IsAnimationControlled.
	/// </summary>
	public Animator animator;

	private int _current = -1;
	private Coroutine _showing;

	void Awake()
	{
		I = this;
	}

	void Start()
	{
		foreach (var element in Elements)
		{
			element.SetActive(false);
		}
		SetHint(null, false);

		if (CanvasController.Instance != null)
		{
			CanvasController.Instance.SetTutorial(true);
		}

		_showing = StartCoroutine(ShowStep(0));
	}

	public void EndTutorialBlock()
	{
		if (_current < 0 || _current >= Elements.Length)
		{
			return;
		}

		// A step ended before its delay ran out is not shown afterwards.
		StopCoroutine(_showing);
		Elements[_current].SetActive(false);
		SetHint(null, false);
		_showing = StartCoroutine(ShowStep(_current + 1));
	}

	IEnumerator ShowStep(int index)
	{
		_current = index;
		if (index >= Elements.Length)
		{
			if (CanvasController.Instance != null)
			{
				CanvasController.Instance.SetTutorial(false);
			}
			yield break;
		}

		var element = Elements[index];
		yield return new WaitForSeconds(element.delay);

		element.SetActive(true);
		if (element.IsUseDescription)
		{
			SetHint(element.HintDescKey, element.IsTopPossition);
		}
		if (element.IsAnimationControlled && animator != null)
		{
			animator.SetTrigger(element.animationTrigger);
		}
	}

	/// <summary>
	/// A null key hides both hints.
	/// </summary>
	void SetHint(string key, bool top)
	{
		if (TopHint != null)
		{
			TopHint.gameObject.SetActive(key != null && top);
		}
		if (BottomHint != null)
		{
			BottomHint.gameObject.SetActive(key != null && !top);
		}

		var hint = top ? TopHint : BottomHint;
		if (key != null && hint != null)
		{
			hint.SetTerm(key);
		}
	}
}
