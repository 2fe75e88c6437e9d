/*
 * Shows its own dialog canvas and hides the main UI canvas while a dialog runs, then swaps them
 * back when it ends; SetPhrase fills in the icon and text.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Canvas))]
public class BasicDialogView : MonoBehaviour, IDialogView
{
	public static BasicDialogView Instance = null;

	public Image img;
	public Text text;

	private Canvas _canvas;

	void Awake()
	{
		Instance = this;
		_canvas = GetComponent<Canvas>();
		// The canvas starts hidden, so nothing shows before the first dialog starts.
		_canvas.enabled = false;
	}

	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps handlers from piling up across
		// enable cycles; DialogController.Instance must already exist.
		DialogController.Instance.OnDialogStarted += DialogStarted;
		DialogController.Instance.OnDialogEnded += DialogEnded;
	}

	void OnDisable()
	{
		DialogController.Instance.OnDialogStarted -= DialogStarted;
		DialogController.Instance.OnDialogEnded -= DialogEnded;
	}

	private void DialogStarted(string dialogId)
	{
		_canvas.enabled = true;
		CanvasController.Instance.GetComponent<Canvas>().enabled = false;
	}

	private void DialogEnded(string dialogId)
	{
		_canvas.enabled = false;
		CanvasController.Instance.GetComponent<Canvas>().enabled = true;
	}

	public void SetPhrase(DialogPhrase phrase)
	{
		// A phrase with no entity sets the icon to null instead of keeping the previous sprite.
		Sprite entityIcon = null;
		if (phrase.entity != null)
		{
			entityIcon = phrase.entity.icon;
		}

		img.sprite = entityIcon;
		text.text = phrase.text;
	}
}
