/*
 * Runs the store screen. It manages tabs, each of which toggles a canvas panel and a set of world
 * objects, along with the selected StoreItem's price, descriptions and buy/use buttons, and the
 * coin balance label. StoreButton clicks call SetCurrentItem. The Buy and Use buttons call
 * PurchaseCurrentItem and UseCurrentItem, and RpgData.OnBalanceChanged refreshes the balance.
 * Awake sets the static Instance, hides every tab and opens tab 0. Buy and Use both act on the
 * current item, so an item must be selected first; ActivateTab hides both buttons until one is.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreController : MonoBehaviour {
    public static StoreController Instance;

    /// <summary>
    /// Items on the tab at this index show their price as money held in cents.
    /// </summary>
    private const int MONEY_INDEX = 2;

    [System.Serializable]
    public class StoreTab {
        public GameObject tabCanvasContent;
        public GameObject[] tabWorldContent;
        public GameObject initialObject;
        /// <summary>
        /// Starts at 0, so the first EnableObject call hides world object 0 before showing the
        /// requested one.
        /// </summary>
        private int _currentIndex = 0;

        /// <summary>
        /// Hides the tab's initial object and the previously shown world object, then shows the one
        /// at index, which must be within tabWorldContent.
        /// </summary>
        public void EnableObject(int index) {
            if(initialObject != null) {
                initialObject.SetActive(false);
            }

            tabWorldContent[_currentIndex].SetActive(false);
            _currentIndex = index;
            tabWorldContent[_currentIndex].SetActive(true);
        }
    }

    public StoreTab[] tabs;

    // UI
    public Button BuyBtn;
    public Button UseBtb;
    public Text priceLabel;
    public GameObject priceObj;
    public Text coinsAmount;
    public Text description;
    public Text moreDescription;

    private StoreItem _currentItem;
    private int _currentTabIndex;

    private StoreNotificationController _notif;

    void Awake() {
        Instance = this;

        _notif = GetComponent<StoreNotificationController>();

        // Disable all tabs
        for(int i = 0; i < tabs.Length; i++) {
            // Every tab's panel, world objects and initial object start hidden, so only the tab
            // opened next is visible.
            SetTabState(i, false);
        }

        // _currentTabIndex is still 0 here, so tab 0 is switched off and on again. The tabs array
        // needs at least one entry.
        ActivateTab(0);
    }

    void Start() {
        // No item is selected yet, so the Use button stays hidden.
        UseBtb.gameObject.SetActive(false);
        UpdateCoins();
    }

    void OnEnable() {
        BuyBtn.onClick.AddListener(PurchaseCurrentItem);
        UseBtb.onClick.AddListener(UseCurrentItem);

        // The subscription is removed in OnDisable, so a hidden store does not react to balance
        // changes. UpdateCoins runs here too, so a re-enabled store shows the current balance.
        RpgData.OnBalanceChanged += UpdateCoins;
        UpdateCoins();
    }

    void OnDisable() {
        BuyBtn.onClick.RemoveListener(PurchaseCurrentItem);
        UseBtb.onClick.RemoveListener(UseCurrentItem);

        RpgData.OnBalanceChanged -= UpdateCoins;
    }

    private void SetBuyGroupState(bool state) {
        BuyBtn.gameObject.SetActive(state);
        priceLabel.gameObject.SetActive(state);
        priceObj.SetActive(state);
    }

    private void SetUseGroupState(bool state) {
        UseBtb.gameObject.SetActive(state);
    }

    public void UpdateCoins() {
        coinsAmount.text = RpgData.CoinsAmount.ToString();
    }

    public void SetCurrentItem(StoreItem item) {
        _currentItem = item;
        // A purchased item shows only the Use button; any other item shows only the buy group with
        // its price.
        bool isPurchased = item.IsPurchased();

        SetBuyGroupState(!isPurchased);
        SetUseGroupState(isPurchased);

        SetCurrentPrice();
        SetDescription(item.description);
        SetMoreDescription(item.additionalDescription);
    }

    private void SetCurrentPrice() {
        string val = string.Empty;

        // Coins is Money - different
        if(_currentTabIndex == MONEY_INDEX) {

            // For example, a price of 199 gives dollars 1 and cents 99, shown as "$ 1.99", and 5
            // gives "$ 0.05". Non-COINS items on this tab get an empty label.
            if(_currentItem.type == Collectible.CollectibleType.COINS) {
                val = "$ ";
                int dollars = _currentItem.price / 100;
                int cents = _currentItem.price % 100;
                val += dollars + "." + cents.ToString("00");
            }
        } else {
            val = _currentItem.price.ToString();
        }

        priceLabel.text = val;
    }

    private void SetDescription(string desc) {
        description.text = desc;
    }

    private void SetMoreDescription(string text) {
        moreDescription.text = text;
    }

    public void PurchaseCurrentItem() {
        // On success, the buttons swap only for single-use items, the balance refreshes, and the
        // item is used at once. Any false result shows the "Not enough coins" notice.
        if(_currentItem.Purchase()) {
            if(_currentItem.singleUse) {
                SetBuyGroupState(false);
                SetUseGroupState(true);
            }

            UpdateCoins();
            UseCurrentItem();
            _notif.ShowNotification("Item bought");
        } else {
            _notif.ShowNotification("Not enough coins");
        }
    }

    public void UseCurrentItem() {
        _currentItem.UseItem();
    }

    public void ActivateTab(int index) {
        // The old tab is turned off first. Passing the current index simply reopens that tab.
        // Descriptions and buttons are then cleared.
        SetTabState(_currentTabIndex, false);
        _currentTabIndex = index;
        SetTabState(_currentTabIndex, true);

        SetDescription(string.Empty);
        SetMoreDescription(string.Empty);
        SetBuyGroupState(false);
        SetUseGroupState(false);
    }

    private void SetTabState(int index, bool state) {
        StoreTab sTab = tabs[index];

        sTab.tabCanvasContent.gameObject.SetActive(state);
        // World objects are hidden even when state is true. Only the initial object follows state,
        // and EnableTabObj shows individual world objects later.
        foreach(GameObject obj in sTab.tabWorldContent) {
            obj.SetActive(false);
        }

        if(sTab.initialObject != null) {
            sTab.initialObject.SetActive(state);
        }
    }


	/// <summary>
	/// The index refers to the current tab's tabWorldContent array.
	/// </summary>
	public void EnableTabObj(int index) {
		tabs[_currentTabIndex].EnableObject(index);
	}
}
