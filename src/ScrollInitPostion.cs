/*
 * Sets its Scrollbar to value 1 one frame after SetUpInitPossition is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollInitPostion : MonoBehaviour {

    private Scrollbar _scrollbar;

	// Use this for initialization
	void Start ()
    {
        _scrollbar = GetComponent<Scrollbar>();
	}
    

    public void SetUpInitPossition()
    {
        StartCoroutine(setUpInitPossition());
    }


    IEnumerator setUpInitPossition()
    {
        // Skipping a frame means the value is set after the rest of the current frame's updates;
        // Start must have run by then.
        yield return null;
        _scrollbar.value = 1;
    }
}
