/*
 * Spawns one randomly chosen blood prefab at this object's x and z, at a fixed height of 100.005.
 */
using UnityEngine;

public class BloodSpawner : MonoBehaviour
{
    public GameObject[] bloodPrefs;

    public void SpawnBlood()
    {
        GameObject go = Instantiate(bloodPrefs[Random.Range(0, bloodPrefs.Length)]);
        Vector3 pos = transform.position;
        pos.y = 100.005f;
        go.transform.position = pos;
    }
}
