// Engine stand-in (not Unity): Transform with its parent chain, and RectTransform for UI objects
// (anchoredPosition is the local x/y, as with centred anchors; the rect's size is sizeDelta).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] Transform _parent;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        Vector3 _localPosition;
        Quaternion _localRotation = Quaternion.identity;
        Vector3 _localScale = Vector3.one;

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        /// <summary>
        /// This is internal and has no setter. Unity's lossyScale is public and read-only.
        /// </summary>
        internal Vector3 lossyScale
        {
            get { return _parent == null ? _localScale : Scale(_parent.lossyScale, _localScale); }
        }

        static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        /// <summary>
        /// TransformPoint and InverseTransformPoint are private here, while Unity's are public.
        /// Both work from the world position, rotation and lossyScale, so each call walks the whole
        /// parent chain.
        /// </summary>
        Vector3 TransformPoint(Vector3 p) { return position + rotation * Scale(lossyScale, p); }
        Vector3 InverseTransformPoint(Vector3 p)
        {
            return Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale);
        }

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from List here. Unity throws
        /// its own exception instead.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }

        internal Transform Root()
        {
            Transform t = this;
            while (t._parent != null) t = t._parent;
            return t;
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 p = position;
            Quaternion r = rotation;
            Vector3 s = lossyScale;
            SetParentRaw(parent);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
                _localScale = _parent == null ? s : Divide(s, _parent.lossyScale);
            }
            EngineHost.ActiveChanged(gameObject, was);
        }

        internal void SetParentRaw(Transform parent)
        {
            if (_parent != null) _parent.children.Remove(this);
            _parent = parent;
            if (parent != null) parent.children.Add(this);
        }

        // Finds a child by name, or a descendant by a path of names, inactive ones included.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.children)
                    if (child.name == part) { next = child; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        /// <summary>
        /// Unity swaps in a RectTransform for any component that requires one, but this stub checks
        /// only these four types and anything derived from them.
        /// </summary>
        internal static bool NeedsRect(Type type)
        {
            return typeof(RectTransform).IsAssignableFrom(type) || typeof(UI.Graphic).IsAssignableFrom(type)
                || typeof(UI.Selectable).IsAssignableFrom(type) || typeof(Canvas).IsAssignableFrom(type);
        }

        // Unity swaps an object's Transform for a RectTransform when a UI component is added.
        internal void MakeRect()
        {
            if (this is RectTransform) return;
            RectTransform rect = new RectTransform();
            rect.go = go;
            rect._localPosition = _localPosition;
            rect._localRotation = _localRotation;
            rect._localScale = _localScale;
            rect.children = children;
            foreach (Transform child in children) child._parent = rect;
            if (_parent != null) _parent.children[_parent.children.IndexOf(this)] = rect;
            rect._parent = _parent;
            go.components[0] = rect;
            destroyed = true;
        }
    }

    public class RectTransform : Transform
    {
        Vector2 _sizeDelta = new Vector2(100, 100);
        Vector2 _pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Vector2 sizeDelta { get { return _sizeDelta; } set { _sizeDelta = value; } }
        public Vector2 pivot { get { return _pivot; } set { _pivot = value; } }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Mul(sizeDelta, pivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                sizeDelta -= offset;
                anchoredPosition += Mul(offset, Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Mul(sizeDelta, Vector2.one - pivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                sizeDelta += offset;
                anchoredPosition += Mul(offset, pivot);
            }
        }

        public Rect rect
        {
            get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }

        static Vector2 Mul(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }
    }
}
