/*
 * Holds the current region and raises its change event on every assignment, so listeners refresh
 * even when the same or a null region is set.
 */
using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
	public class RegionModel : MonoEventModel<RegionModel> {
		#region Member Variables
		private Region _region = null;
		#endregion

		#region Accessors and Mutators
		public override bool IsEmpty {
			get {
				return _region == null;
			}
		}
		public Region Region {
			get {
				return _region;
			}
		}

		#endregion

		#region Public Functions
		
		public void SetModel(Region region) {
			_region = region;
			RaiseEvent(this);
		}

		#endregion
	}
}
