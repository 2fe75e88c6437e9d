using UnityEngine;

[RequireComponent(typeof(Transform))]
public class SetObjectOnTheGround : MonoBehaviour {
  
	// Use this for initialization
	void Start ()
    {
        var pos = this.transform.position;
        // Needs an active terrain; only the height changes, so x and z keep their placed values.
        // SampleHeight is relative to the terrain, so the terrain's own height is added.
        pos.y = Terrain.activeTerrain.SampleHeight(pos) + Terrain.activeTerrain.transform.position.y;
        this.transform.position = pos;
	}
}
