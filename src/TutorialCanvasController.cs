/*
 * Tutorial canvas controller that keeps the base behaviour but ignores blood-HUD and meat-counter
 * updates.
 */
using UnityEngine;

public class TutorialCanvasController : ICanvasController
{
	public TutorialCanvasController (UILinkSaver linkSaver, RectTransform rectTransform) : base (linkSaver, rectTransform)
    {
    }

	public override void SetBloodHudState (bool state)
	{
		
	}

	public override void UpdateMeatCounter ()
	{
	}
}
