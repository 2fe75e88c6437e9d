/*
 * Spawns a pooled wave of mobs at random terrain points inside a width-by-height box around this
 * object. Start creates mobCount inactive mobs and hooks their death events. A player entering the
 * trigger, or a call to Spawn, activates activeMobs of them at once, and each death brings in the
 * next pool entry after spawnDelay. When all mobCount mobs have died, OnWaveCleared fires, and
 * unless oneTime is set the spawner re-arms after resetTime.
 */
using System.Collections;
using System.Collections.Generic;
using Velnotia.SimEngine;
using UnityEngine;
using UnityEngine.Events;

public class WaveSpawner : MonoBehaviour {
  
    public GameObject mobPrefab;

    public int mobCount = 10;

    public int activeMobs = 3;

    public bool oneTime = true;

    public UnityEvent OnWaveCleared;

    public float resetTime = 10;

    [Header("Dimensions")]
    public float width = 10;

    public float height = 10;

    public float spawnDelay = 5;

    private bool _used;

    private int _currentMobCount;

    private int _mobsDied;

    public LayerMask mask;

    private GameObject[] _pool;

    private void Start()
    {
        _currentMobCount = mobCount;

        // One pool entry per mob in the wave; each object is activated at most once per wave.
        _pool = new GameObject[mobCount];

        for (int i = 0; i < mobCount; i++) {
            var go = Instantiate(mobPrefab);

            var ls = go.GetComponent<LiveSystem>();
            // Both handlers run on every death: one counts toward clearing the wave, and the other
            // spawns a replacement while slots remain.
            ls.onDied += CheckDeath;
            ls.onDied += SpawnEnemyAfterDelay;

            go.SetActive(false);

            _pool[i] = go;            
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (RpgUtils.IsPlayer(other.gameObject))
        {
            Spawn();
        }
    }

	public void Spawn()
	{
        // _used blocks re-entry, so repeated trigger entries start only one wave until
        // ResetSpawner clears the flag.
        if (!_used) {
            _used = true;
            SpawnWave();
        }
	}

    private void SpawnWave()
    {
        Debug.Log("SpawnWave");
        for (int i = 0; i < activeMobs; i++ ) {
            SpawnEnemy();
        }
    }

    private void SpawnEnemyAfterDelay()
    {
        // For example, with mobCount 10 and activeMobs 3, the first wave uses 3 slots and leaves 7
        // for replacements. Once the count reaches 0, deaths spawn nothing more.
        if (_currentMobCount > 0) {
            StartCoroutine(SpawnAfter(spawnDelay));
        }
    }

    private void SpawnEnemy()
    {
        Debug.Log("SpawnEnemy");

        // The slot is claimed first, and the index used below is the decremented value, so with
        // mobCount 10 the first mob is _pool[9].
        _currentMobCount--;

        // The ray is cast straight down from a height of 300, so the terrain must lie below that
        // point to be hit.
        float y = 300f;

        float min_x = transform.position.x - width/2;
        // x covers the box from the centre minus width/2 to the centre plus width/2; z does the
        // same using height.
        var x = min_x + Random.Range(0f, width);

        float min_z = transform.position.z - height / 2;
        var z = min_z + Random.Range(0f, height);        

        var start = new Vector3(
                        x, y, z);

        RaycastHit hit;
        if (Physics.Raycast(start, -Vector3.up, out hit, Mathf.Infinity, mask)) {
            // If the ray misses or hits something not tagged Terrain, the slot is given back and
            // the mob is tried again at another random point after spawnDelay.
            if (hit.collider.gameObject.CompareTag("Terrain"))
            {
                var pos = hit.point;

                // A negative count means no slot is left, so the spawn is dropped without giving
                // the slot back.
                if (_currentMobCount >= 0)
                {
                    var go = _pool[_currentMobCount];
                    // The mob is placed 0.1 units above the hit point.
                    go.transform.position = pos + new Vector3(0, 0.1f, 0);
                    go.SetActive(true);

                    Debug.Log("Enemy name: " + go.name);
                }
                return;
            }
        }
        _currentMobCount++;
        StartCoroutine(SpawnAfter(spawnDelay));
    }

	private void CheckDeath()
    {
        _mobsDied++;
        // The test uses ==, so only the death that brings the count exactly to mobCount clears the
        // wave.
        if (_mobsDied == mobCount)
        {
            if (OnWaveCleared != null)
            {
                OnWaveCleared.Invoke();
            }

            if (!oneTime)
            {
                StartCoroutine(ResetSpawner());
            }
        }
    }

    private IEnumerator ResetSpawner() {
        yield return new WaitForSeconds(resetTime);
        _used = false;

        // Restores the full slot count and clears the death count, so the next trigger entry runs
        // a new wave with the same pooled objects.
        _currentMobCount = mobCount;
        _mobsDied = 0;
    }

    private IEnumerator SpawnAfter(float time)
    {
        yield return new WaitForSeconds(time);
        SpawnEnemy();
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        // The gizmo is drawn 5 units tall; only width and height, on x and z, affect spawning.
        Gizmos.DrawWireCube(transform.position, new Vector3(width, 5, height));
    }		
}
