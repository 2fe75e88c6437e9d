/*
 * Sizes and tints a fill image to a progress value from 0 to 1, using this object's Image as the
 * track.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(Image))]
public class ProgressBarGradient : MonoBehaviour {

    public Image progressBar;

    public Color lowColor = Color.red;
    public Color midColor = Color.yellow;
    public Color highColor = Color.green;

    [Tooltip("If is inverse is TRUE - progress is calculated like  (1 - progress)")]
    public bool isInverse = false;
    
    [Range(0f,1f)]
    public float progress;

    private float minWidth;
    private float maxWidth;

    private Image _barBg;
    
    private bool _inited;

    void Awake()
    {
        Init();
    }

    private void Init () {
        if (!_inited)
        {
            _barBg = GetComponent<Image>();
            // The track's height becomes both the smallest bar width and the bar height; its width
            // is the full length.
            minWidth = _barBg.rectTransform.sizeDelta.y;
            maxWidth = _barBg.rectTransform.sizeDelta.x;
            _inited = true;
        }
    }

    public void SetProgress(float p)
    {
        // Calling Init here covers calls made before Awake has run.
        Init();
        p = Mathf.Clamp01(p);
        if (isInverse)
        {
            p = 1f - p;
        }

        progress = p;
        
        // E.g. a 200×20 track at 0.25 gives width 20 + 180×0.25 = 65, size 65×20, and a colour
        // halfway from lowColor to midColor.
        float width = ((maxWidth - minWidth) * progress) + minWidth;
        Vector2 newSize = new Vector2(width, minWidth);
        progressBar.rectTransform.sizeDelta = newSize;

        Color c;
        if (progress < 0.5)
        {
            c = Color.Lerp(lowColor, midColor, progress*2f);
        }
        else
        {
            c = Color.Lerp(midColor, highColor, (progress -0.5f)*2f);
        }

        progressBar.color = c;
    }
}
