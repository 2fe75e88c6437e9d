/*
 * Base store item. It has a price, descriptions and a purchase flag kept in PlayerPrefs under
 * "is_purchased_" plus the sibling ObjectId's Id. Purchase checks CanBePurchased, takes coins for
 * non-COINS items, sets the flag only for single-use items, and then calls the OnItemPurcahsed
 * hook. Subclasses override that hook, UseItem, and FormDescription, which runs in Start.
 */
using UnityEngine;

[RequireComponent(typeof(ObjectId))]
public class StoreItem : MonoBehaviour {
    public int price;
    public string description;
    public string additionalDescription;
    public bool singleUse = true;
    public Collectible.CollectibleType type;

    private ObjectId _id;

    public bool IsPurchased() {
        return PlayerPrefs.GetInt("is_purchased_" + _id.Id, 0) == 1;
    }

    void Awake() {
        _id = GetComponent<ObjectId>();
    }

    void Start() {
        FormDescription();
    }

    public bool CanBePurchased() {
        // COINS items skip both the ownership check and the balance check.
        if(type == Collectible.CollectibleType.COINS) {
            return true;
        }
        // For example, a price of 50 is allowed with 50 coins and refused with 49, and an item
        // already flagged as purchased is refused.
        return (!IsPurchased() && !(RpgData.CoinsAmount < price));
    }

    public bool Purchase() {
        if(CanBePurchased()) {
            if(type != Collectible.CollectibleType.COINS) {
                // Not Money
                RpgData.ReduceCoins(price);
            }

            // When singleUse is false, the flag is never written, so the item can be bought again
            // and again.
            if(singleUse) {
                PlayerPrefs.SetInt("is_purchased_" + _id.Id, 1);
            }

            OnItemPurcahsed();

            return true;
        }

        return false;
    }

    public virtual void OnItemPurcahsed() {
        
    }

    public virtual void UseItem() {

    }

    public virtual void FormDescription() {

    }
}
