// Engine stand-in: RectTransform keeps the anchors, pivot and size that the UI code sets and reads.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_SizeDelta = new Vector2(100f, 100f), m_Pivot = new Vector2(0.5f, 0.5f);

        internal override void CopyLocal(Transform other)
        {
            base.CopyLocal(other);
            var rt = other as RectTransform;
            if (rt == null) return;
            m_AnchorMin = rt.m_AnchorMin;
            m_AnchorMax = rt.m_AnchorMax;
            m_SizeDelta = rt.m_SizeDelta;
            m_Pivot = rt.m_Pivot;
        }

        public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }
        public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
        public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }

        /// <summary>
        /// This is taken straight from localPosition, so it matches Unity's anchoredPosition only
        /// when the anchors sit at the parent's pivot; Unity measures it from the anchor reference
        /// point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Mul(m_SizeDelta, m_Pivot); }
            set
            {
                var offset = value - offsetMin;
                m_SizeDelta -= offset;
                anchoredPosition += Mul(offset, new Vector2(1f - m_Pivot.x, 1f - m_Pivot.y));
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Mul(m_SizeDelta, new Vector2(1f - m_Pivot.x, 1f - m_Pivot.y)); }
            set
            {
                var offset = value - offsetMax;
                m_SizeDelta += offset;
                anchoredPosition += Mul(offset, m_Pivot);
            }
        }

        /// <summary>The corners of the rectangle in world space: bottom left, top left, top right, bottom right.</summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            var parentSize = Vector2.zero;
            var p = parent as RectTransform;
            // offsetMax minus offsetMin comes to the parent's sizeDelta alone, so a parent
            // stretched by its own anchors counts as smaller than Unity's rect would make it.
            if (p != null) { var o = p.offsetMax - p.offsetMin; parentSize = new Vector2(Mathf.Abs(o.x), Mathf.Abs(o.y)); }
            float w = (m_AnchorMax.x - m_AnchorMin.x) * parentSize.x + m_SizeDelta.x;
            float h = (m_AnchorMax.y - m_AnchorMin.y) * parentSize.y + m_SizeDelta.y;
            float x0 = -m_Pivot.x * w, y0 = -m_Pivot.y * h;
            fourCornersArray[0] = TransformPoint(new Vector3(x0, y0, 0));
            fourCornersArray[1] = TransformPoint(new Vector3(x0, y0 + h, 0));
            fourCornersArray[2] = TransformPoint(new Vector3(x0 + w, y0 + h, 0));
            fourCornersArray[3] = TransformPoint(new Vector3(x0 + w, y0, 0));
        }

        static Vector2 Mul(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }
    }
}
