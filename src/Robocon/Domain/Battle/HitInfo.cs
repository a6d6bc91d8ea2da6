/*
 * Immutable description of where a hit lands: an optional target, a world position and a surface
 * normal that defaults to straight up when not given.
 */
using System;
using BridaFen.Robocon.Domain.Battle.ATB;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle
{
    public struct HitInfo
    {
        public readonly IBattleParticipant target;

        public readonly Vector3 position;

        public readonly Vector3 normal;

        /// <summary>
        /// null cannot convert to Vector3, so this chains to the target-and-position constructor
        /// and the normal becomes Vector3.up.
        /// </summary>
        public HitInfo(Vector3 position): this(null, position){}

        public HitInfo(Vector3 position, Vector3 normal): this(null, position, normal){}

        /// <summary>
        /// Requires a participant with a body component and throws otherwise; the position is read
        /// from the body even when IsValid is false.
        /// </summary>
        public HitInfo(IBattleParticipant target)
            : this(target, Vector3.zero, Vector3.up)
        {
            if (target == null)
                throw new ArgumentNullException("target");

            IBodyComponent body = target.GetComponent<IBodyComponent>();
            if (body == null)
                throw new InvalidOperationException();

            if (body.IsValid == false)
            {
            }

            // Overwrites the zero position set by the chained constructor, which a struct
            // constructor may do with readonly fields.
            position = body.Position;
        }

        public HitInfo(IBattleParticipant target, Vector3 position): this(target, position, Vector3.up){}

        public HitInfo(IBattleParticipant target, Vector3 position, Vector3 normal)
        {
            this.target = target;

            this.position = position;

            this.normal = normal;
        }

    }
}
