using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one result of a gacha spin.
    /// </summary>
    public class ServerGachaResultModel : MonoEventModel<ServerGachaResultModel>
    {
        private ServerGachaResult _result;

        public override bool IsEmpty
        {
            get
            {
                return _result == null;
            }
        }

        public ServerGachaResult Result
        {
            get
            {
                return _result;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(ServerGachaResult result)
        {
            _result = result;
            RaiseEvent(this);
        }
    }
}
