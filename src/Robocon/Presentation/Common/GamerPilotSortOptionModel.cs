/*
 * Sort option model for gamer pilot sort types; it declares no members.
 */
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common {
	public class GamerPilotSortOptionModel : SortOptionModel<GamerPilotSortType> {
	}
}
