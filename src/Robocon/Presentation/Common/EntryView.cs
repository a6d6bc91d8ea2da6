using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Networking.Responses;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Shows a leaderboard entry's rank, player name and points through the inspector format string.
    /// </summary>
    public class EntryView : SingleEventView<Text, EntryModel>
    {
        [SerializeField]
        private string _format = "{0} {1} {2}";

        protected override void OnAllChecked(EntryModel model)
        {
            LeaderboardResponse.Entry entry = model.Entry;
            _uiComponent.text = string.Format(_format, entry.Rank, entry.Data.PlayerName, entry.Score);
        }
    }
}
