/*
 * Carousel over gamer robots. The constructor passes the robot list and the index i straight to
 * the generic base.
 */
using System.Collections.Generic;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Domain.Model;
using Thrift.Collections;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common {
	public class GamerRobotCarousel : Carousel<GamerRobot> {
		public GamerRobotCarousel(List<GamerRobot> robots, int i) : base(robots, i) {
		}
	}
}
