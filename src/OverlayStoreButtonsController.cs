/*
 * Shows exactly one overlay from a fixed array and records it in CurrentObject. Every other
 * overlay is deactivated, and null entries are logged and skipped. Out-of-range indexes leave all
 * overlays inactive and CurrentObject null.
 */
using UnityEngine;

public class OverlayStoreButtonsController : MonoBehaviour
{
    public GameObject[] overlays;

    public GameObject CurrentObject { get; private set; }

    public void SetActiveOverlay(int index)
    {
        if (overlays.Length <= index)
        {
            Debug.LogError("Current index: " + index + " is greater than array lenght");
            // Cleared here; a negative index is cleared below.
            CurrentObject = null;
        }

        for (int i = 0; i < overlays.Length; i++)
        {
            if (overlays[i] != null)
            {
                overlays[i].SetActive(i == index);
            }
            else
            {
                Debug.LogError("[OverlayStoreButtonsController] overlay: is null");
            }
        }

        // Example with three overlays: index 1 turns only overlays[1] on and stores it; index 3
        // logs an error and turns all off; index -1 turns all off with no error logged.
        if (index >= 0 && index < overlays.Length)
        {
            CurrentObject = overlays[index];
        }
        else
        {
            CurrentObject = null;
        }
    }
}
