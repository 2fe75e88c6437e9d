/*
 * Abstract base whose subclasses supply a target GameObject through getTarget.
 */
using UnityEngine;

namespace Velnotia.SimEngine
{
public abstract class BaseController : MonoBehaviour
{
    public abstract GameObject getTarget();
}
}
