/*
 * Loads the pilot module's icon from an asset bundle through an editor-assigned loader whenever a
 * valid module model arrives.
 */
using UnityEngine.UI;
using BridaFen.ABLib;
using BridaFen.Robocon.App.AssetBundles;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    public class PilotModuleIconView : BasePilotModuleView
    {
        #region UNITY_EDITOR_SETTINGS
        [SerializeField]
        private AssetBundleAutomaticLoader _loader;
        #endregion UNITY_EDITOR_SETTINGS

        protected override void OnAllChecked(PilotModuleModel model)
        {
            // The helper turns the module into the descriptor that names its icon asset.
            AssetDescriptor descriptor = AssetBundleNameHelper.GetIconAssetForPilotModule(model.PilotModule);
            // High priority because we may preload the thumbnail
            _loader.Load(descriptor, AssetBundlePriorityType.High);
        }
    }
}
