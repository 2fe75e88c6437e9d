/*
 * Shows a level-required notice when a player below the needed level enters this trigger, and
 * hides it when the player leaves. At or above that level, entering only logs an error message.
 */
using UnityEngine;

public class TakeToWinterTrigger : MonoBehaviour
{

    private const int MIN_LEVEL = 10;

    /// <summary>
    /// Set from MIN_LEVEL in Awake: a player at level 9 sees the notice, and one at level 10 does
    /// not.
    /// </summary>
    private int _neededLevel;

    void Awake()
    {
        _neededLevel = MIN_LEVEL;
    }

    void OnTriggerEnter(Collider other)
    {
        if (RpgUtils.IsPlayer(other.gameObject))
        {
            // Only entry tests the level; exit always hides the notice, also after a level-up
            // inside.
            if (RpgPlayerController.Instance.RPGSYS.CurrentLevel < _neededLevel)
            {
                CanvasController.Instance.SetTakeToLevelRequired(true);
            }
            else
            {
                Debug.LogError("User bundles ui for this now");
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (RpgUtils.IsPlayer(other.gameObject))
        {
            CanvasController.Instance.SetTakeToLevelRequired(false);
        }
    }
}
