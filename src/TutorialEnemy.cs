/*
 * Attaching this component adds no behaviour, since Start and Update are empty.
 */
using UnityEngine;

public class TutorialEnemy : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
