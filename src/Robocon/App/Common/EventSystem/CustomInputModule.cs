/*
 * StandaloneInputModule that reports itself unsupported until isOn is set. After that, the base
 * support check decides.
 */
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.App.Common.EventSystem
{
    public class CustomInputModule : StandaloneInputModule
    {
        public bool isOn = false;

        public override bool IsModuleSupported()
        {
            if (isOn == false)
            {
                return false;
            }

            return base.IsModuleSupported();
        }
    }
}
