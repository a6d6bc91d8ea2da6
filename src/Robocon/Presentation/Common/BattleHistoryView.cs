using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Shows an arena battle's opponent and its result through the inspector format string.
    /// </summary>
    public class BattleHistoryView : SingleEventView<Text, BattleHistoryModel>
    {
        [SerializeField]
        private string _format = "{0} {1}";
        [SerializeField]
        private string _win = "WIN";
        [SerializeField]
        private string _loss = "LOSS";

        protected override void OnAllChecked(BattleHistoryModel model)
        {
            BattleHistory history = model.History;
            _uiComponent.text = string.Format(_format, history.Opponent.Nickname, history.Win ? _win : _loss);
        }
    }
}
