/*
 * Shows the drink-water button while the player is inside this trigger and hides it on exit. In a
 * home location this happens only while RpgData.Laguna is set, and the lay-down group is hidden
 * and restored in step. While the button is shown, GeneralActions.CompleteDrinkWater is attached
 * to the found EatButtonController's OnEatCompleted and removed again on hide.
 */
using UnityEngine;

public class WatterTrigger : MonoBehaviour
{
    private EatButtonController _eatButtonController;
    public bool isHomeLocation;

    void OnTriggerEnter(Collider other)
    {
        if (RpgUtils.IsPlayer(other.gameObject))
        {
            if (isHomeLocation)
            {
                if (RpgData.Laguna)
                {
                    ShowDrinkWater();
                }
            }
            else
            {
                ShowDrinkWater();
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (RpgUtils.IsPlayer(other.gameObject))
        {
            // RpgData.Laguna is read again on exit, so if it changes while the player is inside,
            // entry and exit take different branches.
            if (isHomeLocation)
            {
                if (RpgData.Laguna)
                {
                    HideDrinkWater();
                }
            }
            else
            {
                HideDrinkWater();
            }
        }
    }

    private void HideDrinkWater()
    {
        if (isHomeLocation && CanvasController.Instance != null)
        {
            CanvasController.Instance.SetLayDownButtonGroup(true);
        }

        // While the player is grabbing, the button is left as it is; the same check guards showing
        // it.
        if (!RpgPlayerController.Instance.IsGrabbing && CanvasController.Instance != null)
        {
            CanvasController.Instance.SetDrinkWaterButton(false);
        }

        // Removes the handler from the controller stored by ShowDrinkWater, the one it was added
        // to.
        if (_eatButtonController != null)
        {
            _eatButtonController.OnEatCompleted -= GeneralActions.Instance.CompleteDrinkWater;
        }
    }

    private void ShowDrinkWater()
    {
        if (isHomeLocation && CanvasController.Instance != null)
        {
            CanvasController.Instance.SetLayDownButtonGroup(false);
        }

        if (!RpgPlayerController.Instance.IsGrabbing && CanvasController.Instance != null)
        {
            CanvasController.Instance.SetDrinkWaterButton(true);
        }

        // Looks up the first active EatButtonController on each show and keeps it so
        // HideDrinkWater can detach from the same object.
        _eatButtonController = FindObjectOfType<EatButtonController>();
        if (_eatButtonController != null)
        {
            _eatButtonController.OnEatCompleted += GeneralActions.Instance.CompleteDrinkWater;
        }
    }
}
