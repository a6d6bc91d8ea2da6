/*
 * Sort model typed to GamerRobotSortType; all its behaviour is inherited.
 */
using BridaFen.MVP.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotSortModel : SortModel<GamerRobotSortType>
    {
    }
}
