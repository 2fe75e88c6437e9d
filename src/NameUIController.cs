/*
 * Shows the stored player name in a text field once, at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameUIController : MonoBehaviour
{
	public Text nameView;

	void Start()
	{
		nameView.text = RpgData.PlayerName;
	}
}
