// A plain stand-in for Unity's physics: axis-aligned box colliders (rotation is ignored), bodies
// that move by their velocity with no collision response, rays, overlaps, trigger entry and the
// mouse-over of the locked cursor at the screen's centre.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        internal abstract (Vector3 min, Vector3 max) Box();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override (Vector3 min, Vector3 max) Box()
        {
            Vector3 half = Vector3.Scale(size, transform.lossyScale) / 2f;
            // The center offset is added in world units, neither scaled nor rotated, where Unity
            // takes it in the object's local space.
            Vector3 middle = transform.position + center;
            return (middle - half, middle + half);
        }
    }

    public class CharacterController : Collider
    {
        public float height = 2f;
        public float radius = 0.5f;
        public Vector3 velocity { get; private set; }

        internal override (Vector3 min, Vector3 max) Box()
        {
            Vector3 half = new Vector3(radius, height / 2f, radius);
            return (transform.position - half, transform.position + half);
        }

        // A downward move stops on top of a solid collider that it would sink into.
        public void Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            Vector3 end = start + motion;
            // Only a downward move is checked here and nothing is returned, while Unity's Move
            // also stops sideways and upward moves and returns collision flags.
            if (motion.y < 0f)
            {
                foreach (Collider other in Physics.Live().Where(c => c != this && !c.isTrigger))
                {
                    (Vector3 min, Vector3 max) = other.Box();
                    bool above = start.y - height / 2f >= max.y - 0.01f && end.y - height / 2f < max.y;
                    bool over = end.x + radius > min.x && end.x - radius < max.x && end.z + radius > min.z && end.z - radius < max.z;
                    if (above && over)
                    {
                        end.y = max.y + height / 2f;
                    }
                }
            }
            transform.position = end;
            velocity = (end - start) / Time.deltaTime;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true;
        public Vector3 centerOfMass;

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (mode == ForceMode.Force)
            {
                // The force changes velocity at once, scaled by the fixed deltaTime, where Unity
                // gathers forces until its next physics step.
                velocity += force / mass * Time.deltaTime;
            }
            else if (mode == ForceMode.Acceleration)
            {
                velocity += force * Time.deltaTime;
            }
            else if (mode == ForceMode.Impulse)
            {
                velocity += force / mass;
            }
            else
            {
                velocity += force;
            }
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode) => AddForce(transform.rotation * force, mode);

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            // A radius of zero gives no force here, where Unity applies the full force at any
            // distance.
            if (away.magnitude < explosionRadius)
            {
                AddForce(away.normalized * explosionForce * (1f - away.magnitude / explosionRadius));
            }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Collider underCursor;

        internal static Collider[] Live()
        {
            return Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
        }

        static bool Inside(Vector3 p, (Vector3 min, Vector3 max) box)
        {
            return p.x > box.min.x && p.x < box.max.x && p.y > box.min.y && p.y < box.max.y && p.z > box.min.z && p.z < box.max.z;
        }

        // The nearest collider along the ray, leaving out those that hold its origin.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit { distance = maxDistance };
            Vector3 d = direction.normalized;
            float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
            foreach (Collider collider in Live())
            {
                (Vector3 min, Vector3 max) box = collider.Box();
                if (Inside(origin, box))
                {
                    continue;
                }
                float[] low = { box.min.x, box.min.y, box.min.z }, high = { box.max.x, box.max.y, box.max.z };
                float near = 0f, far = float.PositiveInfinity;
                for (int axis = 0; axis < 3; axis++)
                {
                    if (System.MathF.Abs(dir[axis]) < 1e-7f)
                    {
                        near = o[axis] < low[axis] || o[axis] > high[axis] ? float.PositiveInfinity : near;
                        continue;
                    }
                    float t1 = (low[axis] - o[axis]) / dir[axis], t2 = (high[axis] - o[axis]) / dir[axis];
                    near = System.MathF.Max(near, System.MathF.Min(t1, t2));
                    far = System.MathF.Min(far, System.MathF.Max(t1, t2));
                }
                if (near <= far && near <= hit.distance)
                {
                    hit = new RaycastHit { point = origin + d * near, collider = collider, distance = near };
                }
            }
            return hit.collider != null;
        }

        static float Distance(Vector3 p, (Vector3 min, Vector3 max) box)
        {
            Vector3 nearest = new Vector3(Mathf.Clamp(p.x, box.min.x, box.max.x), Mathf.Clamp(p.y, box.min.y, box.max.y), Mathf.Clamp(p.z, box.min.z, box.max.z));
            return Vector3.Distance(p, nearest);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Live().Where(c => Distance(position, c.Box()) <= radius).ToArray();
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask)
        {
            return Live().Any(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Distance(position, c.Box()) <= radius);
        }

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b)
        {
            return a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y && a.min.z < b.max.z && a.max.z > b.min.z;
        }

        static void Send(Component to, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in to.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.Send(message, args);
            }
        }

        // The frame's physics step: bodies move, new trigger overlaps are told, the mouse-over moves.
        internal static void Simulate()
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                if (body.useGravity)
                {
                    body.velocity += gravity * Time.deltaTime;
                }
                body.transform.position += body.velocity * Time.deltaTime;
            }
            Collider[] colliders = Live();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Only entry is reported; OnTriggerStay and OnTriggerExit are never sent here,
                    // unlike Unity.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a.Box(), b.Box()))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            Send(a, "OnTriggerEnter", b);
                            Send(b, "OnTriggerEnter", a);
                        }
                    }
                }
            }
            touching = now;
            Camera camera = Camera.main;
            Collider looked = camera != null && Raycast(camera.transform.position, camera.transform.forward, out RaycastHit hit, Mathf.Infinity) ? hit.collider : null;
            if (looked != underCursor)
            {
                if (underCursor)
                {
                    Send(underCursor, "OnMouseExit");
                }
                underCursor = looked;
                if (looked)
                {
                    Send(looked, "OnMouseEnter");
                }
            }
        }
    }
}
