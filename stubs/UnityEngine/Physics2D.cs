// Stand-in for Unity's 2D physics, written for this project: bodies move by their velocity and
// drag, and every overlap of two boxes (one of them with a body) is a trigger. No solid collisions.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;

        public void AddForce(Vector2 force)
        {
            // The force is multiplied by the frame time with no mass. Unity's default force mode
            // divides by the body's mass, which is 1 unless changed.
            velocity += force * Host.FrameTime;
        }
    }

    public class Collider2D : Component
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            Vector3 sa = transform.localScale, sb = other.transform.localScale;
            return Mathf.Abs(a.x - b.x) * 2 < size.x * Mathf.Abs(sa.x) + other.size.x * Mathf.Abs(sb.x)
                && Mathf.Abs(a.y - b.y) * 2 < size.y * Mathf.Abs(sa.y) + other.size.y * Mathf.Abs(sb.y);
        }
    }

    static class Physics2D
    {
        /// <summary>One step: move the bodies, then send the trigger messages of every overlap.</summary>
        internal static void Step(List<GameObject> active, float dt, ref HashSet<(Collider2D, Collider2D)> touching)
        {
            foreach (Rigidbody2D rb in active.Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null))
            {
                rb.transform.position += (Vector3)(rb.velocity * dt);
                rb.velocity /= 1f + rb.drag * dt;
            }
            List<BoxCollider2D> boxes = active.Select(g => g.GetComponent<BoxCollider2D>()).Where(c => c != null).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null || !a.Overlaps(b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    bool enter = !touching.Contains((a, b));
                    foreach (string message in enter ? new[] { "OnTriggerEnter2D", "OnTriggerStay2D" } : new[] { "OnTriggerStay2D" })
                    {
                        Tell(a, b, message);
                        Tell(b, a, message);
                    }
                }
            }
            // Pairs that stopped overlapping simply drop out of the set, and no OnTriggerExit2D is
            // sent. Unity does send that message.
            touching = now;
        }

        static void Tell(Collider2D to, Collider2D other, string message)
        {
            if (to.gameObject.active && !to.Gone)
            {
                foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    Host.Call(b, message, other);
                }
            }
        }
    }
}
