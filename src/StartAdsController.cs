/*
 * Shows an interstitial ad when this object is enabled, except on the game's first load. If no ad
 * is ready yet, it tries once more after two seconds.
 */
using System.Collections;
using UnityEngine;

public class StartAdsController : MonoBehaviour
{
    bool _forseFetch;
    private Coroutine _coroutine;

    void OnEnable()
    {
        if (!RpgData.IsFirstTimeLoadedGame)
        {
            if (AdsController.Instance.IsInterstitialAdsAvailable())
            {
                ShowAds();
            }
            else
            {
                _forseFetch = true;
                _coroutine = StartCoroutine(ShowAdsWithDelay(2.0f));
            }
        }
    }

    void OnDisable()
    {
        // Clearing the flag on disable lets the next enable show an ad.
        RpgData.IsFirstTimeLoadedGame = false;
    }

    private IEnumerator ShowAdsWithDelay(float time)
    {
        yield return new WaitForSeconds(time);
        ShowAds();
    }

    private void ShowAds()
    {
        // The flag is checked again because ShowAds also runs after the two-second wait.
        if (!RpgData.IsFirstTimeLoadedGame)
        {
            AdsController.Instance.ShowInterstitial();
        }
    }
}
