/*
 * Holds a list of gamer robots and raises its event on every SetModel call, even when the same
 * list is set again.
 */
using System.Collections.Generic;
using BridaFen.MVP.Common;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotListModel : MonoEventModel<GamerRobotListModel>
    {
        public List<GamerRobot> Robots { get { return _robots; } }
        /// <summary>
        /// Both a null list and an empty list count as empty.
        /// </summary>
        public override bool IsEmpty { get { return _robots == null || _robots.Count == 0; } }

        private List<GamerRobot> _robots;

        public void SetModel(List<GamerRobot> robots) {
            _robots = robots;
            RaiseEvent(this);
        }
    }
}
