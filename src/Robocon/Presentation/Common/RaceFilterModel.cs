/*
 * Holds the selected race filter and raises its change event on every assignment; a null race
 * means no filter and makes the model report empty.
 */
using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
	public class RaceFilterModel : MonoEventModel<RaceFilterModel> {
		#region Member Variables

		private Race _race = null;

		#endregion

		#region Accessors and Mutators

		public override bool IsEmpty {
			get {
				return _race == null;
			}
		}

		public Race Race {
			get {
				return _race;
			}
		}

		#endregion
	
		#region Public Functions
		
		public void SetModel(Race race) {
			_race = race;
			RaiseEvent(this);
		}

		#endregion
	}
}
