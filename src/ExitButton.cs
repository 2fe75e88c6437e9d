using UnityEngine;

public class ExitButton : MonoBehaviour
{
    /// <summary>
    /// Application.Quit is ignored while playing inside the Unity editor.
    /// </summary>
    public void ExitTheGame()
    {
        Application.Quit();
    }
}
