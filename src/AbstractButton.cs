using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the HUD buttons: a click on the Button of the same object calls OnBtnClick.
/// </summary>
[RequireComponent(typeof(Button))]
public abstract class AbstractButton : MonoBehaviour
{
    private Button _btn;

    /// <summary>
    /// Fetched on first use, because subclasses declare their own Awake.
    /// </summary>
    protected Button Btn
    {
        get
        {
            if (_btn == null)
            {
                _btn = GetComponent<Button>();
            }
            return _btn;
        }
    }

    public abstract void OnBtnClick();

    /// <summary>
    /// The click is hooked here, so the Button's onClick must not also target OnBtnClick.
    /// </summary>
    protected virtual void Start()
    {
        Btn.onClick.AddListener(OnBtnClick);
    }
}
