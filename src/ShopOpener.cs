/*
 * Makes the Button on the same object open the shop through CanvasController when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopOpener : MonoBehaviour {

    void Start () {
        var button = GetComponent<Button> ();
        if (button != null)
            button.onClick.AddListener (() => 
            {
                CanvasController.Instance.OpenShop ();
            });
    }
}
