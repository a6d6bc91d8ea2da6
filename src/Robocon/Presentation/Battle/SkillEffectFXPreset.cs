/*
 * Asset preset that maps fixed keys to the FX for a skill effect's lifecycle: apply, loop, tick,
 * fail, refresh, remove, discard and counter.
 */
using BridaFen.Robocon.App.Battle;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    /// <summary>
    /// Standard FX components that may be triggered by skill effects.
    /// </summary>
    [CreateAssetMenu]
    public class SkillEffectFXPreset : FXPresetBase
    {
        public FXAsset applyFX;
        public FXAsset loopFX;
        public FXAsset tickFX;
        public FXAsset failFX;
        public FXAsset refreshFX;
        public FXAsset removeFX;
        public FXAsset discardFX;
        public FXAsset counterFX;

        protected override void OnEnable()
        {
            // Entries are added before the base OnEnable, so that call sees the full mapping,
            // including fields left unassigned.
            _mapping.Add("_apply", applyFX);
            _mapping.Add("_loop", loopFX);
            _mapping.Add("_tick", tickFX);
            _mapping.Add("_fail", failFX);
            _mapping.Add("_refresh", refreshFX);
            _mapping.Add("_remove", removeFX);
            _mapping.Add("_discard", discardFX);
            _mapping.Add("_counter", counterFX);
            base.OnEnable();
        }
    }
}
