// Stand-in for Unity's physics, which is not rebuilt: bodies integrate forces, gravity and velocity
// each fixed step and do not move into the ground they touch; which ground they meet or leave is
// handed in by the host, and the contact messages follow in the next fixed step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Moves bodies once per fixed step from Physics2D.Step: 2D bodies add gravity and force to
    /// velocity, drop the part of velocity pointing into grounds they touch, and send contact
    /// messages for grounds the host reported, while 3D bodies only change their angular velocity.
    /// Only ForceMode.Acceleration is defined here, unlike Unity, which has several modes.
    /// </summary>
    public enum ForceMode
    {
        Acceleration = 5
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public bool IsTouching(Collider2D other)
        {
            return Physics2D.Touching.Contains(Tuple.Create(this, other)) || Physics2D.Touching.Contains(Tuple.Create(other, this));
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 normal { get; internal set; }
    }

    public class Collision2D
    {
        internal Vector2 Normal;

        public Vector2 relativeVelocity { get; internal set; }
        public Rigidbody2D otherRigidbody { get; internal set; }
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }

        public int GetContacts(ContactPoint2D[] contacts)
        {
            contacts[0] = new ContactPoint2D { normal = Normal };
            return 1;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool simulated = true;
        public float mass = 1;
        public float gravityScale = 1;

        [NonSerialized] private Vector2 _force;
        [NonSerialized] private readonly Dictionary<Collider2D, Vector2> _contacts = new Dictionary<Collider2D, Vector2>();
        [NonSerialized] private Collider2D _meeting;
        [NonSerialized] private Vector2 _meetingNormal;
        [NonSerialized] private bool _leaving;

        public Vector2 position { get { return transform.position; } }

        public void AddForce(Vector2 force) { _force += force; }

        /// <summary>
        /// For the host: the body meets this ground, whose surface faces along normal.
        /// </summary>
        public void MeetGround(Collider2D ground, Vector2 normal)
        {
            _meeting = ground;
            _meetingNormal = normal;
        }

        /// <summary>
        /// For the host: the body leaves every ground it touches.
        /// </summary>
        public void LeaveGround() { _leaving = true; }

        public bool ContactsPending { get { return _meeting != null || _leaving; } }

        internal void Step(float dt)
        {
            if (_leaving)
            {
                foreach (Collider2D ground in _contacts.Keys.ToArray()) Separate(ground);
                _leaving = false;
            }

            velocity += (Physics2D.gravity * gravityScale + _force / mass) * dt;
            _force = Vector2.zero;

            Collider2D met = _meeting;
            Vector2 impact = velocity;
            if (met != null)
            {
                foreach (Collider2D ground in _contacts.Keys.Where(g => g != met).ToArray()) Separate(ground);
                _contacts[met] = _meetingNormal;
                _meeting = null;
            }
            foreach (Vector2 normal in _contacts.Values)
            {
                float into = Vector2.Dot(velocity, normal);
                if (into < 0) velocity -= normal * into;
            }

            transform.position = new Vector3(transform.position.x + velocity.x * dt, transform.position.y + velocity.y * dt, transform.position.z);
            if (angularVelocity != 0)
            {
                transform.rotation = Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z + angularVelocity * dt);
            }

            if (met != null)
            {
                Collider2D[] own = GetComponentsInChildren<Collider2D>();
                foreach (Collider2D c in own) Physics2D.Touching.Add(Tuple.Create(c, met));
                if (own.Any(c => c.isTrigger)) gameObject.SendMessage("OnTriggerEnter2D", met);
                gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { relativeVelocity = impact, otherRigidbody = this, collider = met, Normal = _contacts[met] });
            }
        }

        private void Separate(Collider2D ground)
        {
            Vector2 normal = _contacts[ground];
            _contacts.Remove(ground);
            Collider2D[] own = GetComponentsInChildren<Collider2D>();
            Physics2D.Touching.RemoveWhere(pair => pair.Item2 == ground && own.Contains(pair.Item1));
            if (own.Any(c => c.isTrigger)) gameObject.SendMessage("OnTriggerExit2D", ground);
            gameObject.SendMessage("OnCollisionExit2D", new Collision2D { relativeVelocity = velocity, otherRigidbody = this, collider = ground, Normal = normal });
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7;

        [NonSerialized] private Vector3 _angularAcceleration;

        /// <summary>
        /// The mode is ignored, so the torque, turned into world space, is always taken as an
        /// angular acceleration without mass or inertia, as Unity's Acceleration mode does.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            _angularAcceleration += transform.rotation * torque;
        }

        internal void Step(float dt)
        {
            angularVelocity += _angularAcceleration * dt;
            _angularAcceleration = Vector3.zero;
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity * (maxAngularVelocity / angularVelocity.magnitude);
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        internal static readonly HashSet<Tuple<Collider2D, Collider2D>> Touching = new HashSet<Tuple<Collider2D, Collider2D>>();

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (body.simulated) body.Step(dt);
            }
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.Step(dt);
            }
        }

        internal static void Reset()
        {
            Touching.Clear();
        }
    }
}
