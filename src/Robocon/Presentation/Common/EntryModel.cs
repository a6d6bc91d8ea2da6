using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Networking.Responses;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one entry (rank and player) of an arena leaderboard.
    /// </summary>
    public class EntryModel : MonoEventModel<EntryModel>
    {
        private LeaderboardResponse.Entry _entry;

        public override bool IsEmpty
        {
            get
            {
                return _entry == null;
            }
        }

        public LeaderboardResponse.Entry Entry
        {
            get
            {
                return _entry;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(LeaderboardResponse.Entry entry)
        {
            _entry = entry;
            RaiseEvent(this);
        }
    }
}
