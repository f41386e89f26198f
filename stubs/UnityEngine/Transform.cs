// Plain stand-in for the Unity engine, written for this project: not Unity's code. A transform keeps
// its parent, children and local values; world position is the parent's position plus the local one
// (rotation and scale of parents are not applied).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return parentT; }
            // When a parent is set, Unity keeps world position, rotation and scale, but this stub
            // keeps only world position. localRotation stays as it was, so the world rotation
            // takes on the new parent's rotation.
            set
            {
                Vector3 world = position;
                if (parentT != null) parentT.children.Remove(this);
                parentT = value;
                if (value != null) value.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount { get { return children.Count; } }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        internal Transform FindExisting(string childName)
        {
            foreach (Transform c in children) if (c.name == childName && !c.destroyed) return c;
            return null;
        }

        /// <summary>Finds a child by path; on a lenient object (scene, prefab, placeholder) a missing child is made blank.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = t.FindExisting(part);
                if (next == null)
                {
                    // Unity's Find returns null for any missing child; this stub does so only on
                    // objects that are not lenient.
                    if (!t.gameObject.lenient) return null;
                    next = Engine.Placeholder(part, t, t.gameObject.isAsset);
                }
                t = next;
            }
            return t;
        }

        public Transform FindChild(string path) { return Find(path); }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo) { position += relativeTo == Space.Self ? rotation * translation : translation; }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        public void RotateAround(Vector3 axis, float angle) { RotateAround(position, axis, angle); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }
}
