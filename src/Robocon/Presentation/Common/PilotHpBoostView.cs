using UnityEngine;
using BridaFen.MVP.Common;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// View that represents a pilot's HP emphasis.
    /// </summary>
    public class PilotHpBoostView : BasePilotStatBoostView
    {
        protected override double GetStatValue(PilotModel model)
        {
            return model.Pilot.Hp;
        }
    }
}
