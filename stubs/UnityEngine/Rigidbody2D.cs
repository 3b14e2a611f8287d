// Stand-in of the Unity 4 engine (UnityEngine): Rigidbody2D. Written from the calls in src/, not Unity's code.
// Each fixed step (PhysicsStep.cs) moves the awake, non-kinematic bodies by gravity, forces and velocity, with drag,
// and pushes them out of the solid colliders they overlap. Velocities are in units per second, angles and angular
// velocity in degrees.
using System;

namespace UnityEngine
{
    public enum RigidbodyInterpolation2D
    {
        None = 0,
        Interpolate = 1,
        Extrapolate = 2
    }

    public enum RigidbodySleepMode2D
    {
        NeverSleep = 0,
        StartAwake = 1,
        StartAsleep = 2
    }

    public sealed class Rigidbody2D : Component
    {
        [NonSerialized] internal Vector2 velocityValue;
        [NonSerialized] internal float angularVelocityValue;
        [NonSerialized] internal bool sleeping;
        [NonSerialized] internal Vector2 force;
        [NonSerialized] internal bool hasTargetPosition;
        [NonSerialized] internal Vector2 targetPosition;

        public Rigidbody2D()
        {
            mass = 1f;
            angularDrag = 0.05f;
            gravityScale = 1f;
            sleepMode = RigidbodySleepMode2D.StartAwake;
            Registry<Rigidbody2D>.Add(this);
        }

        public float mass { get; set; }
        public float drag { get; set; }
        public float angularDrag { get; set; }
        public float gravityScale { get; set; }
        public bool isKinematic { get; set; }
        public bool fixedAngle { get; set; }
        public RigidbodyInterpolation2D interpolation { get; set; }
        public RigidbodySleepMode2D sleepMode { get; set; }

        // Setting a velocity other than zero wakes the body, as in Box2D.
        public Vector2 velocity
        {
            get { return velocityValue; }
            set
            {
                velocityValue = value;
                if (value.x != 0f || value.y != 0f)
                {
                    sleeping = false;
                }
            }
        }

        public float angularVelocity
        {
            get { return angularVelocityValue; }
            set
            {
                angularVelocityValue = value;
                if (value != 0f)
                {
                    sleeping = false;
                }
            }
        }

        // The z angle of the body's transform, in degrees.
        public float rotation
        {
            // Read from eulerAngles here; Unity's Rigidbody2D.rotation is the body's own angle,
            // which is not wrapped and can pass 360.
            get { return transform.eulerAngles.z; }
            set
            {
                Vector3 euler = transform.eulerAngles;
                transform.rotation = Quaternion.Euler(euler.x, euler.y, value);
            }
        }

        // A force in the default mode ForceMode2D.Force: applied over the next fixed step.
        public void AddForce(Vector2 force)
        {
            this.force += force;
            sleeping = false;
        }

        // The body is put there in the next fixed step.
        public void MovePosition(Vector2 position)
        {
            targetPosition = position;
            hasTargetPosition = true;
        }

        public void Sleep()
        {
            sleeping = true;
        }

        public void WakeUp()
        {
            sleeping = false;
        }
    }
}
