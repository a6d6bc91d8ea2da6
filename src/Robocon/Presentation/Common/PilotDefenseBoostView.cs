using UnityEngine;
using BridaFen.MVP.Common;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// View that represents a pilot's defense emphasis.
    /// </summary>
    public class PilotDefenseBoostView : BasePilotStatBoostView
    {
        protected override double GetStatValue(PilotModel model)
        {
            return model.Pilot.Defense;
        }
    }
}
