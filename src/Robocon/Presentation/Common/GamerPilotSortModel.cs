/*
 * Sort model specialised to gamer pilot sort types; it adds nothing to the generic base.
 */
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common {
	public class GamerPilotSortModel : SortModel<GamerPilotSortType> {
	}
}
