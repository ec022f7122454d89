// Stand-in for Unity's 2D physics: bodies move by their velocity, boxes that overlap get the
// trigger and collision messages, and rays find boxes; no gravity and no collision response.
using System;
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

        /// <summary>
        /// The mass is 1.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) =>
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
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
        private static HashSet<(BoxCollider2D, BoxCollider2D)> _contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>
        /// The nearest box on the mask's layers that the ray meets within distance.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var nearest = new RaycastHit2D();
            foreach (var box in Engine.Active<BoxCollider2D>().Where(b => (layerMask & (1 << b.gameObject.layer)) != 0))
            {
                var entry = Entry(box, origin, direction.normalized);
                if (entry <= distance && (!nearest || entry < nearest.distance))
                    nearest = new RaycastHit2D { collider = box, distance = entry };
            }
            return nearest;
        }

        /// <summary>
        /// Moves the bodies, then tells the objects of each overlapping pair with a body of the
        /// other's collider: Enter on the first step, Stay after, Exit when they part.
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
                Tell(pair, _contacts.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in _contacts.Except(contacts))
                Tell(pair, "Exit");
            _contacts = contacts;
        }

        private static bool Touch(BoxCollider2D a, BoxCollider2D b) =>
            (a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()) &&
            Mathf.Abs(a.transform.position.x - b.transform.position.x) * 2 < a.size.x + b.size.x &&
            Mathf.Abs(a.transform.position.y - b.transform.position.y) * 2 < a.size.y + b.size.y;

        /// <summary>
        /// Two solid boxes get OnCollisionEnter2D when they first meet.
        /// </summary>
        private static void Tell((BoxCollider2D A, BoxCollider2D B) pair, string phase)
        {
            if (pair.A.isTrigger || pair.B.isTrigger)
            {
                Engine.SendToObject(pair.A.gameObject, $"OnTrigger{phase}2D", pair.B);
                Engine.SendToObject(pair.B.gameObject, $"OnTrigger{phase}2D", pair.A);
            }
            else if (phase == "Enter")
            {
                Engine.SendToObject(pair.A.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = pair.B.gameObject });
                Engine.SendToObject(pair.B.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = pair.A.gameObject });
            }
        }

        /// <summary>
        /// How far along the ray it enters the box, or infinity if it misses.
        /// </summary>
        private static float Entry(BoxCollider2D box, Vector2 origin, Vector2 direction)
        {
            float near = 0, far = float.PositiveInfinity;
            var axes = new[] { (origin.x, direction.x, box.transform.position.x, box.size.x), (origin.y, direction.y, box.transform.position.y, box.size.y) };
            foreach (var (start, step, centre, size) in axes)
            {
                if (step == 0)
                {
                    if (Math.Abs(start - centre) > size / 2)
                        return float.PositiveInfinity;
                    continue;
                }
                var first = (centre - size / 2 - start) / step;
                var second = (centre + size / 2 - start) / step;
                near = Math.Max(near, Math.Min(first, second));
                far = Math.Min(far, Math.Max(first, second));
            }
            return near <= far ? near : float.PositiveInfinity;
        }
    }
}
