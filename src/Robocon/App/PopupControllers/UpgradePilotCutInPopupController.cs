/*
 * Shows a pilot upgrade as a pair of views. The after view gets the given pilot and the before
 * view gets its UpgradeFromPilot.
 */
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;
using ThriftMasterData;


namespace BridaFen.Robocon.App.PopupControllers
{
    public class UpgradePilotCutInPopupController : BasePopupController<Pilot>
    {
        [SerializeField]
        private PilotModel _afterModel;

        [SerializeField]
        private PilotModel _beforeModel;

        public override void Initialize()
        {
            // Either view may be unassigned, and a missing one is simply skipped.
            if (_afterModel != null)
            {
                _afterModel.SetModel(_modelData);
            }

            if (_beforeModel != null)
            {
                _beforeModel.SetModel(_modelData.UpgradeFromPilot);
            }
        }
    }
}
