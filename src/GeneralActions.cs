using UnityEngine;
using Velnotia;

/// <summary>
/// Actions of the current scene that pop-ups, triggers and HUD buttons call; one per scene with
/// water, a shop pop-up or travel buttons.
/// </summary>
public class GeneralActions : MonoBehaviour
{
    public static GeneralActions Instance;

    void Awake()
    {
        Instance = this;
    }

    public void CompleteDrinkWater()
    {
        RpgPlayerController.Instance.DrinkWater();
    }

    /// <summary>
    /// Opening the shop also hides the out-of-money pop-up that may have led to it. Callers only open it.
    /// </summary>
    public void SetShopState(bool state)
    {
        if (state)
        {
            CanvasController.Instance.OpenShop();
            if (OutOfMoneyUIController.I != null)
            {
                OutOfMoneyUIController.I.SetInfoWindow(false);
            }
        }
    }

    /// <summary>
    /// A rewarded video fills the meat up to its maximum; without a video nothing changes.
    /// </summary>
    public void ShowWatchVideoForFood()
    {
        if (AdsController.Instance != null && AdsController.Instance.IsVideoAdsAvailable())
        {
            AdsController.Instance.ShowRewardedVideo();
            RpgData.AddMeat(RpgData.MeatCountMax - RpgData.MeatCount);
            if (OutOfFoodUIController.I != null)
            {
                OutOfFoodUIController.I.SetInfoWindow(false);
            }
        }
        else
        {
            Debug.LogError("[GeneralActions]: Reward video not available at the moment");
        }
    }

    /// <summary>
    /// Travel buttons: takeToHomeBtn calls TakeToHome, takeToDesertBtn calls TakeToDesert.
    /// </summary>
    public void TakeToHome()
    {
        LoadingSceneController.LoadScene("Home");
    }

    public void TakeToDesert()
    {
        LoadingSceneController.LoadScene("desert_scene");
    }
}
