using System;

namespace BridaFen.Robocon.Domain.Battle
{
    /// <summary>
    /// Animator states that report their enter and exit, one bit each, so active states add up to
    /// a mask. Bits 16 to 23 are kept for super states; a skill cast waits while the Recovery state
    /// (bit 25) plays.
    /// </summary>
    [Flags]
    public enum AnimationStateType
    {
        None = 0,
        Idle = 1 << 0,
        Move = 1 << 1,
        Attack = 1 << 2,
        Skill = 1 << 3,
        Hit = 1 << 4,
        Dodge = 1 << 5,
        Stunned = 1 << 6,
        Death = 1 << 7,
        Recovery = 1 << 25
    }

    /// <summary>
    /// Groups of animation states, in bits 16 to 23 of AnimationStateType.
    /// </summary>
    [Flags]
    public enum AnimationSuperStateType
    {
        None = 0,
        Locomotion = 1 << 16,
        Action = 1 << 17,
        Reaction = 1 << 18
    }
}
