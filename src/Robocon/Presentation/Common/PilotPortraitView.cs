/*
 * Loads the pilot's portrait image through an editor-assigned automatic asset-bundle loader, at
 * medium priority, whenever a valid pilot model arrives.
 */
using BridaFen.ABLib;
using BridaFen.Robocon.App.AssetBundles;
using UnityEngine;
using UnityEngine.UI;


namespace BridaFen.Robocon.Presentation.Common
{
    public class PilotPortraitView : BasePilotView
    {
        #region UNITY_EDITOR_SETTINGS
        [SerializeField]
        private AssetBundleAutomaticLoader _loader;
        #endregion UNITY_EDITOR_SETTINGS

        protected override void OnAllChecked(PilotModel model)
        {
            // The helper maps the pilot to the descriptor of its portrait asset.
            AssetDescriptor assetDescriptor = AssetBundleNameHelper.GetAssetForPilotPortrait(model.Pilot);
            _loader.Load(assetDescriptor, AssetBundlePriorityType.Medium);
        }
    }
}
