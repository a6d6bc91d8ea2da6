using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Handles the validation of a <see cref="PilotModuleModel"/>.
    /// </summary>
    public class PilotModuleModelIsValidController : BaseModelIsValidController<PilotModuleModel>
    {
    }
}
