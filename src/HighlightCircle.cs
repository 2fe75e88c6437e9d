/*
 * Toggles its required SpriteRenderer, hidden from Awake; Enable and Disable switch only the
 * renderer and leave the object active.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class HighlightCircle : MonoBehaviour
{
    private SpriteRenderer _sprite;
    
    void Awake()
    {
        _sprite = GetComponent<SpriteRenderer>();
        _sprite.enabled = false;
    }

    public void Enable()
    {
        _sprite.enabled = true;
    }

    public void Disable()
    {
        _sprite.enabled = false;
    }
}
