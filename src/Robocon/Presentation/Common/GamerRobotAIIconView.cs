/*
 * Shows the icon of the AI chip equipped on the robot, tinted with _aiColor, and loads the sprite
 * through the asset bundle manager. _lastAssetName remembers the last requested sprite id, so
 * repeated checks with the same chip do not reload. A robot without a chip, or an unchecked model,
 * clears that id and shows the fallback sprite or makes the image transparent. OnAssetComplete
 * hides the spinner and then either applies the sprite or turns the image black on error.
 */
using System;
using BridaFen.ABLib;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.Robocon.App.AssetBundles;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common.Loading;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotAIIconView : BaseGamerRobotView<Image>
    {
        [SerializeField]
        private SpinnerViewController _loadingSpinner;
        [SerializeField]
        private Sprite _fallbackImage;

        [SerializeField]
        private Color _aiColor;

        /// <summary>
        /// Sprite id of the last load request; null makes the next check load again.
        /// </summary>
        private string _lastAssetName;

        protected override void OnAllChecked(GamerRobotModel model)
        {
            MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData>();

            // The colour is reset on every check, undoing a clear or black colour set by an
            // earlier no-chip or failed-load path.
            _uiComponent.color = _aiColor;

            if (model.Robot.AiId != 0)
            {
                AIChip aiChip = masterData.AIChip[model.Robot.AiId];

                string spriteId;
                // Without an explicit icon, the id falls back to the chip id plus "_ab", so chip
                // 12 gives "12_ab". This id only drives the reload check; the load itself uses the
                // descriptor from AssetBundleNameHelper.
                if (aiChip.Icon != null)
                {
                    spriteId = aiChip.Icon;
                }
                else
                {
                    spriteId = aiChip.Id + "_ab";
                }

                // A load starts only when the id differs from the last request. _lastAssetName is
                // set before the asynchronous load, so a second check during loading does not
                // start another request.
                if (string.IsNullOrEmpty(_lastAssetName) || !string.Equals(_lastAssetName, spriteId))
                {
                    if (_loadingSpinner != null)
                    {
                        _loadingSpinner.Show();
                    }

                    _lastAssetName = spriteId;

                    AssetBundlePriorityType priority = AssetBundlePriorityType.High;
                    AssetDescriptor assetDescriptor = AssetBundleNameHelper.GetAssetForAIChipIcon(aiChip);
                    AssetBundleManager.instance.InstantiateAsset<Sprite>(
                        assetDescriptor, priority, OnAssetProgress, OnAssetComplete);
                }
            }
            else
            {
                // AiId 0 means no chip and is handled the same way as an unchecked model.
                OnModelNotChecked(model);
            }
        }

        protected override void OnModelNotChecked(GamerRobotModel model)
        {
            _lastAssetName = null;
            if (_fallbackImage != null)
            {
                _uiComponent.sprite = _fallbackImage;
            }
            else
            {
                _uiComponent.color = Color.clear;
            }
        }

        private void OnAssetProgress(float progress)
        {
        }

        private void OnAssetComplete(Exception e, Sprite obj)
        {
            if (_loadingSpinner != null)
            {
                _loadingSpinner.Hide();
            }

            if (e != null)
            {
                Debug.LogError(e.ToString());
                // A failed load shows black and keeps whatever sprite was there before.
                _uiComponent.color = Color.black;
                return;
            }

            _uiComponent.sprite = obj;
        }
    }
}
