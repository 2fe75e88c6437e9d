/*
 * Pulses an Image's alpha between zero and maxAlpha, starting from transparent. Each rise or fall
 * takes about duration seconds.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class SpriteFader : MonoBehaviour
{
    private float _t;
    private Color _currentColor;
    private int _sign = 1;
    private Image _img;

    public float maxAlpha = 1;
    public float duration = 1;

    private void Awake()
    {
        _img = GetComponent<Image>();
        _currentColor = _img.color;
        _currentColor.a = 0;
        _img.color = _currentColor;
    }

    private void Update()
    {
        // Bounds are checked before stepping, so one frame can show alpha slightly past a bound
        // before it is clamped on the next frame.
        if (_currentColor.a <= 0)
        {
            _currentColor.a = 0;
            _sign = 1;
        }
        else if (_currentColor.a >= maxAlpha)
        {
            _currentColor.a = maxAlpha;
            _sign = -1;
        }

        // The step is maxAlpha/duration per second; with maxAlpha 1 and duration 2, alpha changes
        // by 0.5 per second.
        _currentColor.a += _sign * (Time.deltaTime * maxAlpha/duration);
        _img.color = _currentColor;
    }
}
