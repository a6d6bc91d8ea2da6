using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common.ServerResponse;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one arena battle of the battle history and passes its opponent on to an optional
    /// ArenaOpponentModel.
    /// </summary>
    public class BattleHistoryModel : MonoEventModel<BattleHistoryModel>
    {
        [SerializeField]
        private ArenaOpponentModel _opponent;

        private BattleHistory _history;

        public override bool IsEmpty
        {
            get
            {
                return _history == null;
            }
        }

        public BattleHistory History
        {
            get
            {
                return _history;
            }
        }

        /// <summary>
        /// Null empties this model and the opponent model; listeners are told either way, after
        /// the opponent model.
        /// </summary>
        public void SetModel(BattleHistory history)
        {
            _history = history;
            UpdateOpponent(history == null ? null : history.Opponent);
            RaiseEvent(this);
        }

        private void UpdateOpponent(Opponent opponent)
        {
            if (_opponent == null)
            {
                return;
            }
            _opponent.SetModel(opponent);
        }
    }
}
