/*
 * Drives a canvas's HUD and windows through widget references held in a UILinkSaver: methods show
 * or hide objects, fill labels and progress bars, and set localization terms. Values come from
 * RpgPlayerController.Instance (its RPGSYS points and derived totals) and from static RpgData
 * values such as coins, meat and the player name. Most methods are virtual, so a subclass can turn
 * one into a no-op for a canvas that lacks that widget. Short timed effects run as coroutines
 * started on CanvasController.Instance, because this plain class cannot host coroutines itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ICanvasController
{
	/// <summary>
	/// Scene widget references that every method writes through; many methods dereference these
	/// fields without a null check, so a canvas missing such a widget needs either the reference
	/// assigned or an overriding subclass.
	/// </summary>
	protected UILinkSaver _linkSaver;

	protected RectTransform _rectTransform;
	
	public ICanvasController (UILinkSaver linkSaver, RectTransform rectTransform)
	{
		this._linkSaver = linkSaver;
		this._rectTransform = rectTransform;
	}
	
	/// <summary>
	/// Fills the point labels and total XP from RPGSYS; the skill buttons are shown only while
	/// FreePts is above zero, so 3 free points shows them and 0 hides them, and the XP percent
	/// label is refreshed last so it stays in step.
	/// </summary>
	public virtual void UpdateStatsVals ()
	{
		_linkSaver.freePtsText.text = RpgPlayerController.Instance.RPGSYS.FreePts.ToString ();
		_linkSaver.vitalityPtsText.text = RpgPlayerController.Instance.RPGSYS.HealthPts.ToString ();
		_linkSaver.inteligencePtsText.text = RpgPlayerController.Instance.RPGSYS.ManaPts.ToString ();
		_linkSaver.strengthPtsText.text = RpgPlayerController.Instance.RPGSYS.AttackPts.ToString ();
		
		_linkSaver.totalExperience.text = RpgPlayerController.Instance.RPGSYS.TotalXp.ToString ();
		
		if (RpgPlayerController.Instance.RPGSYS.FreePts > 0) {
			SetSkillButtons (true);
		} else {
			SetSkillButtons (false);
		}

		UpdatePercentsXp ();
	}

	/// <summary>
	/// Shows derived totals (max health, current attack, max mana) rather than the raw points that
	/// UpdateStatsVals writes.
	/// </summary>
	public virtual void UpdateStats ()
	{
		_linkSaver.healthStats.text = RpgPlayerController.Instance.LS.GetMaxHealth().ToString();
		_linkSaver.attackStats.text = RpgPlayerController.Instance.GetCurrentAttack().ToString();
		_linkSaver.manaStats.text = RpgPlayerController.Instance.MaxMana().ToString();
	}

	public virtual void ShowNotification(string text)
	{
	}

	/// <summary>
	/// Each handler is subscribed and then run once at once, so labels are current before the first
	/// event arrives; OnDisable removes the same three handlers, so any subscription added here
	/// needs a matching removal there.
	/// </summary>
	void OnEnable ()
	{
		RpgData.OnBalanceChanged += UpdateCoinsAmount;
		UpdateCoinsAmount();

		RpgData.OnPotionsChanged += UpdatePotions;
		UpdatePotions();

		if (RpgPlayerController.Instance == null) {
			Debug.Log("Instance is null");
		}
		RpgPlayerController.Instance.RPGSYS.onStatsChanged += UpdateStatsVals;
		UpdateStatsVals ();
	}
	
	void OnDisable ()
	{
		RpgData.OnBalanceChanged -= UpdateCoinsAmount;
		RpgData.OnPotionsChanged -= UpdatePotions;
		RpgPlayerController.Instance.RPGSYS.onStatsChanged -= UpdateStatsVals;
	}


	public virtual void SetPlayerLevel(int lvl)
	{
		_linkSaver.playerLevelLabel.text = lvl.ToString();
		_linkSaver.statsLeveLLabel.text = lvl.ToString();
	}

	public virtual void SetPlayerHealth(int current, int max)
	{
		// Float division gives the bar fraction, e.g. 30 of 120 gives 0.25; a max of 0 yields
		// infinity or NaN instead of throwing.
		var percents = (float)current / max;
		_linkSaver.playerHpBar.SetProgress(percents);
		_linkSaver.playerHpLabel.text = current + "/" + max;
	}

	public virtual void SetPlayerMana(int current, int max)
	{
		var percents = (float)current / max;
		_linkSaver.playerManaBar.SetProgress(percents);
		_linkSaver.playerManaLabel.text = current + "/" + max;
	}

	public virtual void SetPlayerXp (int current, int max)
	{
		// The bar receives the complement: 30 of 120 XP gives 0.25, so the bar is set to 0.75.
		float percents = (float)current / max;
		_linkSaver.playerXpBar.SetProgress(1f - percents);
	}

	public virtual void UpdateCoinsAmount()
	{
		SetCoins(RpgData.CoinsAmount);
	}

    public virtual void UpdateX2()
    {
        // Only ever shows the label when the multiplier equals 2; any other value leaves the label
        // as it already is.
        if (RpgData.MultyplierCoinsAndExperience == 2)
        {
            SetX2Text(true);
        }
    }

	public void SetCoins(int amount)
	{
		if (_linkSaver.coinsLabel != null)
		{
			_linkSaver.coinsLabel.text = amount.ToString();
		}
	}

	public virtual void SpawnInfoLabel(string text)
	{
		// Instantiated with no parent, so the clone keeps the prefab's own transform until the
		// lines below reset its scale and place it.
		Text info = GameObject.Instantiate(_linkSaver.infoLabelPrefab);
		
		Vector3 pos = info.rectTransform.position;
		info.rectTransform.localScale = Vector3.one;
		// Scale is reset to one and the world position written back, then localPosition and
		// anchoredPosition are both set to the same fixed offset, the anchored one last.
		info.rectTransform.position = pos;
		Vector3 dest = new Vector3(0, -179, 0);
		
		info.text = text;
		info.rectTransform.localPosition = dest;
		
		info.rectTransform.anchoredPosition = new Vector2(0, -179);
		// Each call makes its own label, removed three seconds later, so rapid calls stack labels
		// at the same spot.
		GameObject.Destroy(info.gameObject, 3f);
	}

	public virtual void UpdatePotions()
	{

	}
	
	public virtual void AddLogLine(string line)
	{
	}
	
	public virtual void TurnLevelUpHighlight(bool state)
	{
		_linkSaver.highlighted.SetActive(state);
		_linkSaver.highBackground.SetActive(state);
	}
	
	public virtual void SetPlayerName(string name)
	{
		// Only stores the name; the field shows it after ShowPlayerName runs.
		RpgData.PlayerName = name;
	}
	
	public virtual void ShowPlayerName()
	{
		// A null or empty stored name leaves the field's current text untouched.
		if(string.IsNullOrEmpty(RpgData.PlayerName)) {
			return;
		}
		_linkSaver.inputField.text = RpgData.PlayerName;
	}

	public virtual void SetFadeInOut(bool state)
	{
		_linkSaver.fadeInOut.SetActive(state);
	}

	public void UpdatePercentsXp ()
	{
		// The fraction is scaled by 100 with no rounding, so 0.25 shows "25%" while a third keeps
		// all its decimals.
		_linkSaver.playerPerCentXp.text = (RpgPlayerController.Instance.RPGSYS.GetXpPercents () * 100f) + "%";
	}

	public virtual void ShowActionButtonActionHint(string hintKey)
	{
		// Switching the object off and on again re-runs its enable callbacks, so a hint that is
		// already visible restarts before its localization term is changed.
		_linkSaver.actionButtonActionHint.gameObject.SetActive(false);
		_linkSaver.actionButtonActionHint.gameObject.SetActive(true);
		_linkSaver.actionButtonActionHint.GetComponent<I2.Loc.Localize>().SetTerm(hintKey);
	}

	private void SetSkillButtons (bool state)
	{
		_linkSaver.vitalityBtn.gameObject.SetActive(state);
		_linkSaver.manaBtn.gameObject.SetActive(state);
		_linkSaver.strenghtBtn.gameObject.SetActive(state);
	}

	public virtual void SetLayDownButtonGroup (bool state)
	{
		_linkSaver.layDown.SetActive(state);
	}

	public virtual void SetDrinkWaterButton (bool state)
	{
		_linkSaver.drinkWater.SetActive(state);
	}

	public virtual void SetEatButton (bool state)
	{
		_linkSaver.eatEnemy.SetActive(state);
	}

	public virtual void SetInfoButton (bool state)
	{
		_linkSaver.infoStaffBtn.SetActive(state);
	}

	public virtual void SetInfoWindow (bool state)
	{
		_linkSaver.infoWindow.SetActive(state);
	}

	public virtual void SetPreviewMode (bool state)
	{
		// Shows the close button and sets each notInPreview object to the opposite state; unlike
		// the other preview modes it leaves the stats window and cub view alone.
		_linkSaver.closePreview.gameObject.SetActive(state);
		for (int i = 0; i < _linkSaver.notInPreview.Length; i++) {
			GameObject obj = _linkSaver.notInPreview[i];
			obj.SetActive(!state);
		}
	}

	public virtual void SetClosePreviewBtnState (bool state)
	{
		_linkSaver.closePreview.gameObject.SetActive(state);
	}

	public virtual void SetPreviewInteractionMode (bool state)
	{
		_linkSaver.rootProgressBar.SetActive(state);
		_linkSaver.closeBtn.SetActive(state);
		
		for (int i = 0; i < _linkSaver.notInPreview.Length; i++) {
			GameObject obj = _linkSaver.notInPreview[i];
			obj.SetActive(!state);
		}
		
		
		_linkSaver.cubStatsWindow.SetActive(!state);
		_linkSaver.singleCubView.gameObject.SetActive(state);
	}

	/// <summary>
	/// Same as SetPreviewInteractionMode except that the optional ham object takes the place of the
	/// root progress bar.
	/// </summary>
	public virtual void SetPreviewFeedMode (bool state)
	{
		if(_linkSaver.ham != null) {
			_linkSaver.ham.SetActive(state);
		}

		_linkSaver.closeBtn.SetActive(state);

		for (int i = 0; i < _linkSaver.notInPreview.Length; i++) {
			GameObject obj = _linkSaver.notInPreview[i];
			obj.SetActive(!state);
		}
		
		_linkSaver.cubStatsWindow.SetActive(!state);
		_linkSaver.singleCubView.gameObject.SetActive(state);
	}

	/// <summary>
	/// Does exactly what SetPreviewInteractionMode does.
	/// </summary>
	public virtual void SetPreviewTreatmentMode (bool state)
	{
		_linkSaver.rootProgressBar.SetActive(state);
		_linkSaver.closeBtn.SetActive(state);
		
		for (int i = 0; i < _linkSaver.notInPreview.Length; i++) {
			GameObject obj = _linkSaver.notInPreview[i];
			obj.SetActive(!state);
		}
		
		_linkSaver.cubStatsWindow.SetActive(!state);
		_linkSaver.singleCubView.gameObject.SetActive(state);
	}

	public virtual void SetTakeTodesertButton (bool state)
	{
		_linkSaver.takeToDesertBtn.SetActive(state);
	}

	public virtual void SetProgressBarHappiness (float progress)
	{
		// Fetches the ProgressBar component on every call, so the progressBar object must carry
		// one.
		_linkSaver.progressBar.GetComponent<ProgressBar>().SetProgress(progress);
	}

	public virtual void ShowCubStatsWindow ()
	{
		_linkSaver.cubStatsWindow.SetActive(true);
		_linkSaver.InfoBtnParent.SetActive(false);
	}

	public virtual void ShowReleaseBtnStatsWindow (bool state)
	{
		_linkSaver.releaseBtnInStatsWindow.gameObject.SetActive(state);
	}

	public virtual void PulseFamilyBtn (bool state)
	{
		// The pulse plays only while the Animator component is enabled; unlike the quest variant,
		// this reference is not null-checked.
		_linkSaver.familyBtnNotify.GetComponent<Animator>().enabled = state;
	}

	public virtual void PulseQuestBtn (bool state)
	{
		if(_linkSaver.questBtnNotify != null) {
			_linkSaver.questBtnNotify.GetComponent<Animator>().enabled = state;
		}
	}

	public virtual void UpdateMeatCounter ()
	{
		string count = RpgData.MeatCount + "/" + RpgData.MeatCountMax;
		_linkSaver.meatCountLabel.text = count;
	}

	public virtual void ShowEnemyBar (bool state)
	{
		//here should be player canvas only
		if (_linkSaver.enemyBarObj) {
			_linkSaver.enemyBarObj.SetActive(state);
		}
	}

	public virtual void SetEnemyHealth (float level)
	{
		_linkSaver.enemyHpBar.SetProgress(level);
	}

	public virtual void SetEnemyIcon (Sprite s)
	{
		_linkSaver.enemyBarIcon.sprite = s;
	}

	public virtual void ShowBadgeNotification (BadgesController.BadgeData data)
	{
		// Null data leaves the badge texts and image unchanged; otherwise the heading always uses
		// the same fixed term and only the description and image vary.
		if (data != null)
		{
			_linkSaver.badgeMainText.GetComponent<I2.Loc.Localize>().SetTerm("BadgeMissionCompleteKey");
			_linkSaver.badgeDescriptionText.GetComponent<I2.Loc.Localize>().SetTerm(data.titleKey);
			_linkSaver.badgeImage.sprite = data.image;
		}
	}

	public virtual void SetBloodHudState (bool state)
	{
		_linkSaver.bloodHud.gameObject.SetActive(state);
	}

	public virtual void SetBloodMaxAlpha (float maxAlpha)
	{
		_linkSaver.bloodHud.maxAlpha = maxAlpha;
	}

	public virtual void SetBuyableObjectDescription (BuyableObjectsController.ElementToBuy elementToBuy)
	{
		_linkSaver.photo.sprite = elementToBuy.photo;
		_linkSaver.description.GetComponent<I2.Loc.Localize>().SetTerm(elementToBuy.descriptionKey);
		_linkSaver.itemTitle.GetComponent<I2.Loc.Localize>().SetTerm(elementToBuy.nameKey);
		_linkSaver.itemPrice.text = elementToBuy.price.ToString();
	}

	public virtual void OpenFamilyTab (bool state)
	{
		// The map root is hidden while the family tab is open and shown again when state is false.
		_linkSaver.mapRootObject.SetActive(!state);
	}

	public virtual void SetPriceForSkin(int price)
	{
		if(_linkSaver.priceForSkin != null) {
			// Adding string.Empty turns the int into text; each of the two price labels is
			// optional.
			_linkSaver.priceForSkin.text = price + (string.Empty);
		}
		if (_linkSaver.CubpriceForSkin != null)
		{
			_linkSaver.CubpriceForSkin.text = price + (string.Empty);
		}
	}

	public virtual void SetStateSkinShop (bool state)
	{
		if (_linkSaver.PriceSkin != null)
		{
			_linkSaver.PriceSkin.SetActive(state);
		}
		if (_linkSaver.BuyButtonSkin != null)
		{
			_linkSaver.BuyButtonSkin.SetActive(state);
		}	
		if (_linkSaver.CubPriceSkin != null)
		{
			_linkSaver.CubPriceSkin.SetActive(state);
		}
		if (_linkSaver.CubBuyButtonSkin != null)
		{
			_linkSaver.CubBuyButtonSkin.SetActive(state);
		}	
		
	}

	public virtual void ShowSkinMoneyNotificator ()
	{
		// The notifiers stay visible for 1.5 seconds; the coroutine runs on
		// CanvasController.Instance because this class is not a MonoBehaviour.
		CanvasController.Instance.StartCoroutine(showNotEnoughMoney(1.5f));
	}

	/// <summary>
	/// Shows both skin-shop notifiers for the given time and then hides them; each one is null-checked
	/// because a canvas may have only one of the two.
	/// </summary>
	public IEnumerator showNotEnoughMoney (float time)
	{
		if (_linkSaver.SkinMoneyNotificator != null) {
			_linkSaver.SkinMoneyNotificator.SetActive(true);
		}
        if (_linkSaver.CubSkinMoneyNotificator != null)
        {
            _linkSaver.CubSkinMoneyNotificator.SetActive(true);
        }	
		
        // WaitForSeconds counts scaled time, so while Time.timeScale is 0 the notifiers stay
        // shown.
        yield return new WaitForSeconds(time);
		
        if (_linkSaver.SkinMoneyNotificator != null)
        {
            _linkSaver.SkinMoneyNotificator.SetActive(false);
        }
        if (_linkSaver.CubSkinMoneyNotificator != null)
        {
            _linkSaver.CubSkinMoneyNotificator.SetActive(false);
        }	
	}

	public virtual void TakeDoDesertUI(bool state)
	{
		for (int i = 0; i < _linkSaver.TakeToDesertUIToDisable.Length; i++)
		{
			// Each object gets the given state directly, not its inverse as in the preview modes.
			_linkSaver.TakeToDesertUIToDisable[i].SetActive(state);
		}
	}

    public virtual void SetButtonViews(bool state)
    {
        // Every rule receives the same state; the loop runs from the last rule to the first.
        for (int i = _linkSaver.ActionButtonRules.Length - 1; i >= 0; i--) 
        {
            _linkSaver.ActionButtonRules[i].EnableButton(state);
        }
    }

	public virtual void SetGrabButton(bool state)
	{
		if (_linkSaver.GrabButton != null)
		{
			_linkSaver.GrabButton.SetActive(state);	
		}
	}

	public virtual void SetTakeToWinter(bool state)
	{
		_linkSaver.TakeToWinter.SetActive(state);
	}
	
	public virtual void SetTakeToLevelRequired(bool state)
	{
		_linkSaver.levelRequired.SetActive(state);
	}
	
	public virtual void SetCubSkinChangerView(bool state)
	{
		_linkSaver.CubSkinChangerView.SetActive(state);
	}

	public virtual void HiglightMeatIcon()
	{
		// Each call starts its own one-second timer, so with calls at 0 s and 0.5 s the first
		// timer already disables the Animator at 1 s.
		CanvasController.Instance.StartCoroutine(meatIcon(1f));
	}

	IEnumerator meatIcon (float time)
	{
		_linkSaver.MeatsIconAnimator.enabled = true;
		yield return new WaitForSeconds(time);
		_linkSaver.MeatsIconAnimator.enabled = false;
	}

	public virtual void HiglightCoinsIcon()
	{
		// Same timing as the meat icon, applied to the coins icon's Animator.
		CanvasController.Instance.StartCoroutine(coinIcon(1f));
	}

	IEnumerator coinIcon (float time)
	{
		_linkSaver.CoinsIconAnimator.enabled = true;
		yield return new WaitForSeconds(time);
		_linkSaver.CoinsIconAnimator.enabled = false;
	}

    public virtual void SetX2Text(bool state)
    {
        if (_linkSaver.x2Text != null)
        {
            _linkSaver.x2Text.gameObject.SetActive(state);
        }
    }

	public virtual void SetResurrectWithFullHP(bool state)
	{
		if(_linkSaver.ResurrectWithFullHP != null){
			_linkSaver.ResurrectWithFullHP.SetActive(state);
		}
	}

	public virtual void ShowInfoAboutEarnedMoney(bool state, string termKey )
	{
        
        // The term is set whenever the text exists, even when state is false and the info object
        // is being hidden.
        if(_linkSaver.EarnedMoneyInfoText != null)
        {
            _linkSaver.EarnedMoneyInfoText.GetComponent<I2.Loc.Localize>().SetTerm(termKey);
        }
        
		if(_linkSaver.EarnedMoneyInfo != null){
	        _linkSaver.EarnedMoneyInfo.SetActive(state);
		}
	}

	public virtual void OpenShop()
	{
		// OpenShop and CloseShop mirror each other: the game UI roots and the shop root end in
		// opposite states.
		SetGameUI(false);
		if (_linkSaver.ShopRootObject != null) {
			_linkSaver.ShopRootObject.SetActive(true);
		}
	}
	
	public virtual void CloseShop()
	{
		SetGameUI(true);
		if (_linkSaver.ShopRootObject != null) {
			_linkSaver.ShopRootObject.SetActive(false);
		}
	}

	public virtual void SetGameUI(bool state)
	{
		// Each root is optional; null ones are skipped, so a canvas lacking some roots still
		// toggles the rest.
		if(_linkSaver.mapRootObject!= null)
		_linkSaver.mapRootObject.SetActive(state);
		
		if(_linkSaver.littleQuestWindowRootObject != null)
		_linkSaver.littleQuestWindowRootObject.SetActive(state);
		
		if(_linkSaver.familyTabRootObject != null)
		_linkSaver.familyTabRootObject.SetActive(state);
		
		if(_linkSaver.CoinsBgRootObject != null)
		_linkSaver.CoinsBgRootObject.SetActive(state);
		
		if(_linkSaver.PlayerBarRootObject != null)
		_linkSaver.PlayerBarRootObject.SetActive(state);
		
		if(_linkSaver.GameButtonsRootObject != null)
		_linkSaver.GameButtonsRootObject.SetActive(state);

		if(_linkSaver.joystick != null)
		_linkSaver.joystick.SetActive(state);

		if(_linkSaver.PauseButtonRootObject != null)
		_linkSaver.PauseButtonRootObject.SetActive(state);
	}

	public virtual void SetHomeRoot(bool state)
	{
		if(_linkSaver.HomeActionsRoot != null)
		_linkSaver.HomeActionsRoot.gameObject.SetActive(state);
	}
	
	public virtual void SetTutorial(bool state)
	{
		if(_linkSaver.TutorialRoot != null)
			_linkSaver.TutorialRoot.gameObject.SetActive(state);
		// Only the overlay Image component is toggled, so its GameObject stays active.
		if(_linkSaver.TutorialOverlay != null)
		_linkSaver.TutorialOverlay.enabled = state;
	}

}
