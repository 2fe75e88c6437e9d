/*
 * A MonoBehaviour whose Awake hook does nothing when it runs.
 */
using UnityEngine;

public class EditorSceneSetter : MonoBehaviour {

	void Awake () 
    {
	
	}
}
