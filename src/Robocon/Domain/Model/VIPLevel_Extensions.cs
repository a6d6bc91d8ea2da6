using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Model
{
    /// <summary>
    /// VIP level lookups by VIP points; the level table and its rules are VIPLevel's.
    /// </summary>
    public static class VIPLevel_Extensions
    {
        public static VIPLevel GetVIPLevelFromPoints(this int points)
        {
            return VIPLevel.GetVIPLevelFromPoints(points);
        }

        /// <summary>
        /// The level, the points it starts at and the points the next level starts at, -1 at the
        /// top level.
        /// </summary>
        public static void GetLevelFromPoints(int points, out int lv, out long startPoint, out long nextPoint)
        {
            VIPLevel.GetLevelFromPoints(points, out lv, out startPoint, out nextPoint);
        }

        /// <summary>
        /// 0 without a VIP level.
        /// </summary>
        public static int GetMaxSkillPoints(VIPLevel vip)
        {
            return vip == null ? 0 : vip.GetMaxSkillPoints();
        }

        /// <summary>
        /// 0 without a VIP level.
        /// </summary>
        public static int GetMaxArenaEnergy(VIPLevel vip)
        {
            return vip == null ? 0 : vip.GetMaxArenaEnergy();
        }
    }
}
