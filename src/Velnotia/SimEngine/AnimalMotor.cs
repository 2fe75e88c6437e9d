using UnityEngine;

namespace Velnotia.SimEngine
{
    /// <summary>
    /// Moves along the animal's forward at the Stats speeds, read on every call, through the
    /// CharacterController when there is one. Call it once per step from Update or FixedUpdate.
    /// </summary>
    public class AnimalMotor : AbstractMotor
    {
        /// <summary>
        /// Degrees per second at full axis input.
        /// </summary>
        public float turnSpeed = 120;

        private Stats _stats;
        private CharacterController _controller;

        void Awake()
        {
            _stats = GetComponent<Stats>();
            _controller = GetComponent<CharacterController>();
        }

        public override void Walk()
        {
            Move(transform.forward * _stats.walkSpeed);
        }

        public override void WalkBack()
        {
            Move(-transform.forward * _stats.walkSpeed);
        }

        public override void Run()
        {
            Move(transform.forward * _stats.runSpeed);
        }

        public override void Turn(float axisInput)
        {
            transform.Rotate(0, axisInput * turnSpeed * Time.deltaTime, 0);
        }

        private void Move(Vector3 velocity)
        {
            if (_controller != null)
                _controller.SimpleMove(velocity);
            else
                transform.position += velocity * Time.deltaTime;
        }
    }
}
