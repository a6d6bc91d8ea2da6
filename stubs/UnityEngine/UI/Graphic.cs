// Part of the engine stand-in: Graphic and MaskableGraphic keep the material and color a UI element would draw with.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        internal Material m_Material;
        internal Color m_Color = Color.white;
        internal bool m_RaycastTarget = true;
        internal float m_Alpha = 1f;

        public virtual Material defaultMaterial { get { return Canvas.GetDefaultCanvasMaterial(); } }

        /// <summary>The material set on this element, or the default UI material when none is.</summary>
        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set { m_Material = value; }
        }

        /// <summary>The material the element would draw with (no mask modifies it here).</summary>
        public virtual Material materialForRendering { get { return material; } }

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }

        public RectTransform rectTransform { get { return transform as RectTransform; } }

        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }

        public virtual Texture mainTexture { get { return null; } }

        /// <summary>Nothing is drawn: a cross fade lands at once on its target.</summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            m_Color = useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, m_Color.a);
        }

        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { m_Alpha = alpha; }

        public virtual void SetAllDirty() { }
        public virtual void SetLayoutDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }
}
