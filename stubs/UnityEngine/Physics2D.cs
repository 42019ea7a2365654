// Stand-in for the Unity engine's 2D physics (UnityEngine), only as much as lets the game run:
// bodies move by velocity and gravity, a step into a wall (a collider with no Rigidbody2D) is
// undone, and overlapping colliders get OnCollisionEnter2D / Stay2D / Exit2D with one contact.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A field set here changes nothing: this stub has no physics engine.
    /// </summary>
    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezeAll = 7 }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public RigidbodyConstraints2D constraints;

        /// <summary>A force over one physics step on a mass of 1.</summary>
        public void AddForce(Vector2 force) { velocity += force * Time.fixedDeltaTime; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct ContactPoint2D
    {
        public Vector2 point, normal;
    }

    public sealed class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    public struct Ray2D
    {
        public Vector2 origin, direction;
        public Ray2D(Vector2 origin, Vector2 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static Dictionary<(Collider2D, Collider2D), ContactPoint2D> touching = new Dictionary<(Collider2D, Collider2D), ContactPoint2D>();

        /// <summary>Only a zero direction is used here: the collider under the point, the newest first.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction is ignored and only the point itself is tested. Unity instead casts
            // along the direction and reports the first collider the ray meets.
            Collider2D hit = Colliders(true).LastOrDefault(c => c is BoxCollider2D
                ? Math.Abs(origin.x - c.transform.position.x) <= Half(c).x && Math.Abs(origin.y - c.transform.position.y) <= Half(c).y
                : (origin - (Vector2)c.transform.position).magnitude <= Radius(c));
            return new RaycastHit2D { collider = hit };
        }

        static List<Collider2D> Colliders(bool triggers)
        {
            return Host.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>())
                .Where(c => c.enabled && (triggers || !c.isTrigger)).ToList();
        }

        static float Radius(Collider2D c)
        {
            // Only localScale is used, so a parent's scale is left out, and boxes ignore rotation.
            // Unity applies the world scale and rotation.
            Vector3 s = c.transform.localScale;
            return ((CircleCollider2D)c).radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
        }

        static Vector2 Half(Collider2D c)
        {
            Vector3 s = c.transform.localScale;
            Vector2 size = ((BoxCollider2D)c).size;
            return new Vector2(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y)) * 0.5f;
        }

        /// <summary>Whether a circle overlaps the other collider, with the contact on it and the normal toward the circle.</summary>
        static bool Overlap(Collider2D a, Collider2D b, out ContactPoint2D contact)
        {
            contact = new ContactPoint2D();
            // Only a circle can overlap here, so two boxes never collide, unlike Unity.
            if (!(a is CircleCollider2D)) return false;
            Vector2 center = a.transform.position, q;
            if (b is CircleCollider2D)
            {
                Vector2 other = b.transform.position;
                q = other + (center - other).normalized * Radius(b);
                if ((center - other).magnitude >= Radius(a) + Radius(b)) return false;
            }
            else
            {
                Vector2 box = b.transform.position, half = Half(b);
                q = new Vector2(Mathf.Clamp(center.x, box.x - half.x, box.x + half.x), Mathf.Clamp(center.y, box.y - half.y, box.y + half.y));
                if ((center - q).magnitude >= Radius(a)) return false;
                if ((center - q).magnitude < 1e-5f)
                {
                    Vector2 d = center - box;
                    q = half.x - Math.Abs(d.x) < half.y - Math.Abs(d.y)
                        ? new Vector2(box.x + Math.Sign(d.x) * half.x, center.y) : new Vector2(center.x, box.y + Math.Sign(d.y) * half.y);
                    contact = new ContactPoint2D { point = q, normal = (q - center).normalized };
                    return true;
                }
            }
            contact = new ContactPoint2D { point = q, normal = (center - q).normalized };
            return true;
        }

        internal static void Step()
        {
            // Trigger colliders are left out, so no OnTriggerEnter2D, Stay2D or Exit2D message is
            // ever sent, unlike Unity.
            List<Collider2D> colliders = Colliders(false);
            Dictionary<(Collider2D, Collider2D), ContactPoint2D> now = new Dictionary<(Collider2D, Collider2D), ContactPoint2D>();
            HashSet<Collider2D> walls = new HashSet<Collider2D>(colliders.Where(c => c.GetComponent<Rigidbody2D>() == null));
            foreach (Collider2D c in colliders)
            {
                Rigidbody2D body = c.GetComponent<Rigidbody2D>();
                if (body == null) continue;
                RigidbodyConstraints2D k = body.constraints;
                Vector2 v = body.velocity + gravity * body.gravityScale * Time.fixedDeltaTime;
                if ((k & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0;
                if ((k & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0;
                body.velocity = v;
                Vector3 old = c.transform.position;
                c.transform.position = old + (Vector3)(v * Time.fixedDeltaTime);
                foreach (Collider2D wall in walls)
                {
                    if (!Overlap(c, wall, out ContactPoint2D hit) || Vector2.Dot(v, hit.normal) >= 0) continue;
                    // A blocked body goes back to where it was with zero velocity, with no bounce
                    // or sliding. Bodies that both have a Rigidbody2D never push each other here,
                    // unlike Unity.
                    c.transform.position = old;
                    body.velocity = Vector2.zero;
                    now[(c, wall)] = hit;
                    break;
                }
            }
            for (int i = 0; i < colliders.Count; i++)
                for (int j = 0; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && !(b is CircleCollider2D && j < i) && !(walls.Contains(a) && walls.Contains(b))
                        && !now.ContainsKey((a, b)) && Overlap(a, b, out ContactPoint2D contact))
                        now[(a, b)] = contact;
                }
            foreach (KeyValuePair<(Collider2D, Collider2D), ContactPoint2D> pair in now)
                Send(pair.Key, pair.Value, touching.ContainsKey(pair.Key) ? "OnCollisionStay2D" : "OnCollisionEnter2D");
            foreach (KeyValuePair<(Collider2D, Collider2D), ContactPoint2D> pair in touching)
                if (!now.ContainsKey(pair.Key) && !pair.Key.Item1.destroyed && !pair.Key.Item2.destroyed) Send(pair.Key, pair.Value, "OnCollisionExit2D");
            touching = now;
        }

        static void Send((Collider2D a, Collider2D b) pair, ContactPoint2D contact, string message)
        {
            ContactPoint2D back = new ContactPoint2D { point = contact.point, normal = -contact.normal };
            foreach (MonoBehaviour m in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList())
                Host.Call(m, message, new Collision2D { gameObject = pair.b.gameObject, contacts = new[] { contact } });
            foreach (MonoBehaviour m in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList())
                Host.Call(m, message, new Collision2D { gameObject = pair.a.gameObject, contacts = new[] { back } });
        }
    }
}
