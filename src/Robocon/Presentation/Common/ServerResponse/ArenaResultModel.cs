using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Networking.Responses;

namespace BridaFen.Robocon.Presentation.Common.ServerResponse
{
    /// <summary>
    /// Holds the server's reply to the end of an arena battle; the result popup passes it on to
    /// the event point and EP reward cut-ins.
    /// </summary>
    public class ArenaResultModel : MonoEventModel<ArenaResultModel>
    {
        private ArenaBattleEndResponse _result;

        public override bool IsEmpty
        {
            get
            {
                return _result == null;
            }
        }

        public ArenaBattleEndResponse Result
        {
            get
            {
                return _result;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(ArenaBattleEndResponse result)
        {
            _result = result;
            RaiseEvent(this);
        }
    }
}
