/*
 * Wraps the gamer's progress in one daily mode in an event model and drives several widgets from
 * it: remaining clears, clear limit, countdown, unlock level, info button and the mode banner with
 * its lock state. The model watches the manager for GamerProgressDaily and Gamer changes. A
 * progress change swaps in the entry with the same mode id, and a gamer change re-raises the event
 * so the lock state is recomputed. Most views skip their work when Mode is null.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App;
using BridaFen.Robocon.App.AssetBundles;
using BridaFen.Robocon.App.Common.Clock;
using BridaFen.Robocon.App.SceneController;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// IsEmpty never reports empty, even before SetData, so views test Mode for null themselves.
    /// </summary>
    public class DailyModeModel : MonoEventModel<DailyModeModel>
    {
        /* Properties */
        public override bool IsEmpty { get { return false; } }

        /* Properties */
        public GamerProgressDailyMode Mode	{ get; private set; }

        /* Methods */
        public void SetData(GamerProgressDailyMode progress)
        {
            Mode 		= progress;
            RaiseEvent(this);
        }

        /* Events */
        protected void Start()
        {
            StartCoroutine(SuperNovaModelManager.Instance.OnChange<GamerProgressDaily>(1f, ProgressDaily));
            StartCoroutine(SuperNovaModelManager.Instance.OnChange<Gamer>(1f, GamerUpdate));
        }

        private void ProgressDaily(GamerProgressDaily progress)
        {
            // Until SetData has supplied a mode there is no id to look up, so progress changes are
            // ignored.
            if(Mode == null) return;

            var modes		 = progress.Modes;
            var id			 = Mode.ModeId;
            // If the new progress no longer contains this mode id, the old Mode is kept and no
            // event is raised.
            if (modes.ContainsKey(id))
            {
                var newMode	 = modes[id];
                SetData(newMode);
            }
        }

        private void GamerUpdate(Gamer gamer)
        {
            // Mode itself is unchanged; re-raising lets views re-read IsLocked, whose result
            // depends on the gamer's CurrentLevel.
            RaiseEvent(this);
        }

        /* Properties */
        public bool IsLocked
        {
            get
            {
                var gamer		= SuperNovaModelManager.Instance.Get<Gamer>();
                var masterData	= SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
                var world		= masterData.World[Mode.Mode.WorldId];

                // Unlocked only when the mode is active and the gamer has reached the world's
                // unlock level. For example, CurrentLevel 5 with UnlockLevel 8 gives 5 >= 8 false,
                // so IsLocked is true even for an active mode.
                return !(Mode.Mode.IsActive && (gamer.CurrentLevel >= world.UnlockLevel));
            }
        }

        public int UnlockLevel
        {
            get
            {
                // Without a mode there is no world to read, so the fixed fallback 99 is returned.
                if(Mode == null || Mode.Mode == null)
                    return 99;

                var masterData  = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
                var world       = masterData.World[Mode.Mode.WorldId];

                return world.UnlockLevel;
            }
        }
    }

    public abstract class BaseDailyModeView<T> : SingleEventView<T, DailyModeModel> where T : UIBehaviour
    {
        protected BaseDailyModeView() { }

        protected override bool CheckModel(DailyModeModel model)
        {
            if (!base.CheckModel(model)) return false;
            if (model == null) return false;

            return true;
        }
    }

    public abstract class BaseDailyModeView : SingleEventView<DailyModeModel>
    {
        protected BaseDailyModeView() { }

        protected override bool CheckModel(DailyModeModel model)
        {
            if (!base.CheckModel(model)) return false;
            if (model == null) return false;

            return true;
        }
    }

    public class DailyModeChancesLeftView : BaseDailyModeView<Text>
    {
        public DailyModeChancesLeftView() { }

        protected override void OnAllChecked(DailyModeModel model)
        {
            var mode = model.Mode;
            if (mode != null)
            {
                var mod			= mode.Mode;
                // Remaining clears are the limit minus clears used; ClearLimit 3 and Count 1
                // display "2".
                _uiComponent.text	= (mod.ClearLimit - mode.Count).ToString();
            }
        }
    }

    public class DailyModeClearLimitView : BaseDailyModeView<Text>
    {
        public DailyModeClearLimitView() { }

        protected override void OnAllChecked(DailyModeModel model)
        {
            var mode = model.Mode;
            if (model.Mode != null)
            {
                var mod			= mode.Mode;
                _uiComponent.text	= (mod.ClearLimit).ToString();
            }
        }
    }

    public class DailyModeInfoBtnView : BaseDailyModeView
    {
        [SerializeField] private GameObject _button;

        private GamerProgressDailyMode _gamerMode;

        public DailyModeInfoBtnView() { }

        protected override void OnAllChecked(DailyModeModel model)
        {
            // The mode is cached so onInfoPress can read its InfoUrl later; the button is shown
            // only while a mode is present.
            _gamerMode = model.Mode;
            _button.SetActive(_gamerMode != null);
        }

        public void onInfoPress()
        {
            SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<string>(
                                                                "Popups/UrlPopup",
                                                                _gamerMode.Mode.InfoUrl));
        }
    }

    public class DailyModeTimeLeftView : BaseDailyModeView<Text>
    {
        [SerializeField] private GameObject _parentView;
        [SerializeField] private string _format;

        private LocalCoroutineClock _myClock;

        public DailyModeTimeLeftView() { }

        protected override void OnAllChecked(DailyModeModel model)
        {
            // Refreshes the text immediately instead of waiting for the next clock tick.
            OnClockUpdate(0);
            // The clock is added and subscribed once; later model events reuse it, so repeated
            // updates do not stack extra clocks or callbacks.
            if (_myClock == null)
            {
                _myClock = gameObject.AddComponent<LocalCoroutineClock>();
                _myClock.SubscribeToSeconds(OnClockUpdate);
            }
        }

        private void OnClockUpdate(long seconds)
        {
            // The seconds argument is not used; the text is rebuilt from the model's current
            // TimeLeft on each tick.
            var mode		= _model.Mode;
            if (mode == null) return;

            var mod			= mode.Mode;
            var count		= mode.Count;
            var max			= mod.ClearLimit;
            var timeLeft	= mode.TimeLeft;

            if (_parentView == null)
            {
                // With no parent view assigned, the Text's own GameObject is shown and hidden.
                _parentView = _uiComponent.gameObject;
            }

            if (count >= max)
            {
                // When every clear has been used, for example Count 3 of ClearLimit 3, the
                // countdown is hidden whatever time remains.
                _parentView.SetActive(false);
                return;
            }

            _parentView.SetActive(timeLeft.TotalSeconds > 0);
            // TimeSpan.Hours is the hour component only (0 to 23), so days are dropped: 1 day 2
            // hours 5 minutes shows 2 hours, 5 minutes.
            _uiComponent.text	= string.Format(_format,
                                                timeLeft.Hours,
                                                timeLeft.Minutes,
                                                timeLeft.Seconds);
        }
    }

    public class DailyModeUnlockLevelView : BaseDailyModeView<Text>
    {
        [SerializeField] private string	_format = "UNLOCKED AT LVL {0}";

        public DailyModeUnlockLevelView() { }

        protected override void OnAllChecked(DailyModeModel model)
        {
            // With no mode, UnlockLevel falls back to 99, so the default format shows "UNLOCKED AT
            // LVL 99".
            _uiComponent.text = string.Format(_format, model.UnlockLevel);
        }
    }

    public class DailyModeView : BaseDailyModeView
    {
        [SerializeField] private GameObject				_me;

        [SerializeField] private GameObject 			_lockPanel;

        [SerializeField] private Button					_button;
        [SerializeField] private Text					_text;
        [SerializeField] private AssetBundleAutomaticLoader _imageLoader;

        public DailyModeView() { }

        protected override void OnAllChecked(DailyModeModel model)
        {
            var mode = model.Mode;
            if(mode != null)
            {
                _text.text = mode.Mode.Name.ToUpper();
                _imageLoader.Load(AssetBundleNameHelper.GetDailyModeBanner(mode.Mode.ImagePath));

                _lockPanel.SetActive(model.IsLocked);
                _button.interactable = !model.IsLocked;

                var sceneController	= GetComponentInParent<PlayModeSceneController>();
                // Listeners are cleared first so repeated model events leave exactly one tap
                // handler. The handler passes the model to the PlayModeSceneController found among
                // this view's parents at update time.
                _button.onClick.RemoveAllListeners();
                _button.onClick.AddListener(() => sceneController.OnDailyModeTap(model));
            }
        }
    }
}
