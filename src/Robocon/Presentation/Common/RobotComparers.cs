using System.Collections.Generic;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Stats;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Comparers of master-data robots for the robot body lists. They sort ascending; the stat
    /// comparers build fresh stats (at the robot's base level) for both robots on every comparison,
    /// as the gamer robot comparers do.
    /// </summary>
    public class RobotAgilityComparer : Comparer<Robot>
    {
        public override int Compare(Robot a, Robot b)
        {
            return new RobotStats(a).Agility.CompareTo(new RobotStats(b).Agility);
        }
    }

    public class RobotAttackComparer : Comparer<Robot>
    {
        public override int Compare(Robot a, Robot b)
        {
            return new RobotStats(a).Attack.CompareTo(new RobotStats(b).Attack);
        }
    }

    public class RobotDefenseComparer : Comparer<Robot>
    {
        public override int Compare(Robot a, Robot b)
        {
            return new RobotStats(a).Defense.CompareTo(new RobotStats(b).Defense);
        }
    }

    public class RobotGradeComparer : Comparer<Robot>
    {
        public override int Compare(Robot a, Robot b)
        {
            return a.Grade.CompareTo(b.Grade);
        }
    }

    public class RobotHpComparer : Comparer<Robot>
    {
        public override int Compare(Robot a, Robot b)
        {
            return new RobotStats(a).Hp.CompareTo(new RobotStats(b).Hp);
        }
    }

    public class RobotMobilityComparer : Comparer<Robot>
    {
        public override int Compare(Robot a, Robot b)
        {
            return new RobotStats(a).Mobility.CompareTo(new RobotStats(b).Mobility);
        }
    }

    public class RobotNameComparer : Comparer<Robot>
    {
        public override int Compare(Robot a, Robot b)
        {
            return string.Compare(a.Name, b.Name, System.StringComparison.Ordinal);
        }
    }

    public class RobotRangeComparer : Comparer<Robot>
    {
        public override int Compare(Robot a, Robot b)
        {
            return new RobotStats(a).AttackRange.CompareTo(new RobotStats(b).AttackRange);
        }
    }

    /// <summary>
    /// Compares how far the player is from building each robot: the share of its build modules
    /// the player owns (0 for a robot that cannot be built from modules).
    /// </summary>
    public class RobotPercentUnlockableComparer : Comparer<Robot>
    {
        private readonly Gamer _gamer;

        public RobotPercentUnlockableComparer(Gamer gamer)
        {
            _gamer = gamer;
        }

        public override int Compare(Robot a, Robot b)
        {
            return PercentUnlockable(a).CompareTo(PercentUnlockable(b));
        }

        private float PercentUnlockable(Robot robot)
        {
            if (_gamer == null || robot.BuildModuleCount <= 0)
            {
                return 0f;
            }
            // GetRobotModuleCount gives -1 when no module is recorded.
            return (float)System.Math.Max(0, _gamer.GetRobotModuleCount(robot)) / robot.BuildModuleCount;
        }
    }
}
