/*
 * Sinks an object into the ground and then removes it; both start only when Activate is called.
 */
using UnityEngine;
using System.Collections;

public class BodyHider : MonoBehaviour
{
    public float delay = 2;
    public float destroyAfter = 10;
    public float speed = 1;

    public void Activate()
    {
        StartCoroutine(HideCoroutine());
        Destroy(gameObject, destroyAfter);
    }

    IEnumerator HideCoroutine()
    {
        yield return new WaitForSeconds(delay);

        // Runs until the Destroy scheduled in Activate removes the object, which also ends this
        // coroutine.
        while (true)
        {
            Vector3 pos = transform.position;
            pos.y -= speed * Time.deltaTime;
            transform.position = pos;
            yield return null;
        }
    }
}
