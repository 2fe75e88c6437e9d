using UnityEngine;

/// <summary>
/// The HUD's MonoBehaviour: picks the ICanvasController that fits the active scene, forwards the
/// HUD calls to it and hosts its coroutines. Sits on the HUD Canvas next to its UILinkSaver.
/// </summary>
public class CanvasController : MonoBehaviour
{
	/// <summary>
	/// Not cleared on destroy: a destroyed HUD compares equal to null, while handlers built from it
	/// during a scene teardown still resolve.
	/// </summary>
	public static CanvasController Instance;

	private ICanvasController _ui;

	private int _meatCount = -1;
	private int _meatCountMax = -1;
	private int _multiplier = -1;

	void Awake()
	{
		Instance = this;

		var linkSaver = GetComponent<UILinkSaver>();
		var rectTransform = GetComponent<RectTransform>();

		// The active scene decides; it stays "Home" while PlayerSettings is loaded additively.
		switch (LoadingSceneController.CurrentSceneName)
		{
			case "Home":
				_ui = new HomeCanvasController(linkSaver, rectTransform);
				break;
			case "snowscene":
				_ui = new WinterfellCanvasController(linkSaver, rectTransform);
				break;
			case "Tutorial":
				_ui = new TutorialCanvasController(linkSaver, rectTransform);
				break;
			default:
				_ui = new GameCanvasController(linkSaver, rectTransform);
				break;
		}
	}

	/// <summary>
	/// Does what ICanvasController's private OnEnable means to; the player is only sure to be
	/// awake by Start.
	/// </summary>
	void Start()
	{
		RpgData.OnBalanceChanged += UpdateCoinsAmount;
		UpdateCoinsAmount();

		RpgData.OnPotionsChanged += UpdatePotions;
		UpdatePotions();

		if (RpgPlayerController.Instance != null)
		{
			RpgPlayerController.Instance.RPGSYS.onStatsChanged += UpdateStatsVals;
			RpgPlayerController.Instance.RPGSYS.onXpChanged += UpdateStatsVals;
			UpdateStatsVals();
			UpdateStats();
		}
	}

	/// <summary>
	/// Meat and the multiplier raise no event, so the HUD follows them here.
	/// </summary>
	void Update()
	{
		if (RpgData.MeatCount != _meatCount || RpgData.MeatCountMax != _meatCountMax)
		{
			_meatCount = RpgData.MeatCount;
			_meatCountMax = RpgData.MeatCountMax;
			UpdateMeatCounter();
		}

		if (RpgData.MultyplierCoinsAndExperience != _multiplier)
		{
			_multiplier = RpgData.MultyplierCoinsAndExperience;
			UpdateX2();
		}
	}

	void OnDestroy()
	{
		RpgData.OnBalanceChanged -= UpdateCoinsAmount;
		RpgData.OnPotionsChanged -= UpdatePotions;

		if (RpgPlayerController.Instance != null)
		{
			RpgPlayerController.Instance.RPGSYS.onStatsChanged -= UpdateStatsVals;
			RpgPlayerController.Instance.RPGSYS.onXpChanged -= UpdateStatsVals;
		}
	}

	public void UpdateStatsVals() { _ui.UpdateStatsVals(); }

	public void UpdateStats() { _ui.UpdateStats(); }

	public void SetPlayerLevel(int lvl) { _ui.SetPlayerLevel(lvl); }

	public void SetPlayerHealth(int current, int max) { _ui.SetPlayerHealth(current, max); }

	public void SetPlayerMana(int current, int max) { _ui.SetPlayerMana(current, max); }

	public void SetPlayerXp(int current, int max) { _ui.SetPlayerXp(current, max); }

	public void UpdateCoinsAmount() { _ui.UpdateCoinsAmount(); }

	public void UpdateX2() { _ui.UpdateX2(); }

	public void UpdatePotions() { _ui.UpdatePotions(); }

	public void TurnLevelUpHighlight(bool state) { _ui.TurnLevelUpHighlight(state); }

	public void ShowActionButtonActionHint(string hintKey) { _ui.ShowActionButtonActionHint(hintKey); }

	public void SetLayDownButtonGroup(bool state) { _ui.SetLayDownButtonGroup(state); }

	public void SetDrinkWaterButton(bool state) { _ui.SetDrinkWaterButton(state); }

	public void SetEatButton(bool state) { _ui.SetEatButton(state); }

	public void SetInfoWindow(bool state) { _ui.SetInfoWindow(state); }

	public void SetPreviewInteractionMode(bool state) { _ui.SetPreviewInteractionMode(state); }

	public void SetPreviewFeedMode(bool state) { _ui.SetPreviewFeedMode(state); }

	public void SetPreviewTreatmentMode(bool state) { _ui.SetPreviewTreatmentMode(state); }

	public void SetTakeTodesertButton(bool state) { _ui.SetTakeTodesertButton(state); }

	public void SetProgressBarHappiness(float progress) { _ui.SetProgressBarHappiness(progress); }

	public void ShowCubStatsWindow() { _ui.ShowCubStatsWindow(); }

	public void PulseFamilyBtn(bool state) { _ui.PulseFamilyBtn(state); }

	public void UpdateMeatCounter() { _ui.UpdateMeatCounter(); }

	public void ShowEnemyBar(bool state) { _ui.ShowEnemyBar(state); }

	public void SetEnemyHealth(float level) { _ui.SetEnemyHealth(level); }

	public void SetEnemyIcon(Sprite s) { _ui.SetEnemyIcon(s); }

	public void ShowBadgeNotification(BadgesController.BadgeData data) { _ui.ShowBadgeNotification(data); }

	public void SetBloodHudState(bool state) { _ui.SetBloodHudState(state); }

	public void SetBloodMaxAlpha(float maxAlpha) { _ui.SetBloodMaxAlpha(maxAlpha); }

	public void SetBuyableObjectDescription(BuyableObjectsController.ElementToBuy elementToBuy) { _ui.SetBuyableObjectDescription(elementToBuy); }

	public void SetPriceForSkin(int price) { _ui.SetPriceForSkin(price); }

	/// <summary>
	/// The skin views call it by this name; the HUD's own name is SetStateSkinShop.
	/// </summary>
	public void SetStateSkinPrice(bool state) { _ui.SetStateSkinShop(state); }

	public void ShowSkinMoneyNotificator() { _ui.ShowSkinMoneyNotificator(); }

	public void TakeDoDesertUI(bool state) { _ui.TakeDoDesertUI(state); }

	public void SetButtonViews(bool state) { _ui.SetButtonViews(state); }

	public void SetGrabButton(bool state) { _ui.SetGrabButton(state); }

	public void SetTakeToLevelRequired(bool state) { _ui.SetTakeToLevelRequired(state); }

	public void HiglightMeatIcon() { _ui.HiglightMeatIcon(); }

	public void HiglightCoinsIcon() { _ui.HiglightCoinsIcon(); }

	public void OpenShop() { _ui.OpenShop(); }

	public void CloseShop() { _ui.CloseShop(); }

	public void SetTutorial(bool state) { _ui.SetTutorial(state); }
}
