/*
 * Passes the popup's cut-in character to a single view model, and does nothing when either the
 * serialized model or the data is missing.
 */
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class CharacterCutInInfoPopupController : BasePopupController<CutinCharacter>
    {
        [SerializeField]
        private CutinCharacterModel _model;

        public override void Initialize()
        {
            if (_model == null)
            {
                // Returns quietly, leaving the view unfilled.
                return;
            }

            if (_modelData == null)
            {
                return;
            }
            _model.SetModel(_modelData);
        }
    }
}
