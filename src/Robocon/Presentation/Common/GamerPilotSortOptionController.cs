/*
 * Sort option controller for gamer pilots. Its SortModel is the instance assigned in the
 * inspector.
 */
using UnityEngine;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common {
	public class GamerPilotSortOptionController : SortOptionController<GamerPilotSortType> {
		[SerializeField]
		private GamerPilotSortModel _sortModel;

		protected override SortModel<GamerPilotSortType> SortModel {
			get { return _sortModel; }
		}
	}
}
