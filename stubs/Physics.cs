// Stand-in of Unity 4's physics: every collider is an axis-aligned box in x and y, with raycasts,
// sphere overlaps, CharacterController moves, rigidbody steps and trigger messages. See
// ../shared/STANDIN.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
        internal virtual Vector3 Size() { return Vector3.zero; }
        internal Vector3 Min() { return transform.position - Size() / 2; }
        internal Vector3 Max() { return transform.position + Size() / 2; }
        internal bool Counts() { return enabled && !destroyed && gameObject.activeInHierarchy; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Size()
        {
            Vector3 s = transform.lossyScale;
            return new Vector3(size.x * s.x, size.y * s.y, size.z * s.z);
        }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        internal override Vector3 Size() { return new Vector3(radius * 2, height, 1); }

        // Moves along x, then along y, stopping at the face of any non-trigger collider in the way.
        public void Move(Vector3 motion)
        {
            foreach (Collider c in Physics.Sweep(this, motion, 0))
            {
                SendHit(c, 0, motion.x);
            }
            foreach (Collider c in Physics.Sweep(this, motion, 1))
            {
                SendHit(c, 1, motion.y);
            }
        }

        void SendHit(Collider c, int axis, float delta)
        {
            ControllerColliderHit hit = new ControllerColliderHit();
            hit.collider = c;
            hit.point = transform.position;
            if (axis == 0)
            {
                hit.point.x = delta > 0 ? c.Min().x : c.Max().x;
                hit.moveDirection = new Vector3(Mathf.Sign(delta), 0, 0);
            }
            else
            {
                hit.point.y = delta > 0 ? c.Min().y : c.Max().y;
                hit.moveDirection = new Vector3(0, Mathf.Sign(delta), 0);
            }
            foreach (Component script in gameObject.components.ToArray())
            {
                Engine.Call(script, "OnControllerColliderHit", hit);
            }
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 moveDirection;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    [Flags]
    public enum RigidbodyConstraints { FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        const float eps = 1e-4f;
        internal static HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();

        static List<Collider> All()
        {
            List<Collider> all = new List<Collider>();
            foreach (GameObject go in Engine.objects)
            {
                foreach (Component c in go.components)
                {
                    if (c is Collider && ((Collider)c).Counts())
                    {
                        all.Add((Collider)c);
                    }
                }
            }
            return all;
        }

        static float Axis(Vector3 v, int axis) { return axis == 0 ? v.x : v.y; }

        // Moves the collider's object along one axis by the motion's part on it; returns what it
        // stopped at. A collider touching in the direction of travel blocks; one touching only
        // across the other axis does not.
        internal static List<Collider> Sweep(Collider mover, Vector3 motion, int axis)
        {
            List<Collider> hits = new List<Collider>();
            float delta = Axis(motion, axis);
            if (delta == 0)
            {
                return hits;
            }
            int other = 1 - axis;
            float sign = Mathf.Sign(delta);
            float allowed = Math.Abs(delta);
            Dictionary<Collider, float> gaps = new Dictionary<Collider, float>();
            foreach (Collider c in All())
            {
                if (c == mover || c.isTrigger || Axis(mover.Max(), other) - Axis(c.Min(), other) <= eps || Axis(c.Max(), other) - Axis(mover.Min(), other) <= eps)
                {
                    continue;
                }
                // Only what lies ahead of the mover's centre can stop it.
                float centre = Axis(mover.transform.position, axis);
                float face = sign > 0 ? Axis(c.Min(), axis) : Axis(c.Max(), axis);
                if ((face - centre) * sign < 0)
                {
                    continue;
                }
                float gap = Math.Max(0, sign > 0 ? face - Axis(mover.Max(), axis) : Axis(mover.Min(), axis) - face);
                if (gap <= allowed + eps)
                {
                    gaps[c] = gap;
                    allowed = Math.Min(allowed, gap);
                }
            }
            foreach (KeyValuePair<Collider, float> g in gaps)
            {
                if (g.Value <= allowed + eps)
                {
                    hits.Add(g.Key);
                }
            }
            Vector3 step = axis == 0 ? new Vector3(sign * allowed, 0, 0) : new Vector3(0, sign * allowed, 0);
            mover.transform.position = mover.transform.position + step;
            return hits;
        }

        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            return Raycast(ray.origin, ray.direction, out hit, float.MaxValue);
        }

        // The nearest hit within the distance, triggers included, skipping colliders that hold the
        // ray's origin. A ray along z hits the boxes that hold its x and y.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
        {
            hit = new RaycastHit();
            Vector3 dir = direction.normalized;
            float nearest = distance;
            foreach (Collider c in All())
            {
                Vector3 min = c.Min(), max = c.Max();
                float enter = 0, exit = float.MaxValue;
                bool inside = true;
                for (int axis = 0; axis < 2; axis++)
                {
                    float o = Axis(origin, axis), d = Axis(dir, axis), lo = Axis(min, axis), hi = Axis(max, axis);
                    inside &= o > lo && o < hi;
                    if (Math.Abs(d) < 1e-6f)
                    {
                        if (o < lo || o > hi)
                        {
                            exit = -1;
                        }
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (dir.x == 0 && dir.y == 0)
                {
                    inside = false;
                    enter = (c.transform.position.z - origin.z) * dir.z;
                }
                if (!inside && enter <= exit && enter >= 0 && enter <= nearest)
                {
                    nearest = enter;
                    hit.collider = c;
                    hit.point = origin + dir * enter;
                }
            }
            return hit.collider != null;
        }

        // Colliders whose box lies within the radius of the centre.
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in All())
            {
                Vector3 min = c.Min(), max = c.Max();
                float dx = Math.Max(0, Math.Max(min.x - position.x, position.x - max.x));
                float dy = Math.Max(0, Math.Max(min.y - position.y, position.y - max.y));
                if (dx * dx + dy * dy <= radius * radius)
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }

        static void Send(Collider to, string message, Collider other)
        {
            foreach (Component c in to.gameObject.components.ToArray())
            {
                Engine.Call(c, message, other);
            }
        }

        // One physics step: rigidbodies move by their velocity, then trigger messages go out.
        internal static void Step(float dt)
        {
            foreach (Collider c in All())
            {
                Rigidbody body = c.attachedRigidbody;
                if (body != null && c.Counts())
                {
                    Vector3 motion = body.velocity * dt;
                    if ((body.constraints & RigidbodyConstraints.FreezePositionX) != 0)
                    {
                        motion.x = 0;
                    }
                    if ((body.constraints & RigidbodyConstraints.FreezePositionY) != 0)
                    {
                        motion.y = 0;
                    }
                    Sweep(c, motion, 0);
                    Sweep(c, motion, 1);
                }
            }
            List<Collider> all = All();
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    bool moving = a.attachedRigidbody != null || b.attachedRigidbody != null || a is CharacterController || b is CharacterController;
                    Vector3 overlapMin = new Vector3(Math.Max(a.Min().x, b.Min().x), Math.Max(a.Min().y, b.Min().y), 0);
                    Vector3 overlapMax = new Vector3(Math.Min(a.Max().x, b.Max().x), Math.Min(a.Max().y, b.Max().y), 0);
                    if ((a.isTrigger || b.isTrigger) && moving && a.gameObject != b.gameObject && overlapMax.x - overlapMin.x > eps && overlapMax.y - overlapMin.y > eps)
                    {
                        KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
                        now.Add(pair);
                        string message = contacts.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
                        Send(a, message, b);
                        Send(b, message, a);
                    }
                }
            }
            foreach (KeyValuePair<Collider, Collider> pair in contacts)
            {
                // Destroyed or deactivated objects raise no exit.
                if (!now.Contains(pair) && pair.Key.Counts() && pair.Value.Counts())
                {
                    Send(pair.Key, "OnTriggerExit", pair.Value);
                    Send(pair.Value, "OnTriggerExit", pair.Key);
                }
            }
            contacts = now;
        }
    }
}
