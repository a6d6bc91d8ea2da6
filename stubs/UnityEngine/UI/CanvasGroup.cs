// Part of the engine stand-in: a canvas group keeps the alpha and interaction flags of the UI under it.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        internal float m_Alpha = 1f;
        internal bool m_Interactable = true, m_BlocksRaycasts = true, m_IgnoreParentGroups;

        /// <summary>Kept within 0..1.</summary>
        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }
        public bool ignoreParentGroups { get { return m_IgnoreParentGroups; } set { m_IgnoreParentGroups = value; } }
    }
}
