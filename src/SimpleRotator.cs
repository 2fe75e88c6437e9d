/*
 * Spins the object by adding rotation times deltaTime to Euler angles captured from its starting
 * local rotation, each frame.
 */
using UnityEngine;

public class SimpleRotator : MonoBehaviour
{
	private Vector3 _rot;
	public Vector3 rotation = Vector3.zero;

	void Awake()
	{
		_rot = transform.localRotation.eulerAngles;
	}

	void Update()
	{
		_rot += rotation * Time.deltaTime;
		transform.localRotation = Quaternion.Euler(_rot);
	}
}
