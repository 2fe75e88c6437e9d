/*
 * Declares an empty camera-tools component with no fields or behaviour.
 */
using UnityEngine;

namespace Velnotia.CameraTools {
    public class CameraAlign : MonoBehaviour {

    }
}
