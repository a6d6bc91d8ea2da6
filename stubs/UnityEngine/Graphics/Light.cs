// Part of the engine stand-in: a light keeps its color and intensity; nothing is lit.
namespace UnityEngine
{
    public sealed class Light : Behaviour
    {
        internal Color m_Color = new Color(1f, 1f, 1f, 1f);
        internal float m_Intensity = 1f;

        public Color color { get { return m_Color; } set { m_Color = value; } }
        public float intensity { get { return m_Intensity; } set { m_Intensity = value; } }
    }
}
