/*
 * Forwards Unity's six collision and trigger callbacks to UnityEvents assigned in the inspector.
 * The Collision or Collider argument is dropped, so listeners learn nothing about the other
 * object.
 */
using UnityEngine;
using UnityEngine.Events;

public class ColliderEvents : MonoBehaviour 
{
    [Header("Collision events")]
    public UnityEvent onCollisionEnter;
    public UnityEvent onCollisionExit;
    public UnityEvent onCollisionStay;

    [Header("Trigger events")]
    public UnityEvent onTriggerEnter;
    public UnityEvent onTriggerExit;
    public UnityEvent onTriggerStay;

    private void OnCollisionEnter(Collision collision)
    {
        if(onCollisionEnter != null)
            onCollisionEnter.Invoke();
    }

    private void OnCollisionExit(Collision collision)
    {
        if (onCollisionExit != null)
            onCollisionExit.Invoke();
    }

    private void OnCollisionStay(Collision collision)
    {
        if (onCollisionStay != null)
            onCollisionStay.Invoke();
    }

    /// <summary>
    /// Trigger callbacks fire only when one of the two colliders is a trigger; collision callbacks
    /// need a Rigidbody on at least one side.
    /// </summary>
    private void OnTriggerEnter(Collider collider)
    {
        if (onTriggerEnter != null)
            onTriggerEnter.Invoke();
    }

    private void OnTriggerExit(Collider collider)
    {
        if (onTriggerExit != null)
            onTriggerExit.Invoke();
    }

    private void OnTriggerStay(Collider collider)
    {
        if (onTriggerStay != null)
            onTriggerStay.Invoke();
    }
}
