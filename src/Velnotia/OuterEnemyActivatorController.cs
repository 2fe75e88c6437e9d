/*
 * Empty component that requires a Collider on the same GameObject.
 */
using UnityEngine;

namespace Velnotia
{
    [RequireComponent(typeof(Collider))]
    public class OuterEnemyActivatorController : MonoBehaviour
    {
    }
}
