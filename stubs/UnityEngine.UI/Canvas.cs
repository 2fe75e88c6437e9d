// Stand-in for UnityEngine's Canvas and CanvasGroup (UI roots: HUD canvas, dialog canvases, photo booth).
namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
	}

	public sealed class CanvasGroup : Behaviour
	{
		public bool interactable { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}
}
