/*
 * Convenience overloads on IGrid that look up the participant's current cell with GetCell. They
 * then call the matching overload that takes an explicit start cell.
 */
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    public static class IGrid_Extension
    {
        public static GridPath FindPath(this IGrid self, ParticipantRef participant, CellCoordinates to, int maxDistance = -1)
        {
            CellCoordinates from = self.GetCell(participant);
            return self.FindPath(participant, from, to, maxDistance);
        }

        public static IEnumerable<CellCoordinates> GetFreeCellsAround(this IGrid self, ParticipantRef participant, int radius = -1)
        {
            CellCoordinates cell = self.GetCell(participant);
            return self.GetFreeCellsAround(participant, cell, radius);
        }

        public static bool IsInSight(this IGrid self, ParticipantRef source, ParticipantRef target)
        {
            CellCoordinates sourceCell = self.GetCell(source);
            return self.IsInSight(source, sourceCell, target);
        }

        /// <summary>
        /// Finds a path to the target cell and applies it when one exists. When FindPath gives
        /// GridPath.Null, it returns false and leaves the grid untouched. The default maxDistance
        /// of -1 is passed through unchanged.
        /// </summary>
        public static bool MoveParticipant(this IGrid self, ParticipantRef participant, CellCoordinates to, int maxDistance = -1)
        {
           GridPath path = self.FindPath(participant, to, maxDistance);
            if (path == GridPath.Null)
            {
                return false;
            }
            self.MoveParticipant(participant, path);
            return true;
        }
    }
}
