/*
 * Holds one tutorial step's settings, serializable so they can be edited in the inspector. Each
 * step bundles the highlighted object, its overlay and a fake overlay button with hint and
 * animation options. Two helpers toggle those objects and skip any that are unassigned.
 */
using System;
using UnityEngine;

[Serializable]
public class TutorialElement
{
	public string name;
	public GameObject Element;
	public GameObject Overlay;
	public GameObject FakeOverlayBtn;
	public string HintDescKey;
	public bool IsTopPossition;
	public bool IsAnimationControlled;
	public string animationTrigger;
	public float delay = 1.2f;

	public bool IsUseDescription = true;

	public void SetActive(bool state)
	{
		if (Element != null)
			Element.SetActive(state);
		if (Overlay != null)
			Overlay.SetActive(state);
		if (FakeOverlayBtn != null)
			FakeOverlayBtn.SetActive(state);
	}

	/// <summary>
	/// Same as SetActive but leaves Element itself untouched.
	/// </summary>
	public void SetOverlayActive(bool state)
	{
		if (Overlay != null)
			Overlay.SetActive(state);
		if (FakeOverlayBtn != null)
			FakeOverlayBtn.SetActive(state);
	}
}
