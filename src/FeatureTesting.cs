/*
 * Debug keys: Tab gives the player 99 experience and Space takes 10 health, both through
 * RpgPlayerController.
 */
using UnityEngine;

public class FeatureTesting : MonoBehaviour {

    void Update () {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            RpgPlayerController.Instance.RPGSYS.IncXp(99);
        }
        
        if (Input.GetKeyDown(KeyCode.Space))
        {
            RpgPlayerController.Instance.LS.decHealth(10);
        }
    }
}
