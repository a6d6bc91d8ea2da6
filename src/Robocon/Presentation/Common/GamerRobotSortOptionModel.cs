/*
 * Sort option model typed to GamerRobotSortType, with nothing added.
 */
using BridaFen.MVP.Common;
using UnityEngine;
namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotSortOptionModel : SortOptionModel<GamerRobotSortType>
    {
    }
}
