/*
 * Loads the portrait image for a complete-pilot model through a serialized asset bundle loader at
 * medium priority. An unknown pilot uses a shared unknown-portrait asset instead of one derived
 * from its master pilot.
 */
using BridaFen.Robocon.App.AssetBundles;
using BridaFen.MVP.Common;
using BridaFen.ABLib;
using ThriftMasterData;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common {
    public class CompletePilotPortraitView : BaseCompletePilotView
    {
		[SerializeField]
		private AssetBundleAutomaticLoader _loader;

		protected override void OnAllChecked(CompletePilotModel model) {
		    AssetDescriptor asset;

		    // Unknown pilots never touch MasterPilot, so a missing master record does not matter
		    // on this branch.
		    if (model.Pilot.IsUnknown) {
			asset = AssetBundleNameHelper.GetAssetForUnkownPilotPortrait();
		    } else {
			asset = AssetBundleNameHelper.GetAssetForPilotPortrait(model.Pilot.MasterPilot);
		    }

		    this._loader.Load(asset, AssetBundlePriorityType.Medium);
		}
    }
}
