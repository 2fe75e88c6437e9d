using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HomeCutSceneController : MonoBehaviour
{
	public static HomeCutSceneController I;
	public CutSceneDialog[] dialogs;

	/// <summary>
	/// This is a stack, so the last key pushed plays first: HomeIntro comes before BreedIntro when
	/// both are queued.
	/// </summary>
	private readonly Stack<string> _dialogsToShow = new Stack<string>();

	private static bool IsFirstTime
	{
		get { return PlayerPrefs.GetInt("homeCS_firsttime", 1) == 1; }
		set{PlayerPrefs.SetInt("homeCS_firsttime", value ? 1 : 0);}
	}

	private static bool IsFirstTimeWithMate
	{
		get
		{
			return PlayerPrefs.GetInt("homeCS_firstTimeMate", 1) == 1;
		}
		set
		{
			PlayerPrefs.SetInt("homeCS_firstTimeMate", value ? 1 : 0);
		}
	}

	private bool FirstTimeWithMate
	{
		get
		{
			return RpgData.FindMate && IsFirstTimeWithMate;
		}
	}

	private void TryShowDialog()
	{
		if (_dialogsToShow.Count > 0)
		{
			var key = _dialogsToShow.Pop();
			ShowDialog(key);
		}
	}

	private void OnDialogOver()
	{
		StartCoroutine(ShowDialogWithDelay());
	}

	/// <summary>
	/// After each cut-scene dialog ends, the next key is popped two seconds later; an empty stack
	/// ends the chain.
	/// </summary>
	private IEnumerator ShowDialogWithDelay()
	{
		yield return new WaitForSeconds(2);
		TryShowDialog();
	}

	void Awake()
	{
		I = this;
	}

	IEnumerator Start()
	{
		if (FirstTimeWithMate)
		{
			IsFirstTimeWithMate = false;
			_dialogsToShow.Push("BreedIntro");
		}

		if (IsFirstTime)
		{
			IsFirstTime = false;
			_dialogsToShow.Push("HomeIntro");
		}

		// Events are hooked only after this half-second wait, and then the first queued dialog is
		// shown.
		yield return new WaitForSeconds(.5f);

		RpgPlayerController.Instance.RPGSYS.OnLevelUp += OnLvlUp;
		CutSceneController.OnDialogEnded += OnDialogOver;

		TryShowDialog();
	}

	void OnDestroy()
	{
		RpgPlayerController.Instance.RPGSYS.OnLevelUp -= OnLvlUp;
		CutSceneController.OnDialogEnded -= OnDialogOver;
	}

	void OnLvlUp(int lvl)
	{
		// Only the exact level GameConfig.MinDlcLevel triggers this dialog.
		if (lvl == GameConfig.MinDlcLevel)
		{
			ShowDialog("LocationInfo");
		}
	}

	private void StatueBought()
	{
		ShowDialog("StatueInfo");
	}

	private void TrailerBought()
	{
		ShowDialog("TrailerInfo");
	}

	private void ChikensBought()
	{
		ShowDialog("ChickensInfo");
	}

	public static void OnStatueBought()
	{
		if (I != null)
		{
			I.StatueBought();
		}
	}

	public static void OnTrailerBought()
	{
		if (I != null)
		{
			I.TrailerBought();
		}
	}
	

	public static void OnChikensBought()
	{
		if (I != null)
		{
			I.ChikensBought();
		}
	}

	private void ShowDialog(string key)
	{
		// A key with no match passes null to the cut-scene controller.
		var dialog = dialogs.FirstOrDefault(t => (t.dialogName == key));
		CutSceneController.I.ShowDialog(dialog);
	}
}
