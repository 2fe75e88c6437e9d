/*
 * Toggles HUD elements on CanvasController as the player enters and leaves this trigger. Entering
 * shows the take-to-desert button and, in the Home scene, hides the lay-down group and the desert
 * UI. Leaving reverses each of these. Every call is skipped when no CanvasController instance
 * exists.
 */
using UnityEngine;

namespace Velnotia
{
    public class HomeTeleport : MonoBehaviour
    {
        void OnTriggerEnter(Collider other)
        {
            if (RpgUtils.IsPlayer(other.gameObject))
            {
                // The scene name must match "Home" exactly; in any other scene only the
                // take-to-desert button changes.
                if (LoadingSceneController.CurrentSceneName == "Home" && CanvasController.Instance != null)
                {
                    CanvasController.Instance.SetLayDownButtonGroup(false);
                    CanvasController.Instance.TakeDoDesertUI(false);
                }
                if (CanvasController.Instance != null)
                {
                    CanvasController.Instance.SetTakeTodesertButton(true);
                }
            }
        }

        void OnTriggerExit(Collider other)
        {
            if (RpgUtils.IsPlayer(other.gameObject))
            {
                if (LoadingSceneController.CurrentSceneName == "Home" && CanvasController.Instance != null)
                {
                    CanvasController.Instance.SetLayDownButtonGroup(true);
                    CanvasController.Instance.TakeDoDesertUI(true);
                }
                if (CanvasController.Instance != null)
                {
                    CanvasController.Instance.SetTakeTodesertButton(false);
                }
            }
        }
    }
}
