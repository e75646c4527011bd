// Plain stand-in for the Unity engine: 2D physics in which every collider is an axis-aligned box.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        internal float angularVelocity;
        internal Vector2 force;

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += f / mass;
            else force += f;
        }

        /// <summary>
        /// In this stub torque changes the spin rate at once and is divided by mass, whereas Unity
        /// divides by the rotational inertia and, in its default mode, applies torque over the
        /// step.
        /// </summary>
        public void AddTorque(float torque) => angularVelocity += torque / mass;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal abstract Vector2 Size { get; }

        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
                return null;
            }
        }

        internal Box Bounds(Vector2 shift = default)
        {
            Vector2 centre = (Vector2)transform.position + offset + shift;
            // The box ignores the transform's rotation and scale in this stub, whereas Unity's
            // colliders turn and scale with their transform.
            return new Box { min = centre - Size / 2f, max = centre + Size / 2f };
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        internal override Vector2 Size => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// A circle is treated as a square of side 2 × radius in this stub (radius 0.5 gives a 1 ×
        /// 1 box), unlike Unity's round shape, so corners touch things a real circle would miss.
        /// </summary>
        internal override Vector2 Size => new Vector2(2f * radius, 2f * radius);
    }

    /// <summary>A box here.</summary>
    public class PolygonCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        internal override Vector2 Size => size;
    }

    /// <summary>
    /// Only the other collider is carried in this stub, with no contact points or relative velocity
    /// as Unity's Collision2D gives.
    /// </summary>
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    internal struct Box
    {
        public Vector2 min, max;

        public bool Overlaps(Box o) => min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y;
        public bool Contains(Vector2 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        public Box Union(Box o) => new Box { min = new Vector2(Math.Min(min.x, o.min.x), Math.Min(min.y, o.min.y)), max = new Vector2(Math.Max(max.x, o.max.x), Math.Max(max.y, o.max.y)) };

        public float Distance(Vector2 p)
        {
            float dx = Math.Max(Math.Max(min.x - p.x, p.x - max.x), 0f), dy = Math.Max(Math.Max(min.y - p.y, p.y - max.y), 0f);
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Gravity is a fixed constant here, unlike Unity's Physics2D.gravity, which a script can
        /// change.
        /// </summary>
        const float Gravity = -9.81f;

        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b) => a.id < b.id ? (a, b) : (b, a);

        public static void IgnoreCollision(Collider2D a, Collider2D b)
        {
            ignored.Add(Pair(a, b));
            contacts.Remove(Pair(a, b));
        }

        static IEnumerable<Collider2D> Active() => PlayerLoop.Live().SelectMany(o => o.components).OfType<Collider2D>().Where(c => c.enabled);

        /// <summary>Of several colliders at the point, the one with the lowest z.</summary>
        public static Collider2D OverlapPoint(Vector2 point) => OverlapPointAll(point).OrderBy(c => c.transform.position.z).FirstOrDefault();

        public static Collider2D[] OverlapPointAll(Vector2 point) => Active().Where(c => c.Bounds().Contains(point)).ToArray();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => Active().Where(c => c.Bounds().Distance(point) <= radius).ToArray();

        internal static void Clear()
        {
            ignored.Clear();
            contacts.Clear();
        }

        /// <summary>Gravity and forces, a move by velocity, solid overlaps pushed out along the smaller
        /// overlap, then the Enter and Stay messages to the scripts of both objects, Enter first.</summary>
        internal static void Step(float dt)
        {
            List<Collider2D> colliders = Active().ToList();
            Dictionary<Collider2D, Rigidbody2D> owner = colliders.ToDictionary(c => c, c => c.attachedRigidbody);
            var moved = new Dictionary<Rigidbody2D, Vector2>();
            foreach (Rigidbody2D body in owner.Values.Where(b => b != null).Distinct())
            {
                body.velocity += new Vector2(0f, Gravity * body.gravityScale * dt) + body.force / body.mass * dt;
                body.force = new Vector2();
                moved[body] = body.velocity * dt;
                body.transform.position += (Vector3)moved[body];
                body.transform.Rotate(new Vector3(0f, 0f, body.angularVelocity * dt));
            }

            var touching = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D c in colliders.Where(c => owner[c] != null && !c.isTrigger))
                foreach (Collider2D o in colliders)
                {
                    Rigidbody2D body = owner[c];
                    if (o.isTrigger || owner[o] == body || ignored.Contains(Pair(c, o))) continue;
                    Box a = c.Bounds(), b = o.Bounds();
                    if (!a.Overlaps(b)) continue;
                    touching.Add(Pair(c, o));
                    float dx = Math.Min(a.max.x - b.min.x, b.max.x - a.min.x), dy = Math.Min(a.max.y - b.min.y, b.max.y - a.min.y);
                    if (dx < dy)
                    {
                        float push = a.min.x + a.max.x < b.min.x + b.max.x ? -dx : dx;
                        body.transform.position += new Vector3(push, 0f, 0f);
                        if (body.velocity.x * push < 0f) body.velocity.x = 0f;
                    }
                    else
                    {
                        float push = a.min.y + a.max.y < b.min.y + b.max.y ? -dy : dy;
                        body.transform.position += new Vector3(0f, push, 0f);
                        if (body.velocity.y * push < 0f) body.velocity.y = 0f;
                        // What rests on something stops sliding.
                        if (push > 0f) body.velocity.x = 0f;
                    }
                }

            // A body's box for the step spans its old and new place, so a fast body skips nothing.
            Func<Collider2D, Box> swept = c => owner[c] == null ? c.Bounds() : c.Bounds().Union(c.Bounds(moved[owner[c]] * -1f));
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D c = colliders[i], o = colliders[j];
                    if ((c.isTrigger || o.isTrigger) && owner[c] != owner[o] && !ignored.Contains(Pair(c, o)) && swept(c).Overlaps(swept(o)))
                        touching.Add(Pair(c, o));
                }

            HashSet<(Collider2D, Collider2D)> before = contacts;
            contacts = touching;
            // Contacts that ended, also by a collider gone or switched off, are told first.
            foreach (var (c, o) in before.Where(p => !touching.Contains(p)).ToList())
            {
                bool trigger = c.isTrigger || o.isTrigger;
                string message = (trigger ? "OnTrigger" : "OnCollision") + "Exit2D";
                Deliver(c, o, message, trigger);
                Deliver(o, c, message, trigger);
            }
            foreach (var (c, o) in touching.OrderBy(p => before.Contains(p)).ToList())
            {
                bool trigger = c.isTrigger || o.isTrigger;
                string message = (trigger ? "OnTrigger" : "OnCollision") + (before.Contains((c, o)) ? "Stay2D" : "Enter2D");
                // The newer object hears of the contact first.
                bool cFirst = c.gameObject.id > o.gameObject.id;
                Deliver(cFirst ? c : o, cFirst ? o : c, message, trigger);
                Deliver(cFirst ? o : c, cFirst ? c : o, message, trigger);
            }
        }

        /// <summary>Nothing more is said of a pair that a script has just ignored, nor to an object that
        /// is being destroyed.</summary>
        static void Deliver(Collider2D self, Collider2D other, string message, bool trigger)
        {
            if (ignored.Contains(Pair(self, other)) || PlayerLoop.Gone(self.gameObject)) return;
            object argument = trigger ? (object)other : new Collision2D { collider = other };
            foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (behaviour.enabled) PlayerLoop.Send(behaviour, message, argument);
        }
    }
}
