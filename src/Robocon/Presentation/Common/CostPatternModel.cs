using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds the cost pattern of a repeatable purchase (energy, skill points, restocks).
    /// </summary>
    public class CostPatternModel : MonoEventModel<CostPatternModel>
    {
        private CostPattern _cost;

        public override bool IsEmpty
        {
            get
            {
                return _cost == null;
            }
        }

        public CostPattern Cost
        {
            get
            {
                return _cost;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(CostPattern cost)
        {
            _cost = cost;
            RaiseEvent(this);
        }
    }
}
