/*
 * On Start, shows or hides the assigned window once, depending on the IsShowWindow flag.
 */
using UnityEngine;

public class FamilyWindowActionOnStart : MonoBehaviour
{
    public bool IsShowWindow;

    public ShowableWindow window;
    // Use this for initialization
    void Start()
    {
        if(IsShowWindow)
        {
            window.ShowWindow();
        }
        else
        {
            window.HideWindow();
        }
    }
}
