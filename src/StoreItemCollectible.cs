/*
 * Store item that grants consumables on purchase. Potions are added to the RpgData counts at once.
 * COINS starts a purchase through OpenIABHandler, passing price, and adds count coins only when
 * the success event fires. Each handler removes both subscriptions, so the listeners last for one
 * result.
 */
using UnityEngine;

public class StoreItemCollectible : StoreItem {
    public int count = 1;

    private void AddCoins() {
        Debug.Log("Add coins: " + count);
        Debug.Log("Current coins amount: " + RpgData.CoinsAmount);
        RpgData.AddCoins(count);

        // Unsubscribing here stops a later purchase from adding these coins a second time.
        OpenIABHandler.Instance.OnPurchaseSucceeded -= AddCoins;
        OpenIABHandler.Instance.OnPurchaseFailed -= OnFailed;
    }

    private void OnFailed() {
        OpenIABHandler.Instance.OnPurchaseSucceeded -= AddCoins;
        OpenIABHandler.Instance.OnPurchaseFailed -= OnFailed;
    }

    public override void OnItemPurcahsed() {
        switch(type) {
            case Collectible.CollectibleType.HEALTH_POTION:
            RpgData.HealthPotionAmount += count;
            break;

            case Collectible.CollectibleType.MANA_POTION:
            RpgData.ManaPotionAmount += count;
            break;

            case Collectible.CollectibleType.COINS:
                // Both handlers are attached before PurchaseProduct, so a result raised during the
                // call is still caught.
                OpenIABHandler.Instance.OnPurchaseSucceeded += AddCoins;
                OpenIABHandler.Instance.OnPurchaseFailed += OnFailed;
                OpenIABHandler.Instance.PurchaseProduct(price);
                break;

            // WATCH_VIDEO grants nothing here. The log below runs for every type, including COINS
            // while the purchase is still pending.
            case Collectible.CollectibleType.WATCH_VIDEO:
                break;
        }

        Debug.Log("You got: " + count + " of " + type.ToString());
    }

    /// <summary>
    /// Leaves the descriptions unchanged for every type.
    /// </summary>
    public override void FormDescription() {
        switch(type) {
            case Collectible.CollectibleType.HEALTH_POTION:
            break;

            case Collectible.CollectibleType.MANA_POTION:
            break;

            case Collectible.CollectibleType.COINS:
            break;
        }
    }
}
