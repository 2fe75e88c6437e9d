/*
 * Exposes an OnDrag entry point whose body performs no action.
 */
using Velnotia;
using UnityEngine;

public class DragableManager : MonoBehaviour
{
    public void OnDrag()
    {
    }
}
