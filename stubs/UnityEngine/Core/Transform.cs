// Stands in for Unity's engine (UnityEngine): Transform and RectTransform (hierarchy, sibling order, composed position/rotation/scale).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get => GetLocalPosition(); set => SetLocalPosition(value); }
        internal virtual Vector3 GetLocalPosition() => m_LocalPosition;
        internal virtual void SetLocalPosition(Vector3 v) => m_LocalPosition = v;
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

        public Vector3 position
        {
            get => m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition);
            set => localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// Scales are multiplied component by component up the hierarchy, ignoring rotation. Unity
        /// derives lossyScale from the full world matrix, so the two differ under a rotated parent
        /// with non-uniform scale.
        /// </summary>
        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        public Vector3 TransformPoint(Vector3 p)
        {
            p = m_LocalRotation * Vector3.Scale(m_LocalScale, p) + localPosition;
            return m_Parent == null ? p : m_Parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_Parent != null) p = m_Parent.InverseTransformPoint(p);
            p = Quaternion.Inverse(m_LocalRotation) * (p - localPosition);
            return new Vector3(Div(p.x, m_LocalScale.x), Div(p.y, m_LocalScale.y), Div(p.z, m_LocalScale.z));
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];

        public void SetParent(Transform parent) => SetParent(parent, true);

        /// <summary>Moves under parent, keeping the world position, rotation and scale, or the local ones when worldPositionStays is false.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == m_Parent) return;
            bool was = gameObject.activeInHierarchy;
            Attach(parent, worldPositionStays);
            if (was != gameObject.activeInHierarchy && !gameObject.asset) Runtime.Propagate(gameObject, !was);
        }

        internal void Attach(Transform parent, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else Runtime.roots.Remove(this);
            m_Parent = parent;
            if (parent != null) { parent.m_Children.Add(this); gameObject.dontDestroy = false; }
            else if (!gameObject.asset) Runtime.roots.Add(this);
            if (!worldPositionStays) return;
            rotation = rot;
            position = pos;
            Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
            m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
        }

        List<Transform> Siblings => m_Parent != null ? m_Parent.m_Children : Runtime.roots;
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(Siblings.Count - 1);

        public void SetSiblingIndex(int index)
        {
            List<Transform> s = Siblings;
            s.Remove(this);
            s.Insert(System.Math.Clamp(index, 0, s.Count), this);
        }

        /// <summary>Finds a descendant by name or by path "a/b", inactive ones included.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.m_Children)
                    if (c.name == part && Alive(c)) { next = c; break; }
                if ((t = next) == null) return null;
            }
            return t;
        }

        /// <summary>Turns the forward axis towards the target, keeping world up.</summary>
        public void LookAt(Transform target)
        {
            Vector3 dir = target.position - position;
            if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, Vector3.up);
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) => Turn(Quaternion.Euler(eulers), relativeTo);
        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self) => Turn(Quaternion.AngleAxis(angle, axis), relativeTo);

        void Turn(Quaternion q, Space relativeTo)
        {
            if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * q;
            else rotation = q * rotation;
        }

        public void Translate(float x, float y, float z, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.Self ? rotation * new Vector3(x, y, z) : new Vector3(x, y, z);

        /// <summary>Replaces this transform by a RectTransform in place (AddComponent&lt;RectTransform&gt;).</summary>
        internal RectTransform ToRect()
        {
            var rt = new RectTransform { m_GameObject = m_GameObject, m_Parent = m_Parent, m_Children = m_Children, m_LocalRotation = m_LocalRotation, m_LocalScale = m_LocalScale };
            foreach (Transform c in m_Children) c.m_Parent = rt;
            List<Transform> s = Siblings;
            int i = s.IndexOf(this);
            if (i >= 0) s[i] = rt;
            m_GameObject.m_Components[0] = rt;
            rt.localPosition = m_LocalPosition;
            destroyed = true;
            return rt;
        }
    }

    public class RectTransform : Transform
    {
        internal Vector2 m_AnchoredPosition;
        internal Vector2 m_SizeDelta = new Vector2(100, 100);
        /// <summary>
        /// The pivot always stays at the centre (0.5, 0.5) in this stub, which offers no pivot
        /// setter, unlike Unity, where RectTransform.pivot can be set and moves rect and the anchor
        /// reference.
        /// </summary>
        internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f), m_Pivot = new Vector2(0.5f, 0.5f);

        internal RectTransform() { }

        public Vector2 anchoredPosition { get => m_AnchoredPosition; set => m_AnchoredPosition = value; }
        public Vector3 anchoredPosition3D { get => new Vector3(m_AnchoredPosition.x, m_AnchoredPosition.y, m_LocalPosition.z); set { m_AnchoredPosition = value; m_LocalPosition.z = value.z; } }
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 anchorMin { get => m_AnchorMin; set => m_AnchorMin = value; }
        public Vector2 anchorMax { get => m_AnchorMax; set => m_AnchorMax = value; }

        /// <summary>The rectangle in local space: its size is the anchors' span in the parent rect plus sizeDelta.</summary>
        public Rect rect
        {
            get
            {
                Vector2 size = m_SizeDelta + AnchorSpan;
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        Vector2 ParentSize => m_Parent is RectTransform p ? p.rect.size : Vector2.zero;
        Vector2 AnchorSpan => new Vector2((m_AnchorMax.x - m_AnchorMin.x) * ParentSize.x, (m_AnchorMax.y - m_AnchorMin.y) * ParentSize.y);

        // Where anchoredPosition 0 lies in the parent's space: the pivot's point between the anchors.
        Vector2 AnchorReference
        {
            get
            {
                if (!(m_Parent is RectTransform p)) return Vector2.zero;
                Rect r = p.rect;
                Vector2 min = new Vector2(r.x + r.width * m_AnchorMin.x, r.y + r.height * m_AnchorMin.y);
                Vector2 span = AnchorSpan;
                return min + new Vector2(span.x * m_Pivot.x, span.y * m_Pivot.y);
            }
        }

        internal override Vector3 GetLocalPosition() { Vector2 p = AnchorReference + m_AnchoredPosition; return new Vector3(p.x, p.y, m_LocalPosition.z); }
        internal override void SetLocalPosition(Vector3 v) { m_AnchoredPosition = (Vector2)v - AnchorReference; m_LocalPosition.z = v.z; }
    }
}
