using System;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    /// <summary>
    /// Moves a participant's body over the grid; the grid itself is updated by the caller.
    /// </summary>
    public interface IATBLocomotionComponent : IBattleParticipantComponent
    {
        /// <summary>
        /// Walks the path cell by cell and calls back at its end.
        /// </summary>
        void FollowPath(GridPath path, float speed = 4.0f, Action callback = null);

        /// <summary>
        /// Pushes the body along the path without walking, as a knockback does.
        /// </summary>
        void Slide(GridPath path, float speed = 8.0f, Action callback = null);

        /// <summary>
        /// Puts the body on the cell at once.
        /// </summary>
        void Relocate(CellCoordinates target);
    }
}
