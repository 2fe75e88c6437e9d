/*
 * Turns the object while the left mouse is dragged. Pixel movement becomes inches via screen DPI
 * and then 20 degrees per inch. Pitch is held within ±40 degrees while yaw is unbounded.
 */
using UnityEngine;

public class TriCamController : MonoBehaviour
{
    const float CLAMP_ANG = 40f;
    private Vector3 _lastPos;
    private Vector3 _localRot;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Resets the reference point on press, so the first drag frame doesn't jump from an
            // old position.
            _lastPos = Input.mousePosition;
        }

        if (Input.GetMouseButton(0))
        {
            var curPos = Input.mousePosition;
            var touchDelta = curPos - _lastPos;
            _lastPos = curPos;

            float dpi = Screen.dpi;
            // Screen.dpi returns 0 when unknown, so 96 is used instead of dividing by zero.
            if (dpi == 0f)
                dpi = 96f;

            // At 96 dpi, a 48-pixel drag is 0.5 inch, which gives 10 degrees.
            touchDelta /= dpi;
            touchDelta *= 20;

            // Dragging up lowers pitch, and dragging right raises yaw.
            _localRot.x -= touchDelta.y;
            _localRot.y += touchDelta.x;

            if (_localRot.x < -CLAMP_ANG)
            {
                _localRot.x = -CLAMP_ANG;
            }
            if (_localRot.x > CLAMP_ANG)
            {
                _localRot.x = CLAMP_ANG;
            }

            transform.localRotation = Quaternion.Euler(_localRot);
        }
    }
}
