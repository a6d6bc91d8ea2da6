/*
 * Asset preset that maps fixed underscore-prefixed keys to the FX any robot can play, such as
 * destruction, damage and crit numbers, heals, failures, buffs and status text.
 */
using BridaFen.Robocon.App.Battle;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    /// <summary>
    /// Standard FX components that may be triggered by any robot.
    /// </summary>
    [CreateAssetMenu]
    public class RobotFXPreset : FXPresetBase
    {
        public FXAsset destroyFX;
        public FXAsset destroyExplosionFX;
        public FXAsset damageTextFX;
        public FXAsset critDamageTextFX;
        public FXAsset comboAttackedFX;
        public FXAsset healTextFX;
        public FXAsset failTextFX;
        public FXAsset buffTextFX;
        public FXAsset statusTextFX;
        public FXAsset specialTextFX;

        protected override void OnEnable()
        {
            // Every field is registered under its key whether or not an asset is assigned, and all
            // entries are in place before the base OnEnable runs.
            _mapping.Add("_destroy", destroyFX);
            _mapping.Add("_destroyExplosion", destroyExplosionFX);
            _mapping.Add("_damageText", damageTextFX);
            _mapping.Add("_critDamageText", critDamageTextFX);
            _mapping.Add("_comboAttacked", comboAttackedFX);
            _mapping.Add("_healText", healTextFX);
            _mapping.Add("_failText", failTextFX);
            _mapping.Add("_buffText", buffTextFX);
            _mapping.Add("_statusText", statusTextFX);
            _mapping.Add("_specialText", specialTextFX);
            base.OnEnable();
        }
    }
}
