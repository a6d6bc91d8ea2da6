using BridaFen.Robocon.Domain.Battle.Skills;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle
{
    /// <summary>
    /// Tells where a participant's projectiles start.
    /// </summary>
    public interface IAimComponent : IBattleParticipantComponent
    {
        void GetProjectileOrigin(ISkill skill, IBattleParticipant target, out Vector3 position, out Quaternion rotation, int? animationVariant = null);
    }
}
