/*
 * Closes the generic sort direction view over GamerRobotSortType.
 */
namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotSortOptionDirectionView : SortOptionDirectionView<GamerRobotSortType>
    {
    }
}
