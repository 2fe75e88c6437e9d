/*
 * Holds Inspector-assigned references to the widgets a canvas controller touches, grouped with
 * Header and Space attributes for the Inspector. ICanvasController reads these fields and writes
 * only into the widgets they point to, never into the fields themselves. A canvas may leave some
 * fields empty, but only some controller methods null-check them, so an empty field is safe only
 * where its method checks it or a subclass overrides that method.
 */
using UnityEngine;
using System.Security.Policy;
using TMPro;

public class UILinkSaver : MonoBehaviour
{
	//tutorial
	public UnityEngine.UI.Button breedNewCubBtn;
    public GameObject firstTimeHome;
	//joystick
	public GameObject joystick;
	
	// Player stats sliders and text and levelup
	[Space(20)]
	public ProgressBar playerHpBar;
	public ProgressBar playerManaBar;
	public UnityEngine.UI.Text playerHpLabel;
	public UnityEngine.UI.Text playerManaLabel;

	public UnityEngine.UI.Text coinsLabel;
	/// <summary>
	/// Template cloned by SpawnInfoLabel; each clone removes itself three seconds after it is made.
	/// </summary>
	public UnityEngine.UI.Text infoLabelPrefab;

	public ProgressBar playerXpBar;
	public UnityEngine.UI.Text playerPerCentXp;
	public UnityEngine.UI.Text playerLevelLabel;

	/// <summary>
	/// SetBloodHudState toggles its object and SetBloodMaxAlpha writes its maxAlpha.
	/// </summary>
	public SpriteFader bloodHud;

	// Player stats window
	[Space(5)]
	[Header("Stats window")]
	public UnityEngine.UI.Text freePtsText;
	public UnityEngine.UI.Text vitalityPtsText;
	public UnityEngine.UI.Text inteligencePtsText;
	public UnityEngine.UI.Text strengthPtsText;

	public UnityEngine.UI.Text statsLeveLLabel;
	public UnityEngine.UI.Text totalExperience;

	public UnityEngine.UI.Text healthStats;
	public UnityEngine.UI.Text manaStats;
	public UnityEngine.UI.Text attackStats;

	public UnityEngine.UI.Button vitalityBtn;
	public UnityEngine.UI.Button manaBtn;
	public UnityEngine.UI.Button strenghtBtn;

	// Tabs of stats window
	[Space(5)]
	[Header("Stats Tabs")]
	public GameObject statsTab;
	public GameObject infoTab;
	public GameObject achivmentTab;
	public GameObject settingsTab;

	[Space(5)]
	[Header("Tabs buttons")]
	public UnityEngine.UI.Button statsBtn;
	public UnityEngine.UI.Button infoBtn;
	public UnityEngine.UI.Button achivmentBtn;
	public UnityEngine.UI.Button settingsBtn;

	public GameObject highlighted;
	public GameObject highBackground;

	/// <summary>
	/// This is a Text, not an input component, so ShowPlayerName writes the stored name as plain
	/// text.
	/// </summary>
	public UnityEngine.UI.Text inputField;

	public GameObject fadeInOut;

	public UnityEngine.UI.Text actionButtonActionHint;

	[Header("Quests in main screen data")]
	[Space(5)]
	public UnityEngine.UI.Text questExp;
	public UnityEngine.UI.Text questCoins;

	[Header("Home Actions")]
	[Space(5)]
	public GameObject layDown;
	public GameObject drinkWater;
	public GameObject eatEnemy;
	public GameObject infoStaffBtn;
	public GameObject takeToDesertBtn;
	public GameObject takeToHomeBtn;
	public GameObject TakeToWinter;
	public GameObject levelRequired;

	[Header("Info Window Buy Objects Home")]
	[Space(5)]
	public GameObject infoWindow;
	public UnityEngine.UI.Image photo;
	public UnityEngine.UI.Text description;
	public UnityEngine.UI.Button closePreview;
	public UnityEngine.UI.Text itemTitle;
	public UnityEngine.UI.Text itemPrice;


	[Header("Disable UI Elements In Preview")]
	[Space(5)]
	public GameObject[] notInPreview;

	[Header("Interact view")]
	[Space(5)]
	public GameObject rootProgressBar;
	/// <summary>
	/// Must carry a ProgressBar component, which SetProgressBarHappiness fetches on each call.
	/// </summary>
	public GameObject progressBar;
	public GameObject closeBtn;
	/// <summary>
	/// Optional; only the feed preview mode shows it, and it is null-checked there.
	/// </summary>
	public GameObject ham;

	[Space(5)]
	[Header("Other")]
	public AbstractCubView singleCubView;
	public GameObject cubStatsWindow;
		//this is actually player canvas
	public UnityEngine.UI.Button releaseBtnInStatsWindow;
	public GameObject InfoBtnParent;

	public UnityEngine.UI.Text meatCountLabel;
	/// <summary>
	/// Needs an Animator, which PulseFamilyBtn toggles without a null check; questBtnNotify may be
	/// left empty.
	/// </summary>
	public GameObject familyBtnNotify;
	public GameObject questBtnNotify;

	[Header("Enemy HP Bar")]
	[Space(5)]
	public GameObject enemyBarObj;
	public ProgressBar enemyHpBar;
	public UnityEngine.UI.Image enemyBarIcon;


	[Header("Badge Notification")]
	[Space(5)]
	public GameObject badge;
	public UnityEngine.UI.Text badgeMainText;
	public UnityEngine.UI.Text badgeDescriptionText;
	public UnityEngine.UI.Image badgeImage;

	[Header("Skin Window")]
	[Space(5)]
	public UnityEngine.UI.Text priceForSkin;
	public GameObject BuyButtonSkin;
	public GameObject PriceSkin;
	public GameObject SkinMoneyNotificator;

	[Space(5)]
	[Header("Cub Skin Window")]
	public UnityEngine.UI.Text CubpriceForSkin;
	public GameObject CubBuyButtonSkin;
	public GameObject CubPriceSkin;
	public GameObject CubSkinMoneyNotificator;

	public GameObject GrabButton;

	[Space(5)]
	public ActionButtonRule[] ActionButtonRules;

	[Space(5)]
	public GameObject[] TakeToDesertUIToDisable;

	[Space(5)]
	public GameObject CubSkinChangerView;

	[Space(5)]
	public Animator MeatsIconAnimator;
	public Animator CoinsIconAnimator;

    public UnityEngine.UI.Image x2Text;

	[Space(5)]
	public GameObject ResurrectWithFullHP;

	[Space(5)]
	public GameObject EarnedMoneyInfo;
	public UnityEngine.UI.Text EarnedMoneyInfoText;
    
    [Header("Root objects")]
	[Space(5)]
	public GameObject ShopRootObject;
	public GameObject actionButtonRootObject;
	public GameObject littleQuestWindowRootObject;
	public GameObject mapRootObject;
	public GameObject familyTabRootObject;
	public GameObject CoinsBgRootObject;
	public GameObject PlayerBarRootObject;
	public GameObject GameButtonsRootObject;
	public GameObject PauseButtonRootObject;

    [Header("Roots")]
	[Space(5)]
	public GameObject HomeActionsRoot;
	public GameObject TutorialRoot;
	/// <summary>
	/// Only this Image component's enabled flag is toggled by SetTutorial, not its object.
	/// </summary>
	public UnityEngine.UI.Image TutorialOverlay;
}
