// Plain stand-in for the Unity engine, which cannot run here: the transform hierarchy, where world
// position, rotation and scale follow the parent chain.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; private set; }
        internal List<Transform> children = new List<Transform>();

        Vector3 scale => parent == null ? localScale : mul(parent.scale, localScale);
        static Vector3 mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static Vector3 div(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * mul(parent.scale, localPosition);
            set => localPosition = parent == null ? value : div(parent.rotation.inverse * (value - parent.position), parent.scale);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.inverse * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 up => rotation * new Vector3(0, 1, 0);
        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>
        /// With worldPositionStays this stub restores world position and rotation but leaves
        /// localScale as it was, unlike Unity, which also adjusts localScale to keep the world
        /// scale.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            var pos = position;
            var rot = rotation;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
                t = t?.children.FirstOrDefault(c => c.gameObject.name == part);
            return t;
        }

        public Transform GetChild(int index) => children[index];

        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

        internal IEnumerable<Transform> tree() => new[] { this }.Concat(children.SelectMany(c => c.tree()));

        internal void take(Transform old)
        {
            localPosition = old.localPosition;
            localRotation = old.localRotation;
            localScale = old.localScale;
            children = old.children;
            children.ForEach(c => c.parent = this);
            parent = old.parent;
            if (parent != null) parent.children[parent.children.IndexOf(old)] = this;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// The size here is sizeDelta alone, unlike Unity, where rect also takes in the span
        /// between the anchors.
        /// </summary>
        public Rect rect => new Rect { width = sizeDelta.x, height = sizeDelta.y };
    }

    public struct Rect
    {
        public float width, height;
    }
}
