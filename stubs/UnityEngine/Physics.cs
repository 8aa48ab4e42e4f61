// Plain stand-in for the Unity engine, which cannot run here: a plain physics step. Velocities move
// bodies, there is no gravity, a body with a HingeJoint stays where its parent holds it, and box
// colliders send OnCollisionEnter when a body's box starts to overlap another.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        VelocityChange,
        Acceleration
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        internal Vector3 change;

        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        // As in Unity, forces are gathered and only change the velocity at the physics step.
        public void AddForce(Vector3 force, ForceMode mode) => change += mode == ForceMode.Acceleration ? force * Time.deltaTime : force;
    }

    public class HingeJoint : Component
    {
        public Vector3 connectedAnchor;
    }

    public class BoxCollider : Component
    {
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Unlike Unity, this box has no center offset and ignores the transform's rotation and
        /// scale.
        /// </summary>
        internal float[] min => new[] { transform.position.x - size.x / 2, transform.position.y - size.y / 2, transform.position.z - size.z / 2 };
        internal float[] max => new[] { transform.position.x + size.x / 2, transform.position.y + size.y / 2, transform.position.z + size.z / 2 };
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        // A ray that starts inside a box does not meet it, as in Unity.
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
            Object.FindObjectsOfType<BoxCollider>().Any(box =>
            {
                if ((layerMask & 1 << box.gameObject.layer) == 0) return false;
                float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z }, lo = box.min, hi = box.max;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    if (d[i] == 0)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) return false;
                        continue;
                    }
                    float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
                    enter = Math.Max(enter, Math.Min(a, b));
                    exit = Math.Min(exit, Math.Max(a, b));
                }
                // enter counts in lengths of direction, so maxDistance is in world units only for
                // a unit direction, while Unity always measures it in world units.
                return enter <= exit && enter > 0 && enter <= maxDistance;
            });

        internal static void Step()
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.velocity += body.change;
                body.change = Vector3.zero;
                if (body.GetComponent<HingeJoint>() != null) body.velocity = Vector3.zero;
                else body.transform.position += body.velocity * Time.deltaTime;
            }
            // Overlapping boxes are reported but never pushed apart, unlike Unity, which separates
            // colliding bodies.
            var boxes = Object.FindObjectsOfType<BoxCollider>();
            foreach (var a in boxes.Where(box => box.GetComponent<Rigidbody>() != null))
                foreach (var b in boxes.Where(box => box != a))
                {
                    var pair = a.id < b.id ? (a, b) : (b, a);
                    float[] aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max;
                    if (!Enumerable.Range(0, 3).All(i => aMin[i] < bMax[i] && bMin[i] < aMax[i])) touching.Remove(pair);
                    else if (touching.Add(pair))
                    {
                        send(a, b);
                        send(b, a);
                    }
                }
        }

        static void send(BoxCollider to, BoxCollider other)
        {
            foreach (var b in to.GetComponents<MonoBehaviour>())
                b.Send("OnCollisionEnter", new Collision { gameObject = other.gameObject });
        }

        internal static void Clear() => touching.Clear();
    }
}
