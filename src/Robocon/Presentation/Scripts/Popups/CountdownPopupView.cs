/*
 * Shows a TimeSpanModel's time left in a Text using the serialized format, with hours, minutes and
 * seconds as arguments 0 to 2; days are dropped, so 26 hours shows as 2.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.Popups
{
    public class CountdownPopupView : SingleEventView<Text, TimeSpanModel>
    { 
        [SerializeField] private string _format;

        protected override void OnAllChecked(TimeSpanModel model)
        {
            var ts = model.TimeLeft;

            _uiComponent.text = string.Format(_format,
                ts.Hours,
                ts.Minutes,
                ts.Seconds);
        }
    }
}
