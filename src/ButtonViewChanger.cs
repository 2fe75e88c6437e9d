/*
 * Shows a button as usable or greyed out. When off, the Button component is disabled and the Image
 * is drawn at half alpha.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonViewChanger : MonoBehaviour
{
    private Button _btn;
    private Image _img;
    private readonly Color _active = new Color(1, 1, 1, 1);
    private readonly Color _inActive = new Color(1, 1, 1, 0.5f);

    void Start()
    {
        // Start must run before SetButtonState is called, or these cached references are still
        // null.
        _btn = GetComponent<Button>();
        _img = GetComponent<Image>();
    }

    public void SetButtonState(bool state)
    {
        _btn.enabled = state;
        _img.color = state ? _active : _inActive;
    }
}
