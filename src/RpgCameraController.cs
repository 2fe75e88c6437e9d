using UnityEngine;

/// <summary>
/// The player's follow camera: keeps distance behind and height above the target (the player
/// unless set) and turns smoothly to look the way the target looks. LookAtVec turns it at once to
/// look along a direction, as NPC dialogs do.
/// </summary>
public class RpgCameraController : MonoBehaviour
{
    public static RpgCameraController Instance;

    public Transform target;
    public float distance = 6;
    public float height = 3;
    /// <summary>
    /// How fast the view swings back behind the target, per second.
    /// </summary>
    public float turnSmoothing = 2;

    private Vector3 _lookDir;

    void Awake()
    {
        Instance = this;
    }

    public void LookAtVec(Vector3 dir)
    {
        dir.y = 0;
        _lookDir = dir.normalized;
    }

    void LateUpdate()
    {
        if (target == null)
        {
            if (RpgPlayerController.Instance == null)
                return;
            target = RpgPlayerController.Instance.transform;
        }

        Vector3 forward = target.forward;
        forward.y = 0;
        forward.Normalize();
        if (_lookDir == Vector3.zero)
            _lookDir = forward;
        else
            _lookDir = Vector3.Lerp(_lookDir, forward, turnSmoothing * Time.deltaTime).normalized;

        transform.position = target.position - _lookDir * distance + Vector3.up * height;
        transform.LookAt(target.position + Vector3.up * (height / 2));
    }
}
