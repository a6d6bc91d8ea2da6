namespace BridaFen.Robocon.Domain.Battle.FX
{
    /// <summary>
    /// Represents a generic FX asset entry.
    /// </summary>
    public interface IFXAsset
    {

        /// <summary>
        /// Gets the name/key of this FX.
        /// </summary>
        string Name { get; }
    }
}
