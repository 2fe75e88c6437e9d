using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class SpriteChanger : MonoBehaviour
{
    private Image _img;

    public Sprite Active;
    public Sprite Pressed;

    /// <summary>
    /// Reset to true on each enable, with the Active sprite shown again.
    /// </summary>
    bool _active = true;

    void OnEnable()
    {
        _active = true;
        GetComponent<Image>().sprite = Active;
    }

    void Start()
    {
        _img = GetComponent<Image>();
    }

    public void Press()
    {
        // Each press toggles between the two sprites; _img is set in Start, so a press before
        // Start throws.
        _img.sprite = _active ? Pressed : Active;
        _active = !_active;
    }
}
