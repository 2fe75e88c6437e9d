using System;
using UnityEngine;

/// <summary>
/// The game scene's controller: pause and resume events, the player's cameras, the restarts after
/// death and the quest rewards. Instance is set in Awake, so this object must be enabled before
/// the player.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;

    public Action OnPaused;
    public Action OnResumed;

    /// <summary>
    /// Labels spawned over creatures turn the way this camera looks.
    /// </summary>
    public Camera PlayerCamera;
    public RpgCameraController SmoothFollowCamera;

    /// <summary>
    /// While set, creatures and pets stand still and creatures deal no damage.
    /// </summary>
    public bool IsOpenedCharacterScreen;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The pause button: stops time and everything listening to OnPaused.
    /// </summary>
    public void Pause()
    {
        Time.timeScale = 0;
        PauseWithoutTime();
    }

    public void Resume()
    {
        Time.timeScale = 1;
        ResumeWithourTime();
    }

    /// <summary>
    /// Freezes the player, creatures and pets while time and coroutines run on.
    /// </summary>
    public void PauseWithoutTime()
    {
        if (OnPaused != null)
            OnPaused();
    }

    public void ResumeWithourTime()
    {
        if (OnResumed != null)
            OnResumed();
    }

    public void RestartGame()
    {
        LoadingSceneController.RestartCurrent();
    }

    /// <summary>
    /// After a death: shows the rewarded video when one is ready, then restarts.
    /// </summary>
    public void RestartGameAndAskForAdsWatching()
    {
        if (AdsController.Instance != null && AdsController.Instance.IsVideoAdsAvailable())
            AdsController.Instance.ShowRewardedVideo();
        RestartGame();
    }

    /// <summary>
    /// Reloads the location so changed graphics settings apply.
    /// </summary>
    public void RestartForReal()
    {
        RestartGame();
    }

    public void RewardForQuest(Quest quest)
    {
        RpgData.AddCoins(quest.Coins);
        RpgPlayerController.Instance.RPGSYS.IncXp(quest.Experience);
    }
}
