/*
 * Disables the first collider found on this object or its children at Start. After time seconds it
 * enables that collider again and removes this component.
 */
using UnityEngine;
using System.Collections;

public class ColliderEnabler : MonoBehaviour
{
    public float time = 1;
    private Collider _collider;
    // Use this for initialization
    private void Start()
    {
        _collider = GetComponentInChildren<Collider>();
        _collider.enabled = false;
        StartCoroutine(EnableCollider());
    }

    IEnumerator EnableCollider()
    {
        yield return new WaitForSeconds(time);
        _collider.enabled = true;
        // Only this component is destroyed; the GameObject and its collider stay.
        Destroy(this);
    }

}
