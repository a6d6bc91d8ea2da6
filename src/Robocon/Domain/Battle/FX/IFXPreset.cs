/*
 * Looks up an IFXAsset by name, the type that the asset overloads of IFXFactory take.
 */
namespace BridaFen.Robocon.Domain.Battle.FX
{
    public interface IFXPreset
    {
        IFXAsset GetFX(string name);
    }
}
