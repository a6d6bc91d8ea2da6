// Part of the engine stand-in: Graphic and MaskableGraphic keep the material a UI element would draw with.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        internal Material m_Material;

        public virtual Material defaultMaterial { get { return Canvas.GetDefaultCanvasMaterial(); } }

        /// <summary>The material set on this element, or the default UI material when none is.</summary>
        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set { m_Material = value; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
