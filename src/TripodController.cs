/*
 * Holds a tripod's camera and body object, which the photo booth toggles against each other.
 */
using UnityEngine;

public class TripodController : MonoBehaviour
{
    public Camera tripodCam;
    public GameObject tripodBody;
}
