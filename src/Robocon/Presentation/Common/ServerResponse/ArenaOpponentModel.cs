using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common.ServerResponse
{
    /// <summary>
    /// Holds one opponent offered by the arena matchmaking.
    /// </summary>
    public class ArenaOpponentModel : MonoEventModel<ArenaOpponentModel>
    {
        private Opponent _opponent;

        public override bool IsEmpty
        {
            get
            {
                return _opponent == null;
            }
        }

        public Opponent Opponent
        {
            get
            {
                return _opponent;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(Opponent opponent)
        {
            _opponent = opponent;
            RaiseEvent(this);
        }
    }
}
