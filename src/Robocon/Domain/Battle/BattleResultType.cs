namespace BridaFen.Robocon.Domain.Battle
{
    /// <summary>
    /// How a whole battle ended.
    /// </summary>
    public enum BattleResultType
    {
        Victory,
        Defeat,
        Timeout,
        Forfeit
    }
}
