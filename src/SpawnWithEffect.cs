/*
 * On start, spawns an effect prefab at the object's position and destroys it after five seconds.
 * After enableAfterSec it enables the AnimalBehaviorTest and MobAi components and removes itself.
 */
using UnityEngine;
using System.Collections;

public class SpawnWithEffect : MonoBehaviour
{
	public GameObject effectPrefab;
	public float enableAfterSec = 1f;

	void Start ()
	{
		SpawnEffect ();
	}

	private void SpawnEffect()
	{
		var effect = Instantiate (effectPrefab);
		effect.transform.position = transform.position;
		Destroy (effect, 5);

		StartCoroutine(EnableMob());
	}

	IEnumerator EnableMob()
	{
		yield return new WaitForSeconds(enableAfterSec);
		GetComponent<AnimalBehaviorTest>().enabled = true;
		GetComponent<MobAi>().enabled = true;
		// Removing the component also ends the Space-key respawn in Update.
		Destroy(this);
	}

	//space key respawns the effect
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Space))
			SpawnEffect ();
	}
}
