using UnityEngine;

public class Gravity : MonoBehaviour {
    [SerializeField]
    private Transform planet = null;

    void Update() {
        // Up points away from the planet's centre.
        Vector3 gravityUp = (transform.position - planet.position).normalized;

        //tell the character to rotate his body around to face the direction of gravity
        GetComponent<PlayerMachine>().RotateGravity(gravityUp);

        //rotate the player's gravity based on the angle of the planet
        transform.rotation = Quaternion.FromToRotation(transform.up, gravityUp) * transform.rotation;
    }
}
