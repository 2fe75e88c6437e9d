/*
 * Loads the PlayerSettings scene additively on top of the current scene at start.
 */
using UnityEngine.SceneManagement;

public class HomeLocationController : UnityEngine.MonoBehaviour
{
	void Start()
	{
		SceneManager.LoadScene("PlayerSettings", LoadSceneMode.Additive);
	}
}
