using UnityEngine;

/// <summary>
/// A pick-up: the player walking into its trigger gets amount of type and the pick-up goes. A
/// WATCH_VIDEO pick-up pays its amount in coins for a rewarded video and stays while none is
/// ready.
/// </summary>
public class Collectible : MonoBehaviour
{
    /// <summary>
    /// COINS is not first: StoreItem.type starts at the first value, and coin packs skip the coin
    /// price.
    /// </summary>
    public enum CollectibleType
    {
        HEALTH_POTION,
        MANA_POTION,
        WATCH_VIDEO,
        COINS
    }

    public CollectibleType type;
    public int amount = 1;

    void OnTriggerEnter(Collider other)
    {
        if (!RpgUtils.IsPlayer(other.gameObject))
            return;

        switch (type)
        {
            case CollectibleType.HEALTH_POTION:
                RpgData.HealthPotionAmount += amount;
                break;
            case CollectibleType.MANA_POTION:
                RpgData.ManaPotionAmount += amount;
                break;
            case CollectibleType.COINS:
                RpgData.AddCoins(amount);
                break;
            case CollectibleType.WATCH_VIDEO:
                if (AdsController.Instance == null || !AdsController.Instance.IsVideoAdsAvailable())
                    return;
                AdsController.Instance.ShowRewardedVideo();
                RpgData.AddCoins(amount);
                break;
        }
        Destroy(gameObject);
    }
}
