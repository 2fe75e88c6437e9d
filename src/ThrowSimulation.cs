using UnityEngine;
using System.Collections;
using UnityEngine.Events;

/// <summary>
/// Moves Projectile along a ballistic arc toward targetPos, then raises OnCompleted and removes
/// this component.
/// </summary>
public class ThrowSimulation : MonoBehaviour
{
	public UnityEvent OnCompleted;
	public Vector3 targetPos;
	public Transform Projectile; //Placing Projectile
	public float firingAngle = 45.0f; //Firing Angle
	public float gravity = 9.8f; //Gravity

	private Transform myTransform;

	void Awake()
	{
		myTransform = transform;
	}


	void Start()
	{
		StartCoroutine(SimulateProjectile());
	}

	IEnumerator SimulateProjectile()
	{
		// The projectile starts at this object's position, so any earlier placement is
		// overwritten.
		Projectile.position = myTransform.position + new Vector3(0, 0.0f, 0);

		// Calculate distance to target
		float target_Distance = Vector3.Distance(Projectile.position, targetPos);

		// Calculate the velocity needed to throw the object to the target at specified angle.
		float projectile_Velocity = target_Distance / (Mathf.Sin(2 * firingAngle * Mathf.Deg2Rad) / gravity);

		// Extract the X  Y componenent of the velocity
		float Vx = Mathf.Sqrt(projectile_Velocity) * Mathf.Cos(firingAngle * Mathf.Deg2Rad);
		// Both components take the square root of projectile_Velocity, which holds distance *
		// gravity / sin(2 * angle); for 9.8 m at 45 degrees with gravity 9.8 this is 96.04, so the
		// launch speed is 9.8.
		float Vy = Mathf.Sqrt(projectile_Velocity) * Mathf.Sin(firingAngle * Mathf.Deg2Rad);

		// Calculate flight time.
		float flightDuration = target_Distance / Vx;

		// Rotate projectile to face the target.
		Projectile.rotation = Quaternion.LookRotation(targetPos - Projectile.position);

		// The arc ends when time runs out and not on reaching the target, so the final position
		// can be off by up to one frame of movement.
		float elapse_time = 0;

		while (elapse_time < flightDuration)
		{
			// Translate runs in the projectile's local space; after LookRotation, local z points
			// toward the target, and y is the projectile's own up.
			Projectile.Translate(0, (Vy - (gravity * elapse_time)) * Time.deltaTime, Vx * Time.deltaTime);

			elapse_time += Time.deltaTime;

			yield return null;
		}

		if (OnCompleted != null)
			OnCompleted.Invoke();
		Destroy(this);
	}
}
