// Part of the engine stand-in: Selectable, Slider and Toggle keep their values; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
    }

    [RequireComponent(typeof(RectTransform))]
    public class Slider : Selectable
    {
        internal float m_MinValue, m_MaxValue = 1f, m_Value;

        public float minValue { get { return m_MinValue; } set { m_MinValue = value; m_Value = Clamp(m_Value); } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; m_Value = Clamp(m_Value); } }

        /// <summary>Kept within minValue..maxValue.</summary>
        public virtual float value { get { return m_Value; } set { m_Value = Clamp(value); } }

        float Clamp(float v) { return Mathf.Clamp(v, m_MinValue, m_MaxValue); }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Toggle : Selectable
    {
        internal bool m_IsOn;

        public bool isOn { get { return m_IsOn; } set { m_IsOn = value; } }
    }
}
