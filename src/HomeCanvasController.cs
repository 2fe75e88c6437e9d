/*
 * Sets up the canvas for the home scene, mirroring the game-scene controller. It shows the breed
 * button and lay-down control, toggles only the joystick with the family tab, and switches the
 * main HUD groups on or off together.
 */
using UnityEngine;

public class HomeCanvasController : ICanvasController {
	public HomeCanvasController (UILinkSaver uiLinkSaver, RectTransform rectTransform) : base (uiLinkSaver, rectTransform) {
		_linkSaver.breedNewCubBtn.gameObject.SetActive (true);

		_linkSaver.layDown.SetActive (true);
	}

	public override void OpenFamilyTab (bool state)
	{
		_linkSaver.joystick.SetActive (!state);
	}

	public override void SetTakeTodesertButton (bool state)
	{
		// Reverse of the game canvas: the desert button follows state and the home button is
		// forced hidden.
		_linkSaver.takeToDesertBtn.SetActive (state);
		_linkSaver.takeToHomeBtn.SetActive (false);
	}

	public override void SetGameUI (bool state)
	{
		_linkSaver.familyTabRootObject.SetActive (state);
		_linkSaver.CoinsBgRootObject.SetActive (state);
		_linkSaver.PlayerBarRootObject.SetActive (state);
		_linkSaver.GameButtonsRootObject.SetActive (state);
		_linkSaver.joystick.SetActive (state);
		_linkSaver.PauseButtonRootObject.SetActive (state);
	}


	/// <summary>
	/// Empty override, so these calls change nothing on the home canvas.
	/// </summary>
	public override void SetBloodHudState (bool state)
	{
	}

	public override void SetEatButton (bool state)
	{
	}
}
