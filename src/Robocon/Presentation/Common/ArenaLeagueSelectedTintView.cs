using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Tints a league row: the selected colour while the row's league is the one the reference
    /// model holds (the league the screen shows), the normal colour otherwise.
    /// </summary>
    public class ArenaLeagueSelectedTintView : SingleEventView<Graphic, ArenaLeagueModel>
    {
        [SerializeField]
        private Color _selectedColor = Color.white;

        [SerializeField]
        private Color _normalColor = Color.gray;

        private ArenaLeagueModel _referenceLeague;

        /// <summary>
        /// The row follows the reference model: a change of the shown league re-tints it.
        /// </summary>
        public void SetReferenceLeague(ArenaLeagueModel referenceLeague)
        {
            if (_referenceLeague != null)
            {
                _referenceLeague.Unsubscribe(OnReferenceUpdate);
            }
            _referenceLeague = referenceLeague;
            if (_referenceLeague != null)
            {
                _referenceLeague.Subscribe(OnReferenceUpdate);
            }
            UpdateView();
        }

        private void OnDestroy()
        {
            if (_referenceLeague != null)
            {
                _referenceLeague.Unsubscribe(OnReferenceUpdate);
            }
        }

        private void OnReferenceUpdate(ArenaLeagueModel model)
        {
            UpdateView();
        }

        protected override bool CheckModel(ArenaLeagueModel model)
        {
            return base.CheckModel(model) && model.ArenaLeague != null;
        }

        protected override void OnAllChecked(ArenaLeagueModel model)
        {
            bool selected = _referenceLeague != null
                && _referenceLeague.ArenaLeague != null
                && _referenceLeague.ArenaLeague.EventId == model.ArenaLeague.EventId
                && _referenceLeague.ArenaLeague.LeagueId == model.ArenaLeague.LeagueId;
            _uiComponent.color = selected ? _selectedColor : _normalColor;
        }
    }
}
