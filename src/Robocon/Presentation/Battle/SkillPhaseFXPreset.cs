/*
 * Inspector-configured effect preset for a skill phase that registers its charge and caster
 * effects under the keys _charge and _caster in the base class mapping.
 */
using UnityEngine;
using BridaFen.Robocon.App.Battle;

namespace BridaFen.Robocon.Presentation.Battle
{
    [CreateAssetMenu]
    public class SkillPhaseFXPreset : FXPresetBase
    {
        //======================================================================
        // Public Fields (in Inspector)
        //======================================================================
        /// <summary>スキル詠唱中のエフェクト</summary>
        [SerializeField] public FXAsset chargeFX;

        /// <summary>使用者（発射元）のエフェクト</summary>
        [SerializeField] public FXAsset casterFX;


        //======================================================================
        // Protected Methods
        //======================================================================
        protected override void OnEnable()
        {
            // The entries are added before base.OnEnable runs, so they are already in _mapping
            // when the base class handles it.
            _mapping.Add("_charge", chargeFX);
            _mapping.Add("_caster", casterFX);
            base.OnEnable();
        }
    }
}
