/*
 * Participant component that drives a highlight on the body's first material through two shader
 * float parameters and switches it on for a timed duration. A countdown advanced in Tick decides
 * IsOn, whose setter writes to the material only when the value changes. TurnOn extends the
 * countdown, and the user skill's Triggerred event calls it with one second. StartExecution must
 * run after Setup, since it resolves the body and subscribes through the participant.
 */
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class RobotHighlight : IBattleParticipantComponent
    {
        readonly string _onParam;
        readonly float _offValue;
        readonly float _onValue;

        readonly string _speedParam;
        readonly float _speedValue;

        BattleParticipant _participant;
        IBodyComponent _body;

        int _highlightCount;
        float _highlightRemainingTime;

        bool _isOn;

        public RobotHighlight(string onParam = "_HighlightOn", float offValue = 0,
            float onValue = 1,
            string speedParam = "_HighSpeed", float speedValue = 20)
        {
            _onParam = onParam;
            _offValue = offValue;
            _onValue = onValue;
            _speedParam = speedParam;
            _speedValue = speedValue;
        }

        public bool IsOn
        {
            get => _isOn;
            private set
            {
                if (_isOn == value)
                {
                    return;
                }

                _isOn = value;
                RefreshHighlight();
            }
        }

        public void Setup(BattleParticipant participant)
        {
            this._participant = participant;
        }

        public void Teardown()
        {
            this._participant = null;
        }

        public void StartExecution()
        {
            _body = _participant.GetComponent<IBodyComponent>();
            if (_participant.userInteractableSkill != null)
            {
                _participant.userInteractableSkill.Triggerred += HandleSkillTriggered;
            }

            IsOn = false;
            // Setting IsOn to false does nothing when it is already off, so this explicit refresh
            // makes sure the off value and the speed are written when execution starts.
            RefreshHighlight();
        }

        public void Tick(float deltaTime)
        {
            // Clamped at zero. Example: 0.3 remaining minus a 0.5 delta gives 0, which turns the
            // highlight off.
            _highlightRemainingTime = Mathf.Max(0, _highlightRemainingTime - deltaTime);
            IsOn = _highlightRemainingTime > 0;
        }

        public void StopExecution()
        {
            if (_participant.userInteractableSkill != null)
            {
                _participant.userInteractableSkill.Triggerred -= HandleSkillTriggered;
            }

            IsOn = false;
            // IsOn is cleared while _body is still assigned, so the off value reaches the material
            // before the body is dropped.
            _body = null;
        }

        public void TurnOn(float duration)
        {
            // Keeps the longer of the remaining and requested times, so a short request never cuts
            // an ongoing highlight: with 2 seconds remaining, TurnOn(1) leaves 2 seconds.
            _highlightRemainingTime = Mathf.Max(_highlightRemainingTime, duration);
        }


        private void HandleSkillTriggered(Domain.Battle.Skills.Skill skill)
        {
            TurnOn(1f);
        }

        void RefreshHighlight()
        {
            // Skips when no body is resolved, as before StartExecution or after StopExecution, or
            // when the body has no materials.
            if (_body == null || _body.Materials.Length < 1)
            {
                return;
            }

            _body.Materials[0]
                .SetFloat(_onParam, _isOn ? _onValue : _offValue);
            _body.Materials[0].SetFloat(_speedParam, _speedValue);
        }
    }
}
