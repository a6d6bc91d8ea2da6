using System;
using BridaFen.Robocon.Domain.Battle.FX;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle
{
    /// <summary>
    /// Makes projectiles by prefab name.
    /// </summary>
    public interface IProjectileFactory
    {
        /// <summary>
        /// Null when no projectile can be made; hitAction and destroyAction are then never called.
        /// </summary>
        IProjectile Create(ProjectileType type, string prefab, IBattleParticipant owner, Vector3 position, Quaternion rotation, IBattleParticipant target, IFXPreset fxPreset, Action<HitInfo> hitAction, Action destroyAction);
    }
}
