using System;
using System.Collections;
using UnityEngine;

public class AnimalSpawner : MonoBehaviour
{
    /// <summary>
    /// The enemy prefab to be spawned.
    /// </summary>
    public GameObject animalPrefab;

    /// <summary>
    /// The width of the spawn area in which to spawn the enemies.
    /// </summary>
    public float width = 10.0f;

    /// <summary>
    /// The height of the spawn area in which to spawn the enemies.
    /// </summary>
    public float height = 10.0f;

    /// <summary>
    /// The amount of enemies to spawn.
    /// </summary>
    public int count = 10;

    public float spawnAfterTime = 5;

    /// <summary>
    /// Should the gizmo cube be solid or wire?
    /// </summary>
    public bool isGizmoSolid;

    /// <summary>
    /// The Gizmo color.
    /// </summary>
    public Color gizmoColor = Color.blue;

    /// <summary>
    /// Awake call for enemy spawning.
    /// </summary>
    void Awake()
    {
        // Each death is replaced, so the population stays at count, less any spawns whose ray
        // missed.
        for (int i = 0; i < count; i++)
        {
            SpawnEnemy();
        }
    }

    void OnAnimalDied()
    {
        StartCoroutine(SpawnAfter(spawnAfterTime));
    }

    /// <summary>
    /// Spawns the enemy.
    /// </summary>
    private void SpawnEnemy()
    {
        // The ray is cast down from y = 300, so the ground must lie below that; the first collider
        // hit, of any kind, becomes the spawn point.
        float y = 300;
        // width spans x and height spans z; e.g. centre x = 50 with width 10 gives x in 45..55.
        float x = transform.position.x - width/2.0f;
        x += UnityEngine.Random.Range(0.0f, width);
        float z = transform.position.z - height / 2.0f;
        z += UnityEngine.Random.Range(0.0f, height);
        Ray r = new Ray(new Vector3(x, y, z), - Vector3.up);
        RaycastHit hit;
        // With no hit, this call places no animal and nothing retries it.
        if (Physics.Raycast(r, out hit))
        {
            Vector3 spawnpoint = hit.point;

            // clone the prefab and set it active in the scene
            GameObject clone;
            clone = Instantiate(animalPrefab);

            // set the clone position
            clone.transform.position = spawnpoint;

            Velnotia.SimEngine.LiveSystem liveSys = clone.GetComponent<Velnotia.SimEngine.LiveSystem>();
            // Each death schedules exactly one replacement after spawnAfterTime seconds.
            liveSys.onDied += OnAnimalDied;
        }
    }

    IEnumerator SpawnAfter(float time)
    {
        yield return new WaitForSeconds(time);

        SpawnEnemy();
    }

    /// <summary>
    /// Used to display a debug gizmo cube.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        Gizmos.color = gizmoColor;

        if (isGizmoSolid == false)
        {
            // Draw arena
            Gizmos.DrawWireCube(this.transform.position, new Vector3(width, 80, height));
        }
        else
        {
            Gizmos.DrawCube(this.transform.position, new Vector3(width, 80, height));
        }
    }
}
