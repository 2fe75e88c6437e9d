/*
 * Shows a rating prompt until the player rates or declines. Start registers the static Instance
 * and activates the window elements unless RpgData.IsRated is set. Both answers set that flag and
 * report to analytics, so later TryRateGame calls skip the prompt.
 */
using UnityEngine;

public class RateController : MonoBehaviour
{
    public GameObject[] windowElements;
    public static RateController Instance;

    void Start()
    {
        Instance = this;
        TryRateGame();
    }

    public void RejectToRate()
    {
        AnalyticsController.Instance.DontRateGame();
        RpgData.IsRated = true;
    }

    public void OpenPlayMarketLink()
    {
        RpgData.IsRated = true;

        AnalyticsController.Instance.RateGame();
        // Opens the Play Store page for this app's bundle identifier.
        Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
    }

    public void TryRateGame()
    {
        if (RpgData.IsRated)
        {
            return;
        }
        
        ShowRateWindow();
    }

    void ShowRateWindow()
    {
        AnalyticsController.Instance.RateWindowShown();
        foreach (var element in windowElements)
        {
            element.SetActive(true);
        }
    }

    public void HideRateWindow()
    {
        foreach (var element in windowElements)
        {
            element.SetActive(false);
        }
    }
}
