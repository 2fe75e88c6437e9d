/*
 * Lowers a TextMeshPro's alpha by FadeSpeed per second, every frame; it does nothing if the
 * component is absent.
 */
using UnityEngine;
using TMPro;


public class TMProFadeOut : MonoBehaviour
{
	private TextMeshPro _tm;
	public float FadeSpeed = 1f;

	void Awake() {
		_tm = GetComponent<TextMeshPro> ();
	}

	void Update ()
	{
		if (_tm != null) {
			var c = _tm.color;
			c.a -= Time.deltaTime * FadeSpeed;
			_tm.color = c;
		}
	}
}
