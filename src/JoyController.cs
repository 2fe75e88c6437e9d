/*
 * Keeps the most recently awoken instance in a static field; JoyCompleted hands control to
 * CubSystem.PlayWithCurrentCub.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoyController : MonoBehaviour
{
    public static JoyController Instance;

    public CurrentCubView _currentCubView;

    void Awake()
    {
        Instance = this;
    }

    public void JoyCompleted()
    {
        CubSystem.PlayWithCurrentCub();
    }
}
