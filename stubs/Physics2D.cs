// Stand-in for the engine's 2D physics (UnityEngine): bodies move by velocity, gravity and force,
// kinematic ones stay where they are put; boxes that start to overlap send OnTriggerEnter2D, or
// OnCollisionEnter2D where neither is a trigger, once per contact. No bodies push each other apart.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
        public bool freezeRotation;
        private Vector2 m_force;
        private float m_torque, m_angularVelocity;

        // A force acts over the next step, on a body of mass 1.
        public void AddForce(Vector2 force) { m_force = m_force + force; }
        public void AddTorque(float torque) { m_torque += torque; }

        internal void Step(float dt)
        {
            // Unity still moves a kinematic 2D body by its velocity, ignoring only gravity and
            // forces; here a kinematic body stays put.
            if (!isKinematic)
            {
                velocity = velocity + (m_force + Physics2D.gravity * gravityScale) * dt;
                transform.position += (Vector3)(velocity * dt);
                if (!freezeRotation)
                {
                    m_angularVelocity += m_torque * Mathf.Rad2Deg * dt;
                    transform.eulerAngles += new Vector3(0, 0, m_angularVelocity * dt);
                }
            }
            m_force = Vector2.zero;
            m_torque = 0;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            Vector3 sa = transform.lossyScale, sb = other.transform.lossyScale;
            // Boxes here stay upright and centred on the transform, ignoring rotation, unlike
            // Unity's BoxCollider2D, which turns with its object.
            return System.Math.Abs(a.x - b.x) * 2 < System.Math.Abs(size.x * sa.x) + System.Math.Abs(other.size.x * sb.x)
                && System.Math.Abs(a.y - b.y) * 2 < System.Math.Abs(size.y * sa.y) + System.Math.Abs(other.size.y * sb.y);
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        private static HashSet<(int, int)> s_ignoredLayers = new HashSet<(int, int)>();
        private static HashSet<(Collider2D, Collider2D)> s_contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Unity's version takes a third argument that turns ignoring back off; here a pair, once
        /// ignored, stays ignored.
        /// </summary>
        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            s_ignoredLayers.Add((layer1, layer2));
            s_ignoredLayers.Add((layer2, layer1));
        }

        internal static void Simulate(float dt)
        {
            List<GameObject> objects = Engine.activeObjects.ToList();
            foreach (Rigidbody2D body in objects.Select(go => go.GetComponent<Rigidbody2D>()).Where(b => b != null))
                body.Step(dt);

            List<Collider2D> colliders = objects.SelectMany(go => go.m_components.OfType<Collider2D>()).ToList();
            HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!Touching(a, b))
                        continue;
                    contacts.Add((a, b));
                    if (s_contacts.Contains((a, b)))
                        continue;
                    // Only enter messages are sent here; Unity also sends stay and exit messages.
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.SendMessage("OnTriggerEnter2D", b);
                        b.gameObject.SendMessage("OnTriggerEnter2D", a);
                    }
                    else
                    {
                        a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            }
            s_contacts = contacts;
        }

        // Only a pair with a body between them meets, as in the engine.
        private static bool Touching(Collider2D a, Collider2D b)
        {
            return a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy
                && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
                && !s_ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer)) && a.Overlaps(b);
        }
    }
}
