/*
 * Logs a message when a player's collider enters this trigger.
 */
using UnityEngine;

public class TeleportArea : MonoBehaviour
{
	private void OnTriggerEnter(Collider collider)
	{
		if (RpgUtils.IsPlayer(collider.gameObject))
		{
            Debug.Log("Show go home button");
		}
	}
}
