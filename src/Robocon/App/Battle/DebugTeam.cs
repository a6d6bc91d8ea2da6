using System;
using System.Collections.Generic;

namespace BridaFen.Robocon.App.Battle
{
    /// <summary>
    /// Side-specific battle setup.
    /// </summary>
    [Serializable]
    public class DebugTeam
    {

        /// <summary>
        /// Creature-data and pilot-data.
        /// </summary>
        public List<DebugRobot> robots;

    }
}
