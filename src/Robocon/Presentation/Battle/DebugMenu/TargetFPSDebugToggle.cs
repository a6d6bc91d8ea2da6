/*
 * Debug toggle that caps the frame rate at 30 when on and sets it to -1 when off, which restores
 * the platform default.
 */
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle.DebugMenu
{
    public class TargetFPSDebugToggle : MonoBehaviour
    {
        public void Toggle(bool isOn)
        {
            if (isOn)
            {
                Application.targetFrameRate = 30;
            }
            else
            {
                Application.targetFrameRate = -1;
            }
        }
    }
}
