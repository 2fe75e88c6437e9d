/*
 * Sets up the canvas for the game scene. It hides the breed button and shows the quest window and
 * map, and it keeps the map and joystick hidden while the family tab is open.
 */
using UnityEngine;

public class GameCanvasController : ICanvasController {
	public GameCanvasController (UILinkSaver uiLinkSaver, RectTransform rectTransform) : base (uiLinkSaver, rectTransform) {
		_linkSaver.breedNewCubBtn.gameObject.SetActive (false);

		_linkSaver.littleQuestWindowRootObject.SetActive (true);
		_linkSaver.mapRootObject.SetActive (true);

		// Starting with the tab closed leaves the map and joystick visible.
		OpenFamilyTab (false);
	}

	public override void OpenFamilyTab (bool state)
	{
		_linkSaver.mapRootObject.SetActive (!state);
		_linkSaver.joystick.SetActive (!state);
	}

	public override void SetTakeTodesertButton (bool state)
	{
		_linkSaver.takeToHomeBtn.SetActive (state);
		// Only the take-home button follows state here; the desert button is forced hidden.
		_linkSaver.takeToDesertBtn.SetActive (false);
	}

	public override void ShowCubStatsWindow ()
	{
		Debug.Log ("[GameCanvasController] : ShowCubStatsWindow");
		_linkSaver.CubSkinChangerView.SetActive (true);
	}
}
