/*
 * UI entry pairing an item icon with a count label, dimming both once enough items are gathered
 * and restoring them on refresh.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// World quest main UI item 
/// </summary>
[System.Serializable]
public class QuestUIItem {
	
	public Image itemsImage;

	public Text itemCount;

	public int NumberOfKilledMobs;

	public ItemName itemName;

	/// <summary>
	/// Only alpha changes, to 0.5 here and back to 1 in Refresh; the RGB of the current colours is
	/// copied, so any tint survives both calls.
	/// </summary>
	public void SetKilledEnough () 
	{
		itemsImage.color = new Color (itemsImage.color.r, itemsImage.color.g, itemsImage.color.b, 0.5f);
		itemCount.color = new Color (itemCount.color.r, itemCount.color.g, itemCount.color.b, 0.5f);
	}

	public void Refresh ()
	{
		itemsImage.color = new Color (itemsImage.color.r, itemsImage.color.g, itemsImage.color.b, 1f);
		itemCount.color = new Color (itemCount.color.r, itemCount.color.g, itemCount.color.b, 1f);
	}

	public string ItemCountText
	{
		get {
			return itemCount.text;
		}
		set {
			itemCount.text = value;
		}
	}
}
