/*
 * Floating label that rises and turns to match the player camera's facing, then is removed after a
 * set lifetime.
 */
using UnityEngine;

public class DamageLabel : MonoBehaviour
{
    public float lifetime = 3f;
    public float speed = 1f;

    private GameObject _playerCamera;

    private void Awake()
    {
        // The parent is destroyed, not this object, so the whole label goes; the countdown starts
        // at Awake.
        Destroy(transform.parent.gameObject, lifetime);
    }

    private void Update()
    {
        // Until a PlayerCamera-tagged object is found the label neither rises nor turns; the
        // lookup repeats each frame.
        if (_playerCamera != null)
        {
            var pos = transform.position;
            pos.y += speed * Time.deltaTime;
            transform.position = pos;

            transform.forward = _playerCamera.transform.forward;
        }
        else
        {
            FindCamera();
        }
    }

    void FindCamera()
    {
        _playerCamera = GameObject.FindGameObjectWithTag("PlayerCamera");
    }
}
