/*
 * Gets a preset by name, with an optional fallback name that defaults to null.
 */
namespace BridaFen.Robocon.Domain.Battle.FX
{

    public interface IFXPresetRepository
    {

        IFXPreset Get(string name, string fallback = null);
    }
}
