/*
 * Shows the rewards of one arena league by passing the ArenaLeague from the popup request straight
 * to the serialized league model.
 */
using UnityEngine;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class LeaderBoardRewardPopupController : BasePopupController<ArenaLeague>
    {
        [SerializeField] private ArenaLeagueModel _arenaLeague;

        public override void Initialize()
        {
            _arenaLeague.SetModel(_modelData);
        }
    }
}
