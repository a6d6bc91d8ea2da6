using BridaFen.Robocon.Domain.Stats;

namespace BridaFen.Robocon.Domain.Model
{
    /// <summary>
    /// Builds the stats a robot has with a given pilot in it.
    /// </summary>
    public static class PilotStatHelper
    {
        /// <summary>
        /// A null pilot gives the robot's own stats with no pilot share.
        /// </summary>
        public static RobotPlusPilotStats GetRobotPlusPilotStats(GamerRobot robot, CompletePilot pilot)
        {
            return new RobotPlusPilotStats(new GamerRobotStats(robot), pilot);
        }
    }
}
