namespace BridaFen.Robocon.Domain.Model
{
    /// <summary>
    /// Sizes of a gacha's store banner (StoreBanner.Size): each size has its own row in the gacha
    /// list.
    /// </summary>
    public enum GachaEntityType
    {
        SMALL = 0,
        MEDIUM = 1,
        LARGE = 2
    }
}
