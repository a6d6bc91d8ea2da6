/*
 * A creatable preset asset that registers its muzzle, impact and trail assets under fixed names,
 * then lets the base add the inspector extras.
 */
using UnityEngine;
using BridaFen.Robocon.App.Battle;

namespace BridaFen.Robocon.Presentation.Battle
{
    [CreateAssetMenu]
    public class ProjectileFXPreset : FXPresetBase
    {
        public FXAsset muzzleFX;
        public FXAsset impactFX;
        public FXAsset trailFX;

        protected override void OnEnable()
        {
            _mapping.Add("_muzzle", muzzleFX);
            _mapping.Add("_impact", impactFX);
            _mapping.Add("_trail", trailFX);
            base.OnEnable();
        }
    }
}
