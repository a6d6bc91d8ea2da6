/*
 * Sort option controller for robot sorting that points the base class at the serialized sort
 * model.
 */
using UnityEngine;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotSortOptionController : SortOptionController<GamerRobotSortType>
    {
        [SerializeField]
        private GamerRobotSortModel _sortModel;

        protected override SortModel<GamerRobotSortType> SortModel {
            get { return _sortModel; }
        }
    }
}
