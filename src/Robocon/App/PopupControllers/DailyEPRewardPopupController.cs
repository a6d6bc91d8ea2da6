/*
 * Shows an arena league by passing the popup's ArenaLeague data directly to the serialized league
 * view model.
 */
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class DailyEPRewardPopupController : BasePopupController<ArenaLeague>
    {
        [SerializeField]
        ArenaLeagueModel _arenaLeague;

        public override void Initialize()
        {
            _arenaLeague.SetModel(_modelData);
        }
    }
}
