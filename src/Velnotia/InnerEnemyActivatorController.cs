/*
 * A MonoBehaviour in the Velnotia namespace that declares no fields or methods.
 */
using UnityEngine;

namespace Velnotia
{
    public class InnerEnemyActivatorController : MonoBehaviour
    {

    }
}
