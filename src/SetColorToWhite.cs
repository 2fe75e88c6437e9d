/*
 * Caches the sibling Image in Start, and Apply later sets that Image's colour to white.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class SetColorToWhite : MonoBehaviour {
    private Image _img;

    private void Start()
    {
        _img = GetComponent<Image>();    
    }

    public void Apply()
    {
        _img.color = Color.white;
    }
}
