/*
 * Event model that wraps one survival region from master data. It counts as empty until SetModel
 * stores a region, and SetModel raises the event on every call, even with null.
 */
using BridaFen.MVP.Common;

using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Scripts.PlayModeScene
{
  public class SurvivalRegionModel : MonoEventModel<SurvivalRegionModel>
    {
        public override bool IsEmpty {
            get {
                return _region == null;
            }
        }

        public void SetModel (SurvivalRegion region)
        {
            _region = region;
            RaiseEvent (this);
        }

        public SurvivalRegion Region {
            get {
                return _region;
            }
        }

        private SurvivalRegion _region;
        
    }
}
