using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Switches tracked creatures off while the player is farther than enableDistance and on again when
/// it comes near, so far creatures cost nothing. MobAi registers itself in Start (autoTrack) and
/// leaves on death.
/// </summary>
public class AnimalEnabler : MonoBehaviour
{
    public static AnimalEnabler Instance;

    public float enableDistance = 100;

    private readonly List<GameObject> _animals = new List<GameObject>();

    void Awake()
    {
        Instance = this;
    }

    public void StartTracking(GameObject animal)
    {
        if (!_animals.Contains(animal))
            _animals.Add(animal);
    }

    public void StopTracking(GameObject animal)
    {
        _animals.Remove(animal);
    }

    void Update()
    {
        if (RpgPlayerController.Instance == null)
            return;

        _animals.RemoveAll(animal => animal == null);
        Vector3 playerPos = RpgPlayerController.Instance.transform.position;
        foreach (var animal in _animals)
        {
            bool isNear = Vector3.Distance(animal.transform.position, playerPos) <= enableDistance;
            if (animal.activeSelf != isNear)
                animal.SetActive(isNear);
        }
    }
}
