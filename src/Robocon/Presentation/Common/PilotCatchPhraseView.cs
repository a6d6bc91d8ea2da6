/*
 * Shows the pilot's catch phrase upper-cased inside the editor-configured format, which by default
 * wraps it in double quotes.
 */
using System;
using UnityEngine;
using BridaFen.MVP.Common;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// View that represents a pilot's catch phrase.
    /// </summary>
    public class PilotCatchPhraseView : BasePilotView<Text>
    {
        #region UNITY_EDITOR_SETTINGS

        [SerializeField]
        private String _format = "\"{0}\"";

        #endregion UNITY_EDITOR_SETTINGS

        protected override void OnAllChecked(PilotModel model)
        {
            // A null or empty phrase yields empty text rather than a bare pair of quotes.
            _uiComponent.text = (!string.IsNullOrEmpty(model.Pilot.CatchPhrase) ? string.Format(_format, model.Pilot.CatchPhrase.ToUpper()) : string.Empty);
        }
    }
}
