/*
 * Gives animation events a method that deactivates this component's GameObject.
 */
using UnityEngine;

public class AnimatorEventHelper : MonoBehaviour
{
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
