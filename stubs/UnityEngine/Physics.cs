// Stand-in for the Unity engine, not Unity's code: axis-aligned box colliders, collision enter
// messages, raycasts and an orthographic camera looking along +z.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 min => transform.position + center - size * 0.5f;
        internal Vector3 max => transform.position + center + size * 0.5f;
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePosition = 14,
    }

    // Holds its values only; nothing is simulated.
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        public Vector3 angularVelocity;
    }

    public class Collision
    {
        internal Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }

        public Transform transform => gameObject.transform;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        static (int, int) Pair(Collider a, Collider b) => a.id < b.id ? (a.id, b.id) : (b.id, a.id);

        public static void IgnoreCollision(Collider collider1, Collider collider2)
        {
            ignored.Add(Pair(collider1, collider2));
        }

        // Each pair that starts to overlap this frame, and is not ignored, gets OnCollisionEnter
        // on both sides.
        internal static void Step()
        {
            // Messages go to any overlapping pair of boxes with no Rigidbody needed on either
            // side, whereas Unity sends OnCollisionEnter only when one of the pair has a
            // non-kinematic Rigidbody. No stay or exit messages are sent.
            BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider>();
            var now = new HashSet<(int, int)>();
            var entered = new List<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (!Overlap(a, b))
                    {
                        continue;
                    }
                    var pair = Pair(a, b);
                    now.Add(pair);
                    if (!touching.Contains(pair) && !ignored.Contains(pair))
                    {
                        entered.Add((a, b));
                    }
                }
            }
            touching = now;
            foreach ((BoxCollider a, BoxCollider b) in entered)
            {
                Send(a.gameObject, b.gameObject);
                Send(b.gameObject, a.gameObject);
            }
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max;
            for (int axis = 0; axis < 3; axis++)
            {
                if (aMax[axis] <= bMin[axis] || bMax[axis] <= aMin[axis])
                {
                    return false;
                }
            }
            return true;
        }

        static void Send(GameObject to, GameObject other)
        {
            var collision = new Collision(other);
            foreach (Component component in to.components.ToArray())
            {
                (component as MonoBehaviour)?.Send("OnCollisionEnter", collision);
            }
        }

        // The nearest box the ray enters within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            // A box the ray starts inside is hit at distance zero, because enter starts at 0;
            // Unity's Raycast does not report a collider that contains the ray's origin.
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                Vector3 min = box.min, max = box.max;
                float enter = 0, exit = maxDistance;
                for (int axis = 0; axis < 3 && enter <= exit; axis++)
                {
                    float o = ray.origin[axis], d = ray.direction[axis];
                    if (Math.Abs(d) < 1e-9f)
                    {
                        if (o < min[axis] || o > max[axis])
                        {
                            exit = -1;
                        }
                        continue;
                    }
                    float t1 = (min[axis] - o) / d, t2 = (max[axis] - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo.point = ray.origin + ray.direction * enter;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider is not null;
        }
    }

    // Orthographic, looking along +z, with no rotation.
    public class Camera : Component
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// The first active Camera created counts, whereas Unity's Camera.main returns only an
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();

        float halfHeight => orthographicSize;
        float halfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 at = transform.position;
            return new Vector3((position.x - at.x) / (2 * halfWidth) + 0.5f, (position.y - at.y) / (2 * halfHeight) + 0.5f, position.z - at.z);
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 at = transform.position;
            var origin = new Vector3(at.x + (pos.x / Screen.width - 0.5f) * 2 * halfWidth, at.y + (pos.y / Screen.height - 0.5f) * 2 * halfHeight, at.z);
            return new Ray(origin, new Vector3(0, 0, 1));
        }
    }
}
