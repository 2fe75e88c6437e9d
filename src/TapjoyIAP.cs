/*
 * MonoBehaviour exposing one parameterless public method with an empty body.
 */
using UnityEngine;

public class TapjoyIAP : MonoBehaviour {

    public void dummy()
    {

    }
}
