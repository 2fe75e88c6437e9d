/*
 * Canvas controller that uses every base behaviour unchanged.
 */
using UnityEngine;

public class WinterfellCanvasController : ICanvasController
{
	public WinterfellCanvasController(UILinkSaver uiLinkSaver, RectTransform rectTransform) : base (uiLinkSaver, rectTransform)
	{

	}
}
