/*
 * Sort direction view for gamer pilot sort types, with no added behavior.
 */
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common {
	public class GamerPilotSortOptionDirectionView : SortOptionDirectionView<GamerPilotSortType> {

	}
}
