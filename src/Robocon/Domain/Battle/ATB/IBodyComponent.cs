/*
 * Participant component that ties a battle participant to a Unity Transform, with settable
 * position and rotation and two ways to face something.
 */
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    public interface IBodyComponent : IBattleParticipantComponent, ITrackable
    {

        IBattleParticipant Participant { get; }

        Transform Root { get; }

        new Vector3 Position { get; set; }

        new Quaternion Rotation { get; set; }

        bool LookAt(IBattleParticipant target);

        void LookAt(Vector3 forward);
    }
}
