/*
 * Shows one interstitial ad when the object starts, and skips it when no AdsController instance
 * exists.
 */
using UnityEngine;

public class WinterfellAdsController : MonoBehaviour
{
    void Start()
    {
        ShowAds();
    }

    private void ShowAds()
    {
        if (AdsController.Instance != null)
        {
            AdsController.Instance.ShowInterstitial();
        }
    }
}
