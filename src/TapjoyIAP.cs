using UnityEngine;
using RProgress;
using RProgress.UI;
using Fyber;
using FyberPlugin;

/// <summary>
/// Only a placeholder method with an empty body.
/// </summary>
public class TapjoyIAP : MonoBehaviour {

    public void dummy()
    {

    }
}
