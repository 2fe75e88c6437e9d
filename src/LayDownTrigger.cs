/*
 * Shows the lay-down button group while the player is inside this trigger and hides it again when
 * the player leaves.
 */
using UnityEngine;

public class LayDownTrigger : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        if (RpgUtils.IsPlayer(other.gameObject))
        {
            CanvasController.Instance.SetLayDownButtonGroup(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (RpgUtils.IsPlayer(other.gameObject))
        {
            CanvasController.Instance.SetLayDownButtonGroup(false);
        }
    }
}
