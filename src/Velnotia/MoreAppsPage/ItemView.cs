/*
 * Holds references to one app entry's icon image, name text and button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia.MoreAppsPage {
    public class ItemView : MonoBehaviour {
	    public Image icon;
	    public Text appName;
	    public Button btn;
	    }
}
