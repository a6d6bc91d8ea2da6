/*
 * Loads the pilot's cutout image through an editor-assigned automatic asset-bundle loader, at
 * medium priority, whenever a valid pilot model arrives.
 */
using BridaFen.ABLib;
using BridaFen.Robocon.App.AssetBundles;
using UnityEngine;
using UnityEngine.UI;


namespace BridaFen.Robocon.Presentation.Common
{
    public class PilotCutoutView : BasePilotView
    {
        #region UNITY_EDITOR_SETTINGS
        [SerializeField]
        private AssetBundleAutomaticLoader _loader;
        #endregion UNITY_EDITOR_SETTINGS

        protected override void OnAllChecked(PilotModel model)
        {
            // The helper maps the pilot to the descriptor of its cutout asset.
            AssetDescriptor assetDescriptor = AssetBundleNameHelper.GetAssetForPilotCutout(model.Pilot);
            _loader.Load(assetDescriptor, AssetBundlePriorityType.Medium);
        }
    }
}
