using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorOpener : MonoBehaviour
{
    public GameObject leftDoor;
    public float leftAngle;

    public GameObject rightDoor;
    public float rightAngle;
    
    private bool _isOpened = false;

    /// <summary>
    /// Only the player opens the doors, and only once: _isOpened is never reset.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (!RpgUtils.IsPlayer(other.gameObject))
            return;

        if (!_isOpened)
        {
            _isOpened = true;
            StartCoroutine(openLeftDoor());
            StartCoroutine(openRightDoor());
        }
            
    }

    /// <summary>
    /// Each frame the door turns by angle times deltaTime, and that amount is taken off the
    /// remaining angle. At 90 degrees and a 0.02 s frame it turns 1.8 and 88.2 remain; at -90
    /// the door swings the other way. A step that carries the remaining angle past zero ends it.
    /// </summary>
    private IEnumerator openLeftDoor()
    {
        while (leftAngle != 0)
        {
            float da = leftAngle * Time.deltaTime;
            Vector3 rot = leftDoor.transform.rotation.eulerAngles;
            rot.y += da;
            leftDoor.transform.rotation = Quaternion.Euler(rot);

            
            leftAngle -= da;
            if (leftAngle * da < 0)
                leftAngle = 0;
            
            yield return null;
        }
    }
    
    /// <summary>
    /// The remaining angle shrinks by a fraction deltaTime each frame, so the swing slows as it
    /// nears the end.
    /// </summary>
    private IEnumerator openRightDoor()
    {
        while (rightAngle != 0)
        {
            float da = rightAngle * Time.deltaTime;
            Vector3 rot = rightDoor.transform.rotation.eulerAngles;
            rot.y += da;
            rightDoor.transform.rotation = Quaternion.Euler(rot);

            
            rightAngle -= da;
            if (rightAngle <= 0)
                rightAngle = 0;
            
            yield return null;
        }
    }
}
