/*
 * Loads an asset from an asset bundle into a UI target and shows a spinner and a progress bar
 * while it loads. Load only records the requested asset and flags it; the next Update starts the
 * instantiation through the asset bundle manager. So several Load calls in one frame start one
 * request, for the last asset. On completion the indicators are hidden, the target is shown, and
 * the subclass hook OnSuccess or OnError runs; on success the subscribed listeners are then
 * called. The subclasses put a loaded sprite into an Image or a robot icon material layer, or
 * parent a loaded GameObject under the target, and each handles failure in its own way.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using BridaFen.ABLib;
using BridaFen.Robocon.App.AssetBundles;
using BridaFen.Robocon.Presentation.Common.Loading;
using BridaFen.PerfLib.Profiling;
using BridaFen.Common;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Sprite loader that writes the result into an Image, with a fallback sprite and colour on
    /// failure.
    /// </summary>
    [RequireComponent(typeof(SpinnerViewController), typeof(ProgressViewController))]
    public class AssetBundleAutomaticLoader : SpriteAssetBundleAutomaticLoader
    {
        [SerializeField]
        private Sprite _fallback;
        [SerializeField]
        private Image _target;
        [SerializeField]
        private bool _updateColor = true;
        /// <summary>
        /// Colours applied with the sprite when _updateColor is set; both default to opaque white.
        /// </summary>
        [SerializeField]
        private Color _fallbackColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        [SerializeField]
        private Color _targetColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        protected override void Awake()
        {
            base.Awake();
            if (_target == null)
            {
                // Runs after base.Awake, so _targetGameObject already defaults to this object when
                // the Image is searched for.
                _target = ComponentUtility.FindComponentBottom<Image>(_targetGameObject, true);
            }
        }

        protected override void OnSuccess(Sprite obj)
        {
            ChangeTarget(obj, _targetColor);
        }

        /// <summary>
        /// Replaces the sprite with the fallback and, when colours are updated, applies the
        /// fallback colour.
        /// </summary>
        protected override void OnError()
        {
            ShowProgress(false);
            ShowSpinner(false);
            ShowTarget(true);
            ChangeTarget(_fallback, _fallbackColor);
        }

        private void ChangeTarget(Sprite sprite, Color color)
        {
            // With no Image assigned or found, results are dropped.
            if (_target == null)
            {
                return;
            }

            _target.sprite = sprite;
            if (_updateColor)
            {
                _target.color = color;
            }
        }

        public override void Load(AssetDescriptor asset, AssetBundlePriorityType priority)
        {
            base.Load(asset, priority);
            // Hides the old sprite with a clear colour while a load is pending after the base
            // call, so the old image is not shown during loading.
            if (_needsLoad && _updateColor && _target != null)
            {
                _target.color = Color.clear;
            }
        }
    }
    /// <summary>
    /// Subclasses decide what a loaded T becomes through OnSuccess and what a failure shows through
    /// OnError.
    /// </summary>
    [RequireComponent(typeof(SpinnerViewController), typeof(ProgressViewController))]
    public abstract class BaseAssetBundleAutomaticLoader<T> : MonoBehaviour where T : UnityEngine.Object
    {
        [SerializeField]
        private SpinnerViewController _loadingSpinner;
        [SerializeField]
        private ProgressViewController _loadingProgress;

        [SerializeField]
        protected GameObject _targetGameObject;

        [SerializeField]
        private string _recordLoadingTimerName;
        [SerializeField]
        private bool _loadAsync = false;

        /// <summary>
        /// Last accepted request; null until the first accepted Load.
        /// </summary>
        private AssetDescriptor? _asset = null;
        private AssetBundlePriorityType _priority;
        /// <summary>
        /// Non-null only while a request is in flight; it keeps Update from starting another.
        /// </summary>
        private ICancelableOperation _instantiateAssetOperation;

        /// <summary>
        /// Set by an accepted Load and cleared when Update starts the request; subclasses read it
        /// after base.Load.
        /// </summary>
        protected bool _needsLoad = false;

        private event Action<T> _event;

        protected abstract void OnError();
        protected abstract void OnSuccess(T obj);

        protected virtual void Awake()
        {
            if (_loadingSpinner == null)
            {
                // Missing indicator controllers are filled in through
                // ComponentUtility.EnsureComponent on this object.
                _loadingSpinner = ComponentUtility.EnsureComponent<SpinnerViewController>(this);
            }
            if (_loadingProgress == null)
            {
                _loadingProgress = ComponentUtility.EnsureComponent<ProgressViewController>(this);
            }
            if (_targetGameObject == null)
            {
                // The target defaults to this object, so ShowTarget may toggle the loader's own
                // object.
                _targetGameObject = gameObject;
            }
        }

        private void OnDestroy()
        {
            if (_instantiateAssetOperation != null)
            {
                // Cancels any request still in flight when the component is destroyed.
                _instantiateAssetOperation.Cancel();
                _instantiateAssetOperation = null;
            }
        }

        public void Load(AssetDescriptor asset)
        {
            Load(asset, AssetBundlePriorityType.Medium);
        }

        public virtual void Load(AssetDescriptor asset, AssetBundlePriorityType priority)
        {
            // If either name is empty the request is ignored and any earlier load carries on.
            if (String.IsNullOrEmpty(asset.bundleName))
            {
                return;
            }
            if (String.IsNullOrEmpty(asset.assetName))
            {
                return;
            }
            // The same asset as the last accepted request is ignored, even after a failure, so a
            // retry needs a different asset first.
            if (_asset != null && _asset.Value == asset)
            {
                return;
            }

            if (_instantiateAssetOperation != null)
            {
                // A different asset cancels the request still in flight before the new one is
                // queued.
                _instantiateAssetOperation.Cancel();
                _instantiateAssetOperation = null;
            }

            _asset = asset;
            _needsLoad = true;
            _priority = priority;
        }

        private void Update()
        {
            // Nothing queued, or a request already in flight, skips this frame; otherwise this
            // runs once per queued request.
            if (_needsLoad == false || _asset == null || _instantiateAssetOperation != null)
            {
                return;
            }

            ShowProgress(true);
            OnAssetProgress(0.0f);
            ShowSpinner(true);
            if (!String.IsNullOrEmpty(_recordLoadingTimerName))
            {
                // The optional timer covers the load from start to completion.
                Recorder.StartTimer(_recordLoadingTimerName, 1, "LoadAsset");
            }

            // The manager may call back before InstantiateAsset returns. The flag records this so
            // a finished operation is not stored as in flight, which would block every later
            // Update.
            bool immediate = false;
            ICancelableOperation operation = AssetBundleManager.instance.InstantiateAsset<T>(_asset.Value, _loadAsync, _priority, OnAssetProgress, (Exception e, T o) =>
            {
                immediate = true;
                _instantiateAssetOperation = null;
                OnAssetComplete(e, o);
                if (!String.IsNullOrEmpty(_recordLoadingTimerName))
                {
                    Recorder.StopTimer(_recordLoadingTimerName, 1, "LoadAsset");
                }
            });
            if (!immediate)
            {
                _instantiateAssetOperation = operation;
            }

            // Cleared after starting, so later frames wait for a new Load.
            _needsLoad = false;
        }

        /// <summary>
        /// Context-menu helpers for toggling the indicators and the target from the editor.
        /// </summary>
        [ContextMenu("Spinner_Show")]
        public void ShowSpinner()
        {
            ShowSpinner(true);
        }
        [ContextMenu("Spinner_Hide")]
        public void HideSpinner()
        {
            ShowSpinner(false);
        }
        [ContextMenu("Progress_Show")]
        public void ShowProgress()
        {
            ShowProgress(true);
        }
        [ContextMenu("Progress_Hide")]
        public void HideProgress()
        {
            ShowProgress(false);
        }
        [ContextMenu("Target_Show")]
        public void ShowTarget()
        {
            ShowTarget(true);
        }
        [ContextMenu("Target_Hide")]
        public void HideTarget()
        {
            ShowTarget(false);
        }

        protected void ShowTarget(bool show)
        {
            if (_targetGameObject == null)
            {
                return;
            }
            _targetGameObject.SetActive(show);
        }

        protected void ShowSpinner(bool show)
        {
            if (_loadingSpinner == null)
            {
                return;
            }
            if (show)
            {
                _loadingSpinner.Show(this);
            }
            else
            {
                _loadingSpinner.Hide(this);
            }
        }

        protected void ShowProgress(bool show)
        {
            if (_loadingProgress == null)
            {
                return;
            }
            if (show)
            {
                _loadingProgress.Show(this);
            }
            else
            {
                _loadingProgress.Hide(this);
            }
        }

        private void OnAssetProgress(float progress)
        {
            if (_loadingProgress != null)
            {
                _loadingProgress.SetProgress(progress);
            }
        }

        /// <summary>
        /// On failure the progress is reset to 0 and OnError runs; subscribed listeners are called
        /// only on success.
        /// </summary>
        private void OnAssetComplete(Exception exception, T obj)
        {
            if (exception != null)
            {
                OnAssetProgress(0.0f);
                ShowProgress(false);
                ShowSpinner(false);
                ShowTarget(true);
                OnError();
                return;
            }
            OnAssetProgress(1.0f);
            ShowSpinner(false);
            ShowProgress(false);
            ShowTarget(true);
            OnSuccess(obj);
            if(_event != null)
            {
                _event(obj);
            }
        }

        public void Subscribe(Action<T> action)
        {
            _event += action;
        }

        public void Unsubscribe(Action<T> action)
        {
            _event -= action;
        }
    }

    /// <summary>
    /// Parents the loaded GameObject, or a copy of the fallback, under the target and destroys the
    /// previous one.
    /// </summary>
    [RequireComponent(typeof(SpinnerViewController), typeof(ProgressViewController))]
    public class GameObjectAssetBundleAutomaticLoader : BaseAssetBundleAutomaticLoader<GameObject>
    {

        [SerializeField]
        private GameObject _fallback;

        [SerializeField]
        private Boolean resetStrechedPosition = false;
        /// <summary>
        /// The object currently shown under the target; it is destroyed before another replaces it.
        /// </summary>
        private GameObject _currentObj;

        protected override void OnSuccess(GameObject obj)
        {
            DestroyCurrentObject();

            // Parenting comes first, so the reset that follows acts relative to the target.
            obj.transform.SetParent(_targetGameObject.transform);
            ResetGameObject(obj);
            _currentObj = obj;
        }

        protected override void OnError()
        {
            ShowProgress(false);
            ShowSpinner(false);
            ShowTarget(true);

            DestroyCurrentObject();

            if (_fallback == null)
            {
                // Without a fallback the target is left empty and an error is logged.
                Debug.LogError("No Fallback Game Object");
                return;
            }

            GameObject obj = Instantiate<GameObject>(_fallback);
            obj.transform.SetParent(_targetGameObject.transform);
            ResetGameObject(obj);
            _currentObj = obj;
        }

        private void ResetGameObject(GameObject obj)
        {
            TransformUtility.SetZero(obj.transform);
            // The stretched reset is an extra step on top of the plain one, enabled per instance.
            if(resetStrechedPosition)
            {
                TransformUtility.SetZeroStreched(obj.transform);
            }
        }

        private void DestroyCurrentObject()
        {
            if (_currentObj == null)
            {
                return;
            }

            // Unity destroys the object at the end of the frame; the field still holds the
            // reference, which then compares equal to null.
            Destroy(_currentObj);
        }

        public override void Load(AssetDescriptor asset, AssetBundlePriorityType priority)
        {
            base.Load(asset, priority);
            // A pending load removes the current object straight away, so it is not shown while
            // the new one loads.
            if(_needsLoad)
            {
                DestroyCurrentObject();
            }
        }
    }

    /// <summary>
    /// Writes a loaded sprite's texture into one layer, 1 to 4, of the robot icon material; a
    /// failure leaves the layer unchanged.
    /// </summary>
    [RequireComponent(typeof(SpinnerViewController), typeof(ProgressViewController))]
    public class RobotIconAssetBundleAutomaticLoader : SpriteAssetBundleAutomaticLoader
    {
        [SerializeField]
        private RobotIconMaterialController _materialController;
        [Range(1, 4)]
        [SerializeField]
        private int _layer = 1;

        protected override void Awake()
        {
            base.Awake();
            if (_materialController == null)
            {
                _materialController = ComponentUtility.FindComponentBottom<RobotIconMaterialController>(_targetGameObject, true);
            }
        }

        protected override void OnSuccess(Sprite sprite)
        {
            if (_materialController == null)
            {
                return;
            }
            _materialController.SetLayerTexture(_layer, sprite.texture);
        }

        protected override void OnError()
        {
            ShowProgress(false);
            ShowSpinner(false);
            ShowTarget(true);
        }
    }

    /// <summary>
    /// Fixes the loaded type to Sprite for the sprite-based loaders.
    /// </summary>
    public abstract class SpriteAssetBundleAutomaticLoader : BaseAssetBundleAutomaticLoader<Sprite>
    {
    }
}
