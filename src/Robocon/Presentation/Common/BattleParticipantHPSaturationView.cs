/*
 * Drives a shader float on a per-instance copy of the Graphic's rendered material from the
 * participant's remaining health, refreshing it on each RemainingHealthChanged event. OnDestroy
 * unsubscribes the handler and destroys the copied material.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class BattleParticipantHPSaturationView : BaseBattleParticipantView<Graphic>
    {
        [SerializeField]
        private float _min;

        [SerializeField]
        private float _max = 1.0f;

        [SerializeField]
        private string _property = "_EffectAmount";

        private Material _material;

        protected override void OnAllChecked(BattleParticipantModel model)
        {
            // Copying the material keeps property changes off the shared material that other
            // graphics use.
            _uiComponent.material = _material = new Material(_uiComponent.materialForRendering);
            model.RemainingHealthChanged -= HandleRemainingHealthChanged;
            model.RemainingHealthChanged += HandleRemainingHealthChanged;
            HandleRemainingHealthChanged(model.RemainingHealth);
        }

        private void OnDestroy()
        {
            if (_model != null)
            {
                _model.RemainingHealthChanged -= HandleRemainingHealthChanged;
            }
            if (_material != null)
            {
                Destroy(_material);
                _material = null;
            }
            _material = null;
        }

        private void HandleRemainingHealthChanged(int hp)
        {
            // Mathf.Lerp clamps t to the range 0 to 1, so full health gives _min and no health
            // gives _max; with the default values, 0.25 gives 0.75.
            _material.SetFloat(_property, Mathf.Lerp(_max, _min, Model.RemainingHealthPercentage));
        }
    }
}
