// Stand-in for the Unity engine: Transform and RectTransform.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position, rotation and scale of a GameObject, and its place in the hierarchy. World position
    /// is the parent's world position plus the local position; world rotation is the parent's
    /// rotation times the local rotation.
    /// </summary>
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        /// <summary>Moves this transform under parent (null: to the root), keeping its world position and rotation.</summary>
        public void SetParent(Transform parent)
        {
            if (m_Destroyed || ReferenceEquals(parent, m_Parent))
            {
                return;
            }
            for (Transform t = parent; t != null; t = t.m_Parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Can't make " + name + " a child of its own descendant.");
                    return;
                }
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            AttachTo(parent);
            position = worldPosition;
            rotation = worldRotation;
            Scene.RefreshActive(m_GameObject);
        }

        /// <summary>Relinks without touching local values or sending messages.</summary>
        internal void AttachTo(Transform parent)
        {
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            m_Parent = parent;
            if (parent != null)
            {
                parent.m_Children.Add(this);
            }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        public void SetAsLastSibling()
        {
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
                m_Parent.m_Children.Add(this);
            }
        }

        public Vector3 localPosition
        {
            get { return GetLocalPosition(); }
            set { SetLocalPosition(value); }
        }

        internal virtual Vector3 GetLocalPosition()
        {
            return m_LocalPosition;
        }

        internal virtual void SetLocalPosition(Vector3 value)
        {
            m_LocalPosition = value;
        }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        /// <summary>A zero quaternion is taken as the identity.</summary>
        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value.NormalizedOrIdentity(); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value.NormalizedOrIdentity(); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        /// <summary>Rotates by the Euler angles (degrees) about its own axes.</summary>
        public void Rotate(Vector3 eulers)
        {
            localRotation = m_LocalRotation * Quaternion.Euler(eulers);
        }
    }

    /// <summary>
    /// A UI transform. The anchored position is stored; the local position is the anchor reference
    /// point in the parent's rect plus the anchored position.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        internal Vector3 m_AnchoredPosition3D;
        internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        internal Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        internal Vector2 m_SizeDelta = new Vector2(100f, 100f);

        internal RectTransform()
        {
        }

        public Vector2 anchoredPosition
        {
            get { return m_AnchoredPosition3D; }
            set { m_AnchoredPosition3D = new Vector3(value.x, value.y, m_AnchoredPosition3D.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return m_AnchoredPosition3D; }
            set { m_AnchoredPosition3D = value; }
        }

        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { m_AnchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { m_AnchorMax = value; }
        }

        public Vector2 pivot
        {
            get { return m_Pivot; }
            set { m_Pivot = value; }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        /// <summary>Size is sizeDelta plus the parent's rect size across the anchor span; x/y put the pivot at 0.</summary>
        public Rect rect
        {
            get
            {
                Vector2 parentSize = Vector2.zero;
                if (m_Parent is RectTransform parentRect)
                {
                    Rect r = parentRect.rect;
                    parentSize = new Vector2(r.width, r.height);
                }
                float width = m_SizeDelta.x + parentSize.x * (m_AnchorMax.x - m_AnchorMin.x);
                float height = m_SizeDelta.y + parentSize.y * (m_AnchorMax.y - m_AnchorMin.y);
                return new Rect(-m_Pivot.x * width, -m_Pivot.y * height, width, height);
            }
        }

        /// <summary>Where anchoredPosition 0 lies in the parent's space: between the anchors, weighted by the pivot.</summary>
        private Vector3 AnchorReference()
        {
            if (!(m_Parent is RectTransform parentRect))
            {
                return Vector3.zero;
            }
            Rect r = parentRect.rect;
            float minX = r.x + r.width * m_AnchorMin.x;
            float maxX = r.x + r.width * m_AnchorMax.x;
            float minY = r.y + r.height * m_AnchorMin.y;
            float maxY = r.y + r.height * m_AnchorMax.y;
            return new Vector3(minX + (maxX - minX) * m_Pivot.x, minY + (maxY - minY) * m_Pivot.y, 0f);
        }

        internal override Vector3 GetLocalPosition()
        {
            return AnchorReference() + m_AnchoredPosition3D;
        }

        internal override void SetLocalPosition(Vector3 value)
        {
            m_AnchoredPosition3D = value - AnchorReference();
        }
    }
}
