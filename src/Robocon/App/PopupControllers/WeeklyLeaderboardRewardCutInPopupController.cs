/*
 * Controls a cut-in popup that takes no data model and holds a reward view assigned in the scene.
 */
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Common.ServerResponse;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class WeeklyLeaderboardRewardCutInPopupController : BasePopupController
	{
		[SerializeField]
		private RewardModel _currentModel;

		public override void Initialize()
		{
		}
	}
}
