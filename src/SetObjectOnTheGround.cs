using UnityEngine;

[RequireComponent(typeof(Transform))]
public class SetObjectOnTheGround : MonoBehaviour {
  
	// Use this for initialization
	void Start ()
    {
        var pos = this.transform.position;
        // Needs an active terrain; only the height changes, so x and z keep their placed values.
        pos.y = Terrain.activeTerrain.SampleHeight(pos);
        this.transform.position = pos;
	}
}
