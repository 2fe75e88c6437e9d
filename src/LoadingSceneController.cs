using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes go through the loading scene, where this component loads CoreConfig.NextScene
/// while the TipsController there shows a tip.
/// </summary>
public class LoadingSceneController : MonoBehaviour
{
	public const string LoadingSceneName = "Loading";

	public static string CurrentSceneName
	{
		get { return SceneManager.GetActiveScene().name; }
	}

	public static void LoadScene(string sceneName)
	{
		CoreConfig.NextScene = sceneName;
		SceneManager.LoadScene(LoadingSceneName);
	}

	public static void RestartCurrent()
	{
		LoadScene(CurrentSceneName);
	}

	void Start()
	{
		if (string.IsNullOrEmpty(CoreConfig.NextScene))
		{
			Debug.LogError("[LoadingSceneController] : no scene to load");
			return;
		}
		SceneManager.LoadSceneAsync(CoreConfig.NextScene);
	}
}
