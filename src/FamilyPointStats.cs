/*
 * Shows two wire spheres around the object in the editor while it is selected.
 */
using UnityEngine;

public class FamilyPointStats : MonoBehaviour
{
    public float SmallRadius;
    public float BigRadius;

    void OnDrawGizmosSelected()
    {
        // The small radius is drawn green and the big radius red.
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, SmallRadius);

        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, BigRadius);
    }
}
