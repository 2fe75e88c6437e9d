/*
 * Button handlers that show or hide one action button by toggling its GameObject; teleport and
 * flower collection only log messages.
 */
using UnityEngine;
using UnityEngine.UI;

public class TriggerActionsList : MonoBehaviour {

    public Button actionButton;

	public void ShowActionButton()
	{
	    actionButton.gameObject.SetActive(true);
	}

    public void HideActionButton()
    {
        actionButton.gameObject.SetActive(false);
    }

	public void TeleportUser()
	{
	    Debug.Log("Taking user to town....");
	}

    public void FlowerCollected()
    {
        Debug.Log("===> Flower collected");
    }
}
