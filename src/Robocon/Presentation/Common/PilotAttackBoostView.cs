using UnityEngine;
using BridaFen.MVP.Common;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// View that represents a pilot's attack emphasis.
    /// </summary>
    public class PilotAttackBoostView : BasePilotStatBoostView
    {
        protected override double GetStatValue(PilotModel model)
        {
            // Shown as a signed percentage by the base view.
            return model.Pilot.Atk;
        }
    }
}
