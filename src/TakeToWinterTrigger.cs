using UnityEngine;

public class TakeToWinterTrigger : MonoBehaviour
{

    /// <summary>
    /// Players below this level only see the level-required notice.
    /// </summary>
    private const int MIN_LEVEL = 10;

    private int _neededLevel;

    void Awake()
    {
        _neededLevel = MIN_LEVEL;
    }

    void OnTriggerEnter(Collider other)
    {
        if (RpgUtils.IsPlayer(other.gameObject))
        {
            // Both enter and exit test the level, so a level-up while inside leaves the notice
            // shown after exit.
            if (RpgPlayerController.Instance.RPGSYS.CurrentLevel < _neededLevel)
            {
                CanvasController.Instance.SetTakeToLevelRequired(true);
            }
            else
            {
                // At or above the level nothing is shown, only an error is logged.
                Debug.LogError("User bundles ui for this now");
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (RpgUtils.IsPlayer(other.gameObject))
        {
            if (RpgPlayerController.Instance.RPGSYS.CurrentLevel < _neededLevel)
            {
                CanvasController.Instance.SetTakeToLevelRequired(false);
            }
        }
    }
}
