/*
 * Calls SkinManager.SetCurrentSkin each time this object is enabled and again when disabled.
 */
using UnityEngine;


public class SkinDefaultChanger : MonoBehaviour
{
    void OnEnable()
    {
        SkinManager.Instance.SetCurrentSkin();
    }

    private void OnDisable()
    {
        SkinManager.Instance.SetCurrentSkin();
    }
}
