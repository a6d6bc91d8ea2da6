using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one gacha as the server offers it.
    /// </summary>
    public class ServerGachaModel : MonoEventModel<ServerGachaModel>
    {
        private ServerGacha _gacha;

        public override bool IsEmpty
        {
            get
            {
                return _gacha == null;
            }
        }

        public ServerGacha Gacha
        {
            get
            {
                return _gacha;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(ServerGacha gacha)
        {
            _gacha = gacha;
            RaiseEvent(this);
        }
    }
}
