/*
 * Handles a graphics-restart prompt, each button playing a click first: restart calls
 * RestartForReal when a GameController exists and applies the selected quality, while cancel
 * restores the current quality view and hides the prompt.
 */
using UnityEngine;
using Velnotia;

public class RestartToApplyGraphics : MonoBehaviour 
{
    public SettingsWindowTabController settingsWindowTabController;

    public void OnRestartBtnAction()
    {
        AudioManager.GetInstance().playSoundByKey("click");
        if (GameController.Instance != null)
        {
            GameController.Instance.RestartForReal();
        }
        settingsWindowTabController.SetSelectedQualityLevel();
    }

    public void OnCancelBtnAction()
    {
        AudioManager.GetInstance().playSoundByKey("click");
        settingsWindowTabController.SetCurrentQualityView();
        gameObject.SetActive(false);
    }
}
