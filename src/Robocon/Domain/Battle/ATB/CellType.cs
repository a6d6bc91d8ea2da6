namespace BridaFen.Robocon.Domain.Battle.ATB
{
    /// <summary>
    /// What stands on a cell. Pits hold only flyers that are not stunned, low obstacles only
    /// flyers, and high obstacles nobody; they also block the line of sight.
    /// </summary>
    public enum CellType
    {
        Invalid,
        Ground,
        Pit,
        LowObstacle,
        HighObstacle
    }
}
