/*
 * Shows a cleared region after a victory. The popup accepts any Thrift TBase as its data and fills
 * the region view or the survival region view according to the data's actual type.
 */
using BridaFen.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Presentation.Common.ServerResponse;
using UnityEngine;
using BridaFen.MVP.Common;
using UnityEngine.UI;
using ThriftMasterData;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.PlayModeScene;
using Thrift.Protocol;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class StageResultWorldClearVictoryPopupController : BasePopupController<TBase>
	{
		[SerializeField]
		private RegionModel _regionModel;

		[SerializeField]
		private SurvivalRegionModel _survivalRegionModel;

		public override void Initialize()
		{
			// Both checks use as-casts, so data of any other type, or null, leaves both views
			// unset.
			Region region = _modelData as Region;

			if (region != null)
			{
				_regionModel.SetModel(region);
			}

			SurvivalRegion survivalRegion = _modelData as SurvivalRegion;
			if (survivalRegion != null)
			{
				_survivalRegionModel.SetModel(survivalRegion);
			}
		}
	}
}
