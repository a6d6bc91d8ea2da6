/*
 * Displays the popup's TimeSpan by handing it straight to the serialized time view model.
 */
using System;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class CountdownPopupController : BasePopupController<TimeSpan>
    {
        [SerializeField]
        TimeSpanModel _time;

        public override void Initialize()
        {
            _time.SetModel(_modelData);
        }
    }
}
