/*
 * Views bound to GamerAICraftModel. The two base classes add a check that a craft is present, so
 * OnAllChecked runs only when there is a craft and OnModelNotChecked handles the case without one.
 * The countdown view attaches a LocalCoroutineClock on its first check and redraws the remaining
 * time on each seconds tick and on each model update. The enable view switches its content,
 * completed and ready objects from the craft's FinishIn or, when there is no craft, from whether
 * the linked AIModel has materials.
 */
using System;
using BridaFen.MVP.Common;
using BridaFen.Robocon.App.Common.Clock;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation;
using BridaFen.Robocon.Services;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public abstract class BaseGamerAICraftView : SingleEventView<GamerAICraftModel>
    {
        /// <summary>
        /// Adds the non-null craft condition on top of the base model check, just as the generic
        /// variant below does.
        /// </summary>
        protected override bool CheckModel(GamerAICraftModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            
            if (model.Craft == null)
            {
                return false;
            }
            return true;
        }
    };

    public abstract class BaseGamerAICraftView<V> : SingleEventView<V, GamerAICraftModel>
        where V : UnityEngine.EventSystems.UIBehaviour
    {
        protected override bool CheckModel(GamerAICraftModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            
            if (model.Craft == null)
            {
                return false;
            }
            return true;
        }
    };

    public class GamerAICraftingCountdownView : BaseGamerAICraftView<Text>
    {
        [SerializeField] private string _format;

        private IClock _myClock;

        protected override void OnAllChecked(GamerAICraftModel model)
        {
            CheckClock();
            UpdateCountdown();
        }

        private void CheckClock()
        {
            // The clock is created once per view; later model updates reuse it and its seconds
            // subscription.
            if (_myClock != null)
            {
                return;
            }

            _myClock = this.gameObject.AddComponent<LocalCoroutineClock>();

            _myClock.SubscribeToSeconds(OnClockUpdate);
        }
        
        /// <summary>
        /// Redraws from _model on every tick, so it follows whichever craft the model holds at that
        /// moment.
        /// </summary>
        private void OnClockUpdate(long time)
        {
            UpdateCountdown();
        }

        private void UpdateCountdown()
        {
            if (_model == null)
            {
                return;
            }
            if (_model.Craft == null)
            {
                return;
            }
            
            // FinishIn is treated as seconds; zero or negative fills the format with two zeros.
            var secondsLeft = _model.Craft.FinishIn;
            if (secondsLeft <= 0)
            {
                _uiComponent.text = string.Format(_format, 0, 0);
            }
            else
            {
                // Converts seconds to ticks at 10,000,000 per second; e.g. 90 becomes a TimeSpan
                // of 1 minute 30 seconds, passed as the only format argument.
                var delta = new TimeSpan((long)secondsLeft * 10000000);
                _uiComponent.text = string.Format(_format, delta);
            }
        }
    };
    
    public class GamerAICraftingEnableView : BaseGamerAICraftView
    {
        [SerializeField] private GameObject[] _contentView;
        [SerializeField] private GameObject _completed;
        [SerializeField] private GameObject _ready;
        [SerializeField] private AIModel _aiModel;

        protected override void OnAllChecked(GamerAICraftModel model)
        {
            var secondsLeft = _model.Craft.FinishIn;
            // _ready is hidden because a craft exists; content stays visible in both branches, and
            // only _completed depends on the time left.
            GameObjectUtility.SetActive(_ready, false);
            if (secondsLeft <= 0)
            {
                GameObjectUtility.SetActive(_contentView, true);
                GameObjectUtility.SetActive(_completed, true);
            }
            else
            {
                GameObjectUtility.SetActive(_contentView, true);
                GameObjectUtility.SetActive(_completed, false);
            }
        }

        protected override void OnModelNotChecked(GamerAICraftModel model)
        {
            // With no craft, content and the ready marker show when materials are on hand,
            // otherwise everything is hidden; _aiModel must be assigned for this path.
            if (_aiModel.HaveMaterials())
            {
                GameObjectUtility.SetActive(_contentView, true);
                GameObjectUtility.SetActive(_ready, true);
                GameObjectUtility.SetActive(_completed, false);
            }
            else
            {
                GameObjectUtility.SetActive(_contentView, false);
                GameObjectUtility.SetActive(_completed, false);
                GameObjectUtility.SetActive(_ready, false);
            }
        }
    };
}
