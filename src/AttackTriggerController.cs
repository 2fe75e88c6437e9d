/*
 * Ends the current tutorial block and hides itself once the player enters its trigger collider.
 */
using UnityEngine;

public class AttackTriggerController : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		if (RpgUtils.IsPlayer(other.gameObject))
		{
			TutorialController.I.EndTutorialBlock();
			gameObject.SetActive(false);
		}
	}
}
