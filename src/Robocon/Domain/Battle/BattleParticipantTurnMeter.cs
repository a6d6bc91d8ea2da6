/*
 * Feeds a participant's turn gauge into a Slider every frame and tints a set of graphics by the
 * turn's state. Awake makes sure a TrackTarget exists, and OnAllChecked makes it follow the
 * participant's body when one is present. LateUpdate copies MaxGauge and Gauge into the slider,
 * then RefreshTurnTint picks the tint. SetTurnTint caches the last tint it applied and skips
 * repainting when the tint is unchanged.
 */
using BridaFen.Robocon.Presentation.Battle;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Domain.Battle.ATB;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Domain.Battle
{
    [RequireComponent(typeof(BridaFen.Robocon.Presentation.Battle.TrackTarget))]
    public class BattleParticipantTurnMeter : BaseBattleParticipantView<UnityEngine.UI.Slider>
    {
        private BattleSceneModel _battleSceneModel;
        private TrackTarget _track;
        [SerializeField]
        private Graphic[] _turnTintGraphics;

        [SerializeField]
        private Color _turnDefaultTint = Color.black;
        [SerializeField]
        private Color _turnReadyTint = Color.white;
        [SerializeField]
        private Color _turnActiveTint = Color.yellow;

        /// <summary>
        /// Null until the first tint is applied, so the first SetTurnTint call always paints.
        /// </summary>
        private Color? _focusTint = null;

        protected override void Awake()
        {
            _track = gameObject.GetComponent<TrackTarget>();
            if (_track == null) { _track = gameObject.AddComponent<TrackTarget>(); }
            base.Awake();
        }

        protected override void OnAllChecked(BattleParticipantModel model)
        {
            var bodyComponent = model.Participant.GetComponent<IBodyComponent>();
            if (bodyComponent != null)
            {
                _track.Setup(bodyComponent, null, null, true);
            }
        }

        private void SetTurnTint(Color tint)
        {
            // With no graphics assigned nothing is painted and the cache stays null.
            if (_turnTintGraphics == null || (_focusTint != null && _focusTint.Value == tint)) return;

            foreach (var graphic in _turnTintGraphics)
            {
                graphic.color = tint;
            }
            _focusTint = tint;
        }

        void LateUpdate()
        {
            // Returns early until a model and participant are bound, and skips frames where the
            // participant has no turn.
            if (Model == null || (Model.Participant == null))
            {
                return;
            }
            if (Model.Participant.Turn == null)
            {
                return;
            }
            // Max is set before value because the Slider clamps value to its current range.
            _uiComponent.maxValue = Model.Participant.Turn.MaxGauge;
            _uiComponent.value = Model.Participant.Turn.Gauge;

            RefreshTurnTint();
        }

        private void RefreshTurnTint()
        {
            // Active is checked first, so an active turn keeps the active tint even with a full
            // gauge.
            if (Model.Participant.Turn.IsActive)
            {
                SetTurnTint(_turnActiveTint);
            }
            else if (Model.Participant.Turn.Gauge >= Model.Participant.Turn.MaxGauge)
            {
                SetTurnTint(_turnReadyTint);
            }
            else
            {
                SetTurnTint(_turnDefaultTint);
            }
        }
    }
}
