/*
 * Scales a bar's x size to a health level from 0 to 1, relative to its size at Awake.
 */
using UnityEngine;

public class HealthBarWorld : MonoBehaviour
{
    public GameObject BarBg;
    public GameObject HealthBar;

    private float _startScale;
    private Vector3 _scale;

	void Awake () {
	    _startScale = HealthBar.transform.localScale.x;
	    _scale = HealthBar.transform.localScale;
	}

    public void SetHealthLevel(float level)
    {
        if (level > 1)
        {
            level = 1;
            Debug.LogWarning("Health level can't be > 1");
        }

        if (level < 0)
        {
            level = 0;
            Debug.LogWarning("Health level can't be < 0");
        }

        // Level is clamped to 0..1; e.g. a start x of 2 and a level of 0.25 give 0.5, while y and
        // z keep their Awake values.
        _scale.x = _startScale * level;
        HealthBar.transform.localScale = _scale;
    }
}
