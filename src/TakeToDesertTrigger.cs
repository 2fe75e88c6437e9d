/*
 * Opens the scene list of BundleListViewController when the player enters this trigger; leaving
 * does nothing.
 */
using UnityEngine;

public class TakeToDesertTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if (RpgUtils.IsPlayer(other.gameObject))
		{
			BundleListViewController.I.ShowSceneList();
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (RpgUtils.IsPlayer(other.gameObject))
		{
		}
	}
}
