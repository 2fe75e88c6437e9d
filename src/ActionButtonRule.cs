using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Rule beside an action Button: enables or blocks the Button and shows its lit or dim sprite.
/// Subclasses declare their own OnEnable and OnDisable, so this base leaves those names free.
/// </summary>
public abstract class ActionButtonRule : MonoBehaviour, IPointerDownHandler
{
    public Sprite activeSprite;
    public Sprite inactiveSprite;

    protected Button _button;
    private Image _image;

    void Awake()
    {
        _button = GetComponent<Button>();
        _image = GetComponent<Image>();
    }

    void Start()
    {
        InitOnStart();
    }

    /// <summary>
    /// Still called while the Button is disabled, which is how a locked button can show a hint.
    /// </summary>
    public virtual void OnPointerDown(PointerEventData eventData)
    {
    }

    public virtual void InitOnStart()
    {
    }

    public virtual void EnableState(bool state)
    {
        _button.enabled = state;
        SetSprite(state);
    }

    public void EnableButton(bool state)
    {
        EnableState(state);
    }

    protected void SetSprite(bool state)
    {
        if (_image != null)
        {
            _image.sprite = state ? activeSprite : inactiveSprite;
        }
    }
}
