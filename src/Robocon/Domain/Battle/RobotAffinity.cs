namespace BridaFen.Robocon.Domain.Battle
{
    /// <summary>
    /// Element of a robot: Physical beats Thermal, Thermal beats Electrical, Electrical beats
    /// Physical.
    /// </summary>
    public enum RobotAffinity
    {
        Physical,
        Thermal,
        Electrical
    }
}
