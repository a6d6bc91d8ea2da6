using System;
using BridaFen.Robocon.Domain.Battle.FX;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle
{
    /// <summary>
    /// A shot flying from its source to its target; it reports the hit, then its end.
    /// </summary>
    public interface IProjectile
    {
        void Setup(IFXFactory fxFactory, IFXPreset fxPreset, IBattleParticipant source, IBattleParticipant target, Vector3 startPoint, Action<HitInfo> hitAction = null, Action destroyAction = null);

        void Pause();

        void UnPause();
    }
}
