using UnityEngine;

/// <summary>
/// Moves the object at a constant world-space velocity in units per second.
/// </summary>
public class SimpleMover : MonoBehaviour
{
	public Vector3 speed;

	private Vector3 _pos;
	// Use this for initialization
	void Start ()
	{
		_pos = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The position is kept in a field and written every frame, so other moves of the transform
		// are overwritten.
		_pos += speed * Time.deltaTime;

		transform.position = _pos;
	}
}
