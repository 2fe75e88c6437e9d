/*
 * Waits delay seconds, then fades the sprite's alpha by speed per second and destroys the object
 * at zero.
 */
using UnityEngine;

public class FadeOut : MonoBehaviour
{
    public float delay = 3f;
    public float speed = 0.35f;

    private Color _color;
    private SpriteRenderer _renderer;
    private float _time = 0;
    
    void Start()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _color = _renderer.color;
    }
    
    void Update()
    {
        if (_time < delay)
        {
            _time += Time.deltaTime;
        }
        else
        {
            // With the defaults, alpha 1 fades in about 2.9 s, so removal comes near 5.9 s after
            // Start.
            _color.a -= Time.deltaTime * speed;
            _renderer.color = _color;
            if (_color.a <= 0f)
            {
                Destroy(gameObject);
            }
        }

    }
}
