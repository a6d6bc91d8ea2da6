/*
 * Downloads master data for the given version and URL while the popup is shown, and closes when
 * MasterDataService reports completion.
 */
using System;
using System.Collections.Generic;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Presentation.Common.DataModel;
using BridaFen.Robocon.Presentation.Common;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class UpdateDatabasePopupController : BasePopupController<DataModelDataModel>
	{
		public override void Initialize()
		{
			MasterDataService masterDataService = Singleton<MasterDataService>.instance;
			masterDataService.OnComplete += Close;
			masterDataService.MasterDataGetRequest(_modelData.versionNumber, _modelData.downloadURL);
		}

		public override void Close()
		{
			// Close reloads asset bundles and then unsubscribes, so the handler does not stay
			// registered after the popup is gone.
			Singleton<StartupService>.instance.ReloadAssetBundles();
			MasterDataService masterDataService = Singleton<MasterDataService>.instance;
			masterDataService.OnComplete -= Close;
			base.Close();
		}
	}
}
