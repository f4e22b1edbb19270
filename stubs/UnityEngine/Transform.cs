// Stand-in for Unity's UnityEngine.Transform and RectTransform: the hierarchy (parent, ordered children)
// and the placement. Kept plain: a world position is the parent's position plus the local one (scale is
// not carried down); rotations compose with the parent's.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPositionV;
        internal Quaternion localRotationV = Quaternion.identity;
        internal Vector3 localScaleV = new Vector3(1f, 1f, 1f);

        public Vector3 localPosition { get => localPositionV; set => localPositionV = value; }
        public Vector3 position
        {
            // Unlike Unity, the parent's rotation and scale are not applied to the local position.
            // A child at local (1, 0, 0) under a parent turned 90° about z sits at the parent's
            // position plus (1, 0, 0), where Unity gives plus (0, 1, 0).
            get => parentT == null ? localPositionV : parentT.position + localPositionV;
            set => localPositionV = parentT == null ? value : value - parentT.position;
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotationV : parentT.rotation * localRotationV;
            set => localRotationV = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotationV.eulerAngles; set => localRotationV = Quaternion.Euler(value); }

        public Vector3 localScale { get => localScaleV; set => localScaleV = value; }

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT)) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (wasActive != gameObject.activeInHierarchy) Engine.Refresh(gameObject);
        }

        // A child by name, or a path of names ("Body/Eye"), inactive ones included.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void Translate(Vector3 translation) => position += rotation * translation;
        /// <summary>
        /// Unity also undoes the scale here; this stub ignores scale.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPositionV.x, localPositionV.y);
            set => localPositionV = new Vector3(value.x, value.y, localPositionV.z);
        }
    }
}
