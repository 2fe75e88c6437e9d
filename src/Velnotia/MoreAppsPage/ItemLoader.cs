/*
 * Holds inspector-set arrays of apps for Android and iOS, each entry an icon, a display name and
 * an id.
 */
using System;
using UnityEngine;

namespace Velnotia.MoreAppsPage {
	[AddComponentMenu("More Apps/Item Loader")]
    public class ItemLoader : MonoBehaviour {

	    public ItemElement[] AndroidApps;
	    public ItemElement[] IosApps;
	

		[System.Serializable]
	    public class ItemElement {
			public Sprite AppIcon;
			public string AppName;
			public string AppId;
	    }
    }
}
