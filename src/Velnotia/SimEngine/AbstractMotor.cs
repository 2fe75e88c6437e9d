/*
 * Base component declaring the movement commands a motor must provide: walk, walk back, run and
 * turn by an axis input.
 */
using UnityEngine;

namespace Velnotia.SimEngine
{
    public abstract class AbstractMotor : MonoBehaviour
    {
        public abstract void Walk();

        public abstract void WalkBack();

        public abstract void Run();

        public abstract void Turn(float axisInput);
    }
}
