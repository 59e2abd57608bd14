// Stand-in for the Unity engine's physics: sphere colliders, rigidbodies that move by their
// velocity, contact messages once per contact, and OverlapSphere.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;

        internal virtual float Radius
        {
            get { return 0f; }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Radius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;

        /// <summary>
        /// A force over one physics step.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            velocity += force / mass * Time.fixedDeltaTime;
        }
    }

    public static class Physics
    {
        static HashSet<(int, int)> contacts = new HashSet<(int, int)>();

        static Collider[] Colliders()
        {
            return Engine.SceneObjects().Where(go => go.live).SelectMany(go => go.components.OfType<Collider>()).ToArray();
        }

        static bool Touching(Collider a, Vector3 point, float radius)
        {
            return Vector3.Distance(a.transform.position, point) <= a.Radius + radius;
        }

        internal static void Step()
        {
            foreach (Rigidbody body in Engine.SceneObjects().Where(go => go.live).SelectMany(go => go.components.OfType<Rigidbody>()).ToArray())
            {
                // Velocity alone moves bodies here, with no gravity, although Unity's Rigidbody
                // uses gravity by default.
                body.transform.position += body.velocity * Time.deltaTime;
            }
            Collider[] all = Colliders();
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    bool moving = a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null;
                    if (!moving || a.gameObject == b.gameObject || !Touching(a, b.transform.position, b.Radius))
                    {
                        continue;
                    }
                    (int, int) key = (a.GetInstanceID(), b.GetInstanceID());
                    now.Add(key);
                    // Only enter messages are sent in this stub; Unity also sends stay and exit
                    // messages for triggers and collisions.
                    if (contacts.Contains(key))
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.SendMessage("OnTriggerEnter", b);
                        b.gameObject.SendMessage("OnTriggerEnter", a);
                    }
                    else
                    {
                        a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            }
            contacts = now;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Touching(c, position, radius)).ToArray();
        }
    }
}
