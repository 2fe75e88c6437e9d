/*
 * Gives the minimap's inner image a cached RectTransform and a radius for the map.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("MiniMap/Inner map")]
[RequireComponent(typeof(Image))]
public class InnerMap : MonoBehaviour {

    private RectTransform _innerMapRect;

    public RectTransform InnerMapRect
    {
        get
        {
            if(!_innerMapRect)
            {
                _innerMapRect = GetComponent<RectTransform>();
            }
            return _innerMapRect;
        }
    }

    /// <summary>
    /// Takes the smaller absolute coordinate of the bottom-left local corner. With a centred pivot
    /// this is half the shorter side: a 200×100 rect gives the corner (-100, -50), so the radius is
    /// 50.
    /// </summary>
    public float getMapRadius()
    {
        var mapCorners = new Vector3[4];
        InnerMapRect.GetLocalCorners(mapCorners);
        float mapRadius;
        if (Mathf.Abs(mapCorners[0].x) < Mathf.Abs(mapCorners[0].y))
        {
            mapRadius = Mathf.Abs(mapCorners[0].x);
        }
        else
        {
            mapRadius = Mathf.Abs(mapCorners[0].y);
        }
        return mapRadius;
    }

}
