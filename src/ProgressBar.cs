/*
 * Shows progress by scaling a UI Image horizontally. Awake records the image's starting x scale,
 * and SetProgress clamps the input, optionally inverts it and multiplies that starting scale by
 * the result.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ProgressBar : MonoBehaviour
{
    public Image Image { get { return _image; } }

    [Tooltip("If inverse is true - the progress = 1 - progress")]
    public bool isInverse;

    [Range(0, 1)]
    [SerializeField]
    private float maxValue = 1f;
    [Space(10)]
    [Range(0, 1)]
    [SerializeField]
    private float minValue;

    private Image _image;
    private float _startScale;
    private Vector3 _scale;

    private void Awake()
    {
        _image = GetComponent<Image>();
        _startScale = _image.rectTransform.localScale.x;

        // The cached vector keeps the original y and z, so only the width changes.
        _scale = _image.rectTransform.localScale;
    }

    public void SetProgress(float progress)
    {
        // Clamping happens before inversion, so with minValue 0.2 an input of 0.1 becomes 0.2,
        // then 0.8 if isInverse is set.
        progress = Mathf.Clamp(progress, minValue, maxValue);
        if (isInverse) progress = 1f - progress;

        _scale.x = _startScale * progress;

        if (_image)
        {
            _image.rectTransform.localScale = _scale;
        }
    }
}
