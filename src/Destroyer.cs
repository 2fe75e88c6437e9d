/*
 * Destroys its own game object DestroyTime seconds after Start.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{
    public float DestroyTime = 1f;
    private void Start()
    {
        Destroy(gameObject, DestroyTime);
    }
}
