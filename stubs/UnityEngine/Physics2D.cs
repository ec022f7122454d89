// Stand-in for Unity's 2D physics: bodies move by their velocity, and boxes that overlap get the
// trigger messages; no gravity and no collision response.
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => default;

        private static HashSet<(BoxCollider2D, BoxCollider2D)> _contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>
        /// Moves the bodies, then tells the objects of each overlapping pair with a body and a
        /// trigger of the other's collider: Enter on the first step, Stay after, Exit when they part.
        /// </summary>
        internal static void Step()
        {
            foreach (var body in Engine.Active<Rigidbody2D>())
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            var colliders = Engine.Active<BoxCollider2D>().ToList();
            var contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (var i = 0; i < colliders.Count; i++)
            {
                for (var j = i + 1; j < colliders.Count; j++)
                {
                    if (Touch(colliders[i], colliders[j]))
                        contacts.Add((colliders[i], colliders[j]));
                }
            }
            foreach (var pair in contacts)
                Tell(pair, _contacts.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in _contacts.Except(contacts))
                Tell(pair, "OnTriggerExit2D");
            _contacts = contacts;
        }

        private static bool Touch(BoxCollider2D a, BoxCollider2D b) =>
            (a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()) &&
            Mathf.Abs(a.transform.position.x - b.transform.position.x) * 2 < a.size.x + b.size.x &&
            Mathf.Abs(a.transform.position.y - b.transform.position.y) * 2 < a.size.y + b.size.y;

        private static void Tell((BoxCollider2D A, BoxCollider2D B) pair, string message)
        {
            if (!pair.A.isTrigger && !pair.B.isTrigger)
                return;
            Engine.SendToObject(pair.A.gameObject, message, pair.B);
            Engine.SendToObject(pair.B.gameObject, message, pair.A);
        }
    }
}
