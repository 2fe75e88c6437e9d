using UnityEngine;

/// <summary>
/// Drops lootPrefab (a loot box with a Collectible) where the creature died, dropChance times in
/// 100.
/// </summary>
public class LootDropper : MonoBehaviour
{
    public GameObject lootPrefab;
    [Range(0, 100)]
    public int dropChance = 100;

    public void DropLoot()
    {
        if (Random.Range(0, 100) < dropChance)
            Instantiate(lootPrefab, transform.position, Quaternion.identity);
    }
}
