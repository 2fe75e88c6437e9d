using UnityEngine;

public class OpenShelterOnStart : MonoBehaviour 
{
	// Use this for initialization

	void Start () 
	{
		// Marks the shelter as open whenever this scene object starts.
		if (!RpgData.Shelter) 
		{
			RpgData.Shelter = true;
		}
	}
}
