/*
 * Debug slider handler that copies the slider value into the global time scale.
 */
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle.DebugMenu
{
    public class TimeScaleDebugSlider : MonoBehaviour
    {
        public void SliderChange(float value)
        {
            Time.timeScale = value;
        }
    }
}
