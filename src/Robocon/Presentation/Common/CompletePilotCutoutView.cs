/*
 * Loads the cutout image for a complete-pilot model through a serialized asset bundle loader. An
 * unknown pilot gets a generic unknown-pilot asset instead of one keyed by its master pilot.
 */
using BridaFen.ABLib;
using BridaFen.Robocon.App.AssetBundles;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;


namespace BridaFen.Robocon.Presentation.Common {
    public class CompletePilotCutoutView : BaseCompletePilotView {
		[SerializeField]
		private AssetBundleAutomaticLoader _loader;
	
		protected override void OnAllChecked(CompletePilotModel model) {
		    AssetDescriptor asset;

		    // The unknown branch never reads MasterPilot, so unknown pilots need no master data.
		    if (model.Pilot.IsUnknown) {
			asset = AssetBundleNameHelper.GetAssetForUnknownPilotCutout();
		    } else {
			asset = AssetBundleNameHelper.GetAssetForPilotCutout(model.Pilot.MasterPilot);
		    }
		
		    this._loader.Load(asset, AssetBundlePriorityType.Medium);
		}
    }
}
