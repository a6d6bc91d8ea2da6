/*
 * Displays an arena league's EP reward by passing the popup's ArenaLeague data to the serialized
 * league view model.
 */
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;
using ThriftMasterData;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class EPRewardPopupController :

        BasePopupController<ArenaLeague>
    {
        [SerializeField]
        ArenaLeagueModel _arenaLeague;

        public override void Initialize()
        {
            _arenaLeague.SetModel(_modelData);
        }
    }
}
