using System.Collections;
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

	/// <summary>
	/// Real seconds the loading screen stays up at least, so its tip can be read (also while the
	/// game is paused).
	/// </summary>
	public float MinShowTime = 1f;

	IEnumerator Start()
	{
		if (string.IsNullOrEmpty(CoreConfig.NextScene))
		{
			Debug.LogError("[LoadingSceneController] : no scene to load");
			yield break;
		}
		var load = SceneManager.LoadSceneAsync(CoreConfig.NextScene);
		if (load == null)
		{
			yield break;
		}
		load.allowSceneActivation = false;
		yield return new WaitForSecondsRealtime(MinShowTime);
		load.allowSceneActivation = true;
	}
}
