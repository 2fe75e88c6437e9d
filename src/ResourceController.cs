/*
 * At Start, shows the inHome objects and hides the inGame ones in the Home scene, and does the
 * reverse in desert_scene. In any other scene both groups keep their current active state.
 */
using Velnotia;
using Velnotia.Notifications;
using UnityEngine;
using UnityEngine.UI;

public class ResourceController : MonoBehaviour
{
    public GameObject[] inGame;
    public GameObject[] inHome;

	void Start ()
    {
        if(LoadingSceneController.CurrentSceneName == "Home")
        {
            foreach(var item in inGame)
            {
                item.SetActive(false);
            }

            foreach (var item in inHome)
            {
                item.SetActive(true);
            }
        }

        // Scene names must match exactly, including case.
        if(LoadingSceneController.CurrentSceneName == "desert_scene")
        {
            foreach (var item in inGame)
            {
                item.SetActive(true);
            }

            foreach (var item in inHome)
            {
                item.SetActive(false);
            }
        }
    }
}
