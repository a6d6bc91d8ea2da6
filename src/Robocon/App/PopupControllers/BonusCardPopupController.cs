/*
 * When the popup opens, the DailyBonusCampaign it receives as popup data is handed to the
 * serialized campaign model component.
 */
using BridaFen.Robocon.Presentation.Common;
using BridaFen.MVP.Popups.Base;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class BonusCardPopupController : BasePopupController<DailyBonusCampaign>
	{
		[SerializeField]
		private DailyBonusCampaignModel _model;

		public override void Initialize()
		{
			_model.SetModel(_modelData);
		}
	}
}
