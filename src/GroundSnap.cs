using UnityEngine;

/// <summary>
/// Requires a CharacterController on the same object; snapping only happens on frames when it is
/// not grounded.
/// </summary>
public class GroundSnap  : MonoBehaviour  {
     
    private CharacterController controller;    // Character controller attached to this object
    private bool isGrounded;                   // Check if the character is grounded
    
    public float snapDistance = 1.1f;         // Max distance that the character can snap to the ground


    // Use this for initialization
    private void Start ()
    {
        // Get the character controller
        controller = GetComponent<CharacterController> ();
    }
    
    // Update is called once per frame
    private void Update ()
    {

        // Check if the controller is not grounded
        if (!controller.isGrounded)
        {

            // Initialize a ray
            Ray        ray;
            RaycastHit hit;
            // The ray starts at the pivot, so ground more than snapDistance below the pivot is
            // ignored.
            ray = new Ray (transform.position, Vector3.down);
            hit = new RaycastHit ();
            // Check for ground down the ray
            if (Physics.Raycast (ray, out hit, snapDistance))
            {
                // Move applies collisions, so the controller may stop short of hit.point; the move
                // also updates isGrounded for the next frame.
                controller.Move (hit.point - transform.position); // Move the controller to the closest point of ground
            }
        }
    }
}
