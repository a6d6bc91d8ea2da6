/*
 * Asset preset that maps the "_charge" and "_caster" keys to a skill's charge and caster FX before
 * the base OnEnable runs.
 */
using BridaFen.Robocon.App.Battle;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    [CreateAssetMenu]
    public class SkillFXPreset : FXPresetBase
    {
        public FXAsset chargeFX;
        public FXAsset casterFX;

        protected override void OnEnable()
        {
            _mapping.Add("_charge", chargeFX);
            _mapping.Add("_caster", casterFX);
            base.OnEnable();
        }
    }
}
