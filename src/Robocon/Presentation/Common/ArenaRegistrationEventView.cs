/*
 * Text and reward views that each redraw one part of the arena registration event model when it
 * raises its change event. The two abstract bases accept a model only when the base check passes
 * and it holds a non-null event, so the overrides can read the event's league directly. The EP
 * views ask the master data for the next EP reward above the current points, then show the points
 * still needed and that reward. The time-to-reset view starts a per-second clock on its first draw
 * and counts down to the streak reset time. When the time is reached it asks the model to raise
 * its event again, so subscribed views redraw with the streak at 0.
 */
using BridaFen.Supernova.Client;
using BridaFen.MVP.Common;
using BridaFen.Robocon.App.Common.Clock;
using BridaFen.Common;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class ArenaRegistrationEventDailyEPView : BaseArenaRegistrationEventView<Text>
    {
        [SerializeField]
        private String _format;

        protected override void OnAllChecked(ArenaRegistrationEventModel model)
        {
            // The format receives the daily points as placeholder {0}.
            _uiComponent.text = string.Format(_format, model.DailyEP);
        }
    }

    public class ArenaRegistrationEventNextDailyEPView : BaseArenaRegistrationEventView<Text>
    {
        [SerializeField]
        private RewardModel _nextReward;
        [SerializeField]
        private string _format;

        protected override void OnAllChecked(ArenaRegistrationEventModel model)
        {
            ThriftMasterData.MasterData md = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
            // Looks up the next EP reward above today's points, within this event and league.
            ThriftMasterData.EpRewards epreward = md.GetNextEpReward(model.ArenaRegistrationEvent.League.EventId, model.ArenaRegistrationEvent.League.LeagueId, model.DailyEP);
            // Null means no further daily reward exists; the text then keeps whatever it showed
            // before.
            if (epreward == null)
            {
                return;
            }
            // Shows the points still needed, e.g. a threshold of 500 with 320 daily points shows
            // 180.
            _uiComponent.text = string.Format(_format, epreward.EpThreshold - model.DailyEP);
            if (_nextReward != null)
            {
                var reward = md.GetRewardsByID(epreward.RewardId);
                // Only the first reward under the reward id is shown.
                _nextReward.SetModel(reward[0]);
            }
        }
    }

    public class ArenaRegistrationEventNextEPView : BaseArenaRegistrationEventView<Text>
    {
        [SerializeField]
        private RewardModel _nextReward;
        [SerializeField]
        private Text _amount;
        [SerializeField]
        private String _amountFormat;
        [SerializeField]
        private String _format;
        [SerializeField]
        private Text _maxOutLabel;
        [SerializeField]
        private String _maxedOutString;
        [SerializeField]
        private GameObject[] _hideObjects;

        protected override void OnAllChecked(ArenaRegistrationEventModel model)
        {
            ThriftMasterData.MasterData md = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
            var epreward = md.GetNextEpReward(model.ArenaRegistrationEvent.League.EventId, model.ArenaRegistrationEvent.League.LeagueId, model.WeeklyEP);
            // Null means no weekly reward is left. Each listed object is hidden and the max-out
            // label, if set, shows the upper-cased text. The count text keeps its old value.
            if(epreward == null)
            {
                foreach(var hideobj in _hideObjects)
                {
                    hideobj.SetActive(false);
                    if(_maxOutLabel != null)
                    {
                        _maxOutLabel.text = _maxedOutString.ToUpper();
                    }
                }
                return;
            }
            _uiComponent.text = string.Format(_format, epreward.EpThreshold - model.WeeklyEP);
            if (_nextReward != null)
            {
                var reward = md.GetRewardsByID(epreward.RewardId);
                _nextReward.SetModel(reward[0]);
                // The quantity text is written only when both the text and its format are set.
                if(_amount != null && !String.IsNullOrEmpty(_amountFormat))
                {
                    _amount.text = string.Format(_amountFormat, reward[0].Quantity);
                }
            }
        }
    }

    public class ArenaRegistrationEventNextWinStreakRewardView : BaseArenaRegistrationEventView
    {
        [SerializeField]
        private ArenaBattleRewardsModel _battleRewardmodel;

        protected override void OnAllChecked(ArenaRegistrationEventModel model)
        {
            if(model == null || _battleRewardmodel == null)
            {
                return;
            }
            // Asks for the reward of the base view's model streak; GetNextWinStreakReward clamps
            // it to the league cap.
            _battleRewardmodel.SetModel(model.GetNextWinStreakReward(_model.WinStreak));
        }

    }

    public class ArenaRegistrationEventRankView : BaseArenaRegistrationEventView<Text>
    {
        [SerializeField]
        private String _format;

        protected override void OnAllChecked(ArenaRegistrationEventModel model)
        {
            // {0} is the rank and {1} is the participant count.
            _uiComponent.text = string.Format(_format, model.CurrentWeeklyRank, model.CurrentParticipants);
        }
    }

    public class ArenaRegistrationEventTimeToResetView : BaseArenaRegistrationEventView<Text>
    {
        [SerializeField]
        private String _format;

        private IClock _myClock = null;
        private long ETA;

        protected override void OnAllChecked(ArenaRegistrationEventModel model)
        {
            // Only the first draw captures the reset time and creates the clock; later draws leave
            // both as they are.
            if(_myClock == null)
            {
                ETA = _model.WinStreakResetTime;
                // The clock is added as a component on this object, so it is destroyed together
                // with it.
                _myClock = gameObject.AddComponent<LocalCoroutineClock>();
                _myClock.SubscribeToSeconds(OnClockUpdate);
            }
        }

        /// <summary>
        /// Unsubscribes so the clock stops calling into this view once it is gone.
        /// </summary>
        private void OnDestroy()
        {
            if(_myClock != null)
            {
                _myClock.UnsubscribeToSeconds(OnClockUpdate);
            }
        }

        private void OnClockUpdate(long seconds)
        {
            var now = ServerTime.CurrentServerUnixTime;
            var delta_tick = (long)0;
            delta_tick = (long)(ETA - now);
            if(delta_tick > 0)
            {
                // TimeSpan counts 100-nanosecond ticks, so seconds times 10,000,000 gives the
                // span; e.g. 90 seconds left becomes 1 minute 30 seconds.
                TimeSpan span = new TimeSpan(delta_tick * 10000000);
                _uiComponent.text = string.Format(_format, span).ToUpper();
            }
            else
            {
                // Stops the ticks once the reset time is reached, so this branch and the refresh
                // below are not repeated on later ticks.
                if(_myClock != null)
                {
                    _myClock.UnsubscribeToSeconds(OnClockUpdate);
                }
                // Formats positive infinity into the text once the time is up.
                _uiComponent.text = string.Format(_format, float.PositiveInfinity).ToUpper();

                // リセットされたので、モデルを再発行させる
                _model.RefreshModel();
            }
        }
    }

    public class ArenaRegistrationEventWeeklyEPView : BaseArenaRegistrationEventView<Text>
    {
        [SerializeField]
        private String _format;

        protected override void OnAllChecked(ArenaRegistrationEventModel model)
        {
            _uiComponent.text = string.Format(_format, model.WeeklyEP);
        }
    }

    public class ArenaRegistrationEventWinStreakView : BaseArenaRegistrationEventView<Text>
    {
        [SerializeField]
        private String _format;
        [SerializeField]
        private bool _useSecondaryString;
        [SerializeField]
        private String _secondaryString;
        [SerializeField]
        private Text _maxText;

        protected override void OnAllChecked(ArenaRegistrationEventModel model)
        {
            // The secondary string replaces the count only when it is enabled and the streak is at
            // the league cap; the max marker is shown in that case and hidden otherwise.
            if(_useSecondaryString && model.IsMaxWinStreak)
            {
                // Format with no arguments still reduces escaped braces, e.g. {{ becomes {.
                _uiComponent.text = string.Format(_secondaryString);
                if(_maxText != null)
                {
                    _maxText.gameObject.SetActive(true);
                }
            }
            else
            {
                _uiComponent.text = string.Format(_format, model.WinStreak);
                if(_maxText != null)
                {
                    _maxText.gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// A model without an event fails the check, and the subclasses rely on this when they read the
    /// event's league.
    /// </summary>
    public abstract class BaseArenaRegistrationEventView<T> : SingleEventView<T, ArenaRegistrationEventModel> where T : UIBehaviour
    {
        protected override bool CheckModel(ArenaRegistrationEventModel model)
        {
            if(base.CheckModel(model) == false)
            {
                return false;
            }

            if(model.ArenaRegistrationEvent == null)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// The same check as the generic base, for views that take no UI component type.
    /// </summary>
    public abstract class BaseArenaRegistrationEventView : SingleEventView<ArenaRegistrationEventModel>
    {
        protected override bool CheckModel(ArenaRegistrationEventModel model)
        {
            if(base.CheckModel(model) == false)
            {
                return false;
            }

            if(model.ArenaRegistrationEvent == null)
            {
                return false;
            }

            return true;
        }
    }
}
