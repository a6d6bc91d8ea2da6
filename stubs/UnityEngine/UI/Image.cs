// Part of the engine stand-in: a UI image keeps its sprite and fill; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
        public enum FillMethod { Horizontal = 0, Vertical = 1, Radial90 = 2, Radial180 = 3, Radial360 = 4 }

        internal Sprite m_Sprite;
        internal Sprite m_OverrideSprite;
        internal Type m_Type;
        internal FillMethod m_FillMethod = FillMethod.Radial360;
        internal float m_FillAmount = 1f;
        internal bool m_PreserveAspect;
        internal bool m_FillClockwise = true;
        internal int m_FillOrigin;

        /// <summary>
        /// Setting the sprite here only stores it, while Unity's setter also marks the image dirty
        /// for rebuilding when the sprite changes.
        /// </summary>
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        /// <summary>Shown instead of sprite while set.</summary>
        public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } set { m_OverrideSprite = value; } }

        public Type type { get { return m_Type; } set { m_Type = value; } }
        public FillMethod fillMethod { get { return m_FillMethod; } set { m_FillMethod = value; } }

        /// <summary>Kept within 0..1.</summary>
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        public bool preserveAspect { get { return m_PreserveAspect; } set { m_PreserveAspect = value; } }
        public bool fillClockwise { get { return m_FillClockwise; } set { m_FillClockwise = value; } }
        public int fillOrigin { get { return m_FillOrigin; } set { m_FillOrigin = value; } }

    }
}
