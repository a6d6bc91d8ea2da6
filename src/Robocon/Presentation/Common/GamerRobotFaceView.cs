/*
 * Loads a robot's portrait sprite from an asset bundle into an Image, keyed by the robot family's
 * FamilyId from master data. OnAllChecked starts a high-priority load only when the family differs
 * from the last one requested, and shows the optional spinner. OnAssetComplete hides the spinner
 * and applies the sprite. A failed check shows the fallback sprite or clears the image, and resets
 * the cached family so the next valid model loads again.
 */
using BridaFen.ABLib;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.AssetBundles;
using BridaFen.Robocon.Presentation.Common.Loading;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    [Obsolete("This clas is Obsolete. Please use RobotBodyFaceView instead")]
    public class GamerRobotFaceView : BaseGamerRobotView<Image>
    {
        [SerializeField]
        SpinnerViewController _loadingSpinner = null;
        [SerializeField]
        Sprite _fallbackImage = null;

        /// <summary>
        /// Family id of the last requested portrait; -1 means none, which forces the next load.
        /// </summary>
        int _lastAssetId = -1;

        public GamerRobotFaceView()
        {
        }

        protected override void OnAllChecked(GamerRobotModel model)
        {
            var masterData = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
            int assetId = masterData.Robot[model.Robot.RobotBodyId].FamilyId;
            // Restores full colour, undoing the black tint of a failed load or the clear colour
            // set by a failed check.
            this._uiComponent.color = Color.white;

            // A repeat of the same family, for example 12 then 12, makes no request and keeps the
            // current sprite.
            if (_lastAssetId < 0 || _lastAssetId != assetId)
            {
                if (_loadingSpinner != null)
                {
                    _loadingSpinner.Show(null);
                }
                _lastAssetId = assetId;
                var priority = AssetBundlePriorityType.High;
                var assetDescriptor = AssetBundleNameHelper.GetAssetForRobotPortrait(masterData.Robot[model.Robot.RobotBodyId]);
                Singleton<AssetBundleManager>.instance.InstantiateAsset<Sprite>(
                    assetDescriptor,
                    priority,
                    this.OnAssetProgress,
                    this.OnAssetComplete);
            }
        }

        protected override void OnModelNotChecked(GamerRobotModel model)
        {
            // The fallback replaces the portrait, so the same family is loaded again next time.
            _lastAssetId = -1;
            if (this._fallbackImage != null)
            {
                this._uiComponent.sprite = this._fallbackImage;
            }
            else
            {
                this._uiComponent.color = Color.clear;
            }
        }

        private void OnAssetProgress(float progress)
        {

        }

        private void OnAssetComplete(Exception e, Sprite obj)
        {
            if (_loadingSpinner != null)
            {
                _loadingSpinner.Hide(null);
            }
            if (e != null)
            {
                // A load error keeps whatever sprite was there but tints it black.
                this._uiComponent.color = Color.black;
                return;
            }

            // A null sprite without an error leaves the image exactly as it was.
            if (obj == null)
            {
                return;
            }

            this._uiComponent.sprite = obj;
        }
    }
}
