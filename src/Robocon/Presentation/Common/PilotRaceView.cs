/*
 * Loads the pilot's race icon through an editor-assigned automatic asset-bundle loader, at medium
 * priority, whenever a valid pilot model arrives.
 */
using BridaFen.ABLib;
using BridaFen.Robocon.App.AssetBundles;
using UnityEngine;
using UnityEngine.UI;


namespace BridaFen.Robocon.Presentation.Common
{
    public class PilotRaceView : BasePilotView
    {
        #region UNITY_EDITOR_SETTINGS
        [SerializeField]
        private AssetBundleAutomaticLoader _loader;
        #endregion UNITY_EDITOR_SETTINGS

        protected override void OnAllChecked(PilotModel model)
        {
            // The helper maps the pilot to the descriptor of its race icon asset.
            AssetDescriptor assetDescriptor = AssetBundleNameHelper.GetAssetForPilotRaceIcon(model.Pilot);
            _loader.Load(assetDescriptor, AssetBundlePriorityType.Medium);
        }
    }
}
