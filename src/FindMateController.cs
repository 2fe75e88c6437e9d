/*
 * Records a mate as found the first time the player enters this trigger, and reports it to
 * analytics.
 */
using UnityEngine;

public class FindMateController : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        // The global flag makes every later entry do nothing.
        if (!RpgData.FindMate)
        {
            if(RpgUtils.IsPlayer(other.gameObject))
            {
                AnalyticsController.Instance.FindMate();
                RpgData.FindMate = true;
            }
        }
    }
}
