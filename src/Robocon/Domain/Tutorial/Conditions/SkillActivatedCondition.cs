/*
 * Turns true once the player clicks the on-screen button of the team-0 battle participant whose
 * robot id Param gives. Each check resolves and caches, in turn, the BattleModel from GetObject,
 * the participant with a matching RobotID, and the Button below the scene component whose
 * Participant is that participant. It then hooks OnButtonClicked to the button's onClick once, and
 * the click sets a flag that later checks return. When any step fails, or ClearObject runs for a
 * scene or popup controller, Reset drops the flag, the subscription and the listener, so a new
 * click is needed.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Base;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public class SkillActivatedCondition : BaseTutorialCondition<BattleModel>
    {
        /// <summary>
        /// Cached after the first match and cleared only by ClearObject, not by Reset.
        /// </summary>
        private IBattleParticipant _selectedParticipant;
        /// <summary>
        /// Cached once found; Reset removes the listener but keeps this reference.
        /// </summary>
        private Button _selectedButton;
        private int _id;
        /// <summary>
        /// Set by the click handler and returned by IsConditionMet; false after any Reset.
        /// </summary>
        private bool _activated;
        /// <summary>
        /// Keeps CheckSubscribe from adding the listener a second time while one is already
        /// attached.
        /// </summary>
        private bool _subscribed;
        public SkillActivatedCondition(ThriftMasterData.TutorialCondition model)
        {
            SetModel(model);
            if (model == null || string.IsNullOrEmpty(_model.Param))
            {
                return;
            }
            _id = ConvertToInt(_model.Param);
        }

        public override ConditionType Type
        {
            get { return ConditionType.SkillActivatedCondition; }
        }

        public override bool IsConditionMet()
        {
            if (!GetObject())
            {
                // Resetting on failure means a click seen before the battle or button went away no
                // longer counts.
                Reset();
                return false;
            }
            if (!CheckParticipant())
            {
                Reset();
                return false;
            }
            if (!CheckButton())
            {
                Reset();
                return false;
            }

            // The listener is added only once the button is known, so clicks are caught only from
            // the first check that gets this far.
            CheckSubscribe();
            return _activated;
        }

        /// <summary>
        /// Dropping the participant forces a fresh search of team 0 at the next check.
        /// </summary>
        protected override void ClearObject(ISceneController discard)
        {
            base.ClearObject(discard);
            _selectedParticipant = null;
            Reset();
        }

        /// <summary>
        /// Same clearing as the scene overload, for popup controllers.
        /// </summary>
        protected override void ClearObject(IPopupController discard)
        {
            base.ClearObject(discard);
            _selectedParticipant = null;
            Reset();
        }

        private bool CheckParticipant()
        {
            if (_selectedParticipant == null)
            {
                // Team 0 is searched; entries that are null or lack Stats are skipped, and the
                // first RobotID equal to _id is kept.
                var enumerator = _object.GetTeam(0).GetEnumerator();
                while (enumerator.MoveNext())
                {
                    var myParticipant = enumerator.Current;
                    if (myParticipant == null)
                    {
                        continue;
                    }
                    if (myParticipant.Stats == null)
                    {
                        continue;
                    }
                    if (myParticipant.Stats.RobotID == _id)
                    {
                        _selectedParticipant = myParticipant;
                        break;
                    }
                }
            }
            return (_selectedParticipant != null);
        }

        private bool CheckButton()
        {
            if (_selectedButton == null)
            {
                // Scene components are matched against the cached participant by reference, so
                // CheckParticipant must have run first.
                var participants = GetComponentsInCurrentScene<BattleParticipantModel>();
                if (participants == null || participants.Length <= 0)
                {
                    return false;
                }
                for (var n = 0; n < participants.Length; n++)
                {
                    var myParticipant = participants[n];
                    if (myParticipant == null)
                    {
                        continue;
                    }
                    if (myParticipant.Participant == _selectedParticipant)
                    {
                        // If no Button is found under the matched object, the null result is kept
                        // and the search runs again on the next check.
                        _selectedButton = (myParticipant as Component).gameObject
                            .FindComponentBottom<Button>();
                        break;
                    }
                }
            }
            return (_selectedButton != null);
        }

        private void Reset()
        {
            _activated = false;
            _subscribed = false;
            if (_selectedButton == null)
            {
                return;
            }
            if (_selectedButton.onClick == null)
            {
                return;
            }
            // UnityEvent.RemoveListener does nothing for a listener that was never added, so Reset
            // can run before any subscription.
            _selectedButton.onClick.RemoveListener(OnButtonClicked);
        }

        private void CheckSubscribe()
        {
            if (!_subscribed)
            {
                _selectedButton.onClick.AddListener(OnButtonClicked);
                _subscribed = true;
            }
        }

        /// <summary>
        /// Only records the click; the tutorial learns of it the next time IsConditionMet runs.
        /// </summary>
        private void OnButtonClicked()
        {
            _activated = true;
        }
    }
}
