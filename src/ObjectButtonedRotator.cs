/*
 * While the pointer is held on this UI element, the target SimpleRotator spins with the configured
 * rotation vector, and on release it goes back to the value it had at Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ObjectButtonedRotator : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    public SimpleRotator target;
    public Vector3 rotation;
    /// <summary>
    /// Captured once in Start, so any change another script makes to target.rotation after Start is
    /// overwritten on the next pointer release.
    /// </summary>
    private Vector3 _initRotation;


    void Start()
    {
        _initRotation = target.rotation;
    }

    #region IPointerDownHandler implementation
    public void OnPointerDown(PointerEventData eventData)
    {
       target.rotation = rotation;
    }
    #endregion

    #region IPointerUpHandler implementation
    public void OnPointerUp(PointerEventData eventData)
    {
       target.rotation = _initRotation;
    }
    #endregion
}
