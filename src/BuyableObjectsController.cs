/*
 * Lets the player pick one home object from the inspector-filled list, see its description and buy
 * it with coins. Whether an object is bought is saved player data: the statue and laguna use
 * RpgData flags, and every other type uses its own PlayerPrefs key. Start shows the view of each
 * bought object. BuySelected needs a prior Select.
 */
using System;
using UnityEngine;
using Velnotia;

/// <summary>
/// The objects the player can buy for the home with coins; a bought object shows and stays bought.
/// </summary>
public class BuyableObjectsController : MonoBehaviour
{
	public enum ObjectType { STATUE, LAGUNA, TRAILER, CHICKENS }

	[Serializable]
	public class ElementToBuy
	{
		public ObjectType type;
		public string nameKey;
		public string descriptionKey;
		public Sprite photo;
		public int price;
		public GameObject boughtView;
	}

	public ElementToBuy[] elements;

	private ElementToBuy _selected;

	void Start()
	{
		foreach (var element in elements)
			element.boughtView.SetActive(IsBought(element.type));
	}

	public void Select(int index)
	{
		// There is no bounds check, so an index outside elements throws before _selected changes.
		_selected = elements[index];
		CanvasController.Instance.SetBuyableObjectDescription(_selected);
		CanvasController.Instance.SetInfoWindow(true);
	}

	public void BuySelected()
	{
		// With nothing selected, or with the object already owned, the call does nothing, so a
		// second tap cannot charge twice.
		if (_selected == null || IsBought(_selected.type))
			return;
		if (RpgData.CoinsAmount < _selected.price)
		{
			if (OutOfMoneyUIController.I != null)
				OutOfMoneyUIController.I.Open();
			return;
		}

		RpgData.ReduceCoins(_selected.price);
		SetBought(_selected.type);
		_selected.boughtView.SetActive(true);
		CanvasController.Instance.SetInfoWindow(false);

		// LAGUNA needs nothing beyond its view.
		switch (_selected.type)
		{
			case ObjectType.STATUE:
				// The statue adds to the attack the stats window shows.
				CanvasController.Instance.UpdateStats();
				HomeCutSceneController.OnStatueBought();
				break;
			case ObjectType.TRAILER:
				HomeCutSceneController.OnTrailerBought();
				break;
			case ObjectType.CHICKENS:
				HomeCutSceneController.OnChikensBought();
				break;
		}
	}

	private static bool IsBought(ObjectType type)
	{
		switch (type)
		{
			case ObjectType.STATUE:
				return RpgData.StatueOfMasterChee;
			case ObjectType.LAGUNA:
				return RpgData.Laguna;
			default:
				// The key comes from the enum member's name: TRAILER gives
				// velnotia_bought_TRAILER. Renaming a member therefore loses that saved purchase.
				return PlayerPrefs.GetInt("velnotia_bought_" + type, 0) == 1;
		}
	}

	private static void SetBought(ObjectType type)
	{
		switch (type)
		{
			case ObjectType.STATUE:
				RpgData.StatueOfMasterChee = true;
				break;
			case ObjectType.LAGUNA:
				RpgData.Laguna = true;
				break;
			default:
				PlayerPrefs.SetInt("velnotia_bought_" + type, 1);
				break;
		}
	}
}
