/*
 * Holds location button references assigned in the inspector.
 */
using UnityEngine;

public class TeleportWindowController : MonoBehaviour
{
	public GameObject[] locationButtons;

	private void OnEnable()
	{
	}
}
