/*
 * Start-screen button handlers: play loads desert_scene through the loading scene controller, and
 * each social button logs an analytics event before opening its page.
 */
using Velnotia;
using UnityEngine;

public class StartSceneController : MonoBehaviour
{
	public void PlayBtnAction()
	{
		LoadingSceneController.LoadScene("desert_scene");
	}

	public void OpenFb()
	{
		AnalyticsController.Instance.Fb();
		Application.OpenURL("https://www.facebook.com/ExampleStudio");
	}

	public void OpenTw()
	{
		AnalyticsController.Instance.Tw();
		Application.OpenURL("https://twitter.com/example_studio");
	}

	public void OpenVk()
	{
		AnalyticsController.Instance.Vk();
		Application.OpenURL("https://vk.com/examplestudio");
	}
}
