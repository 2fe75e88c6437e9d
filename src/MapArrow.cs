/*
 * Rotates a minimap arrow by setting the world rotation of its RectTransform. The RectTransform is
 * fetched on first use and cached, and an error is logged when none exists.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("MiniMap/Map arrow")]
public class MapArrow : MonoBehaviour
{
    private RectTransform _arrowRect;

    public RectTransform ArrowRect
    {
        get
        {
            if(!_arrowRect)
            {
                _arrowRect = GetComponent<RectTransform>();
                if (!_arrowRect)
                {
                    Debug.LogError("RectTransform not found. MapArrow script must by attached to an Image.");
                }
            }
            return _arrowRect;
        }
    }
    public void rotate(Quaternion quat)
    {
        ArrowRect.rotation = quat;
    }
}
