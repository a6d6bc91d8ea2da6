namespace BridaFen.Robocon.Domain.Battle
{
    /// <summary>
    /// The two team ids of a battle: the player's team is 0, the opponents' 1.
    /// </summary>
    public static class TeamID
    {
        public const int Ally = 0;
        public const int Enemy = 1;
    }
}
