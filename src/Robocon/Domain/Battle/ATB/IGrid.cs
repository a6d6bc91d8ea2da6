/*
 * Grid of cells that hold participants. It converts between cell coordinates, column/row pairs and
 * world positions, and answers occupancy, distance, sight and pathfinding queries. It raises
 * events as participants are added, removed or moved. MoveParticipant takes a GridPath while
 * RelocateParticipant takes a target cell, and ParticipantMoved is the only event here that
 * carries a path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle.ATB
{

    public interface IGrid
    {

        event Action<ParticipantRef, CellCoordinates> ParticipantAdded;

        event Action<ParticipantRef, CellCoordinates> ParticipantRemoved;

        event Action<ParticipantRef, GridPath, CellCoordinates> ParticipantMoved;

        int Directions { get; }

        IEnumerable<CellCoordinates> Cells { get; }

        int Extent { get; }

        CellType GetCellType(CellCoordinates cell);

        bool IsCellFree(CellCoordinates cell, ParticipantRef participant);

        CellCoordinates GetCell(int column, int row);

        /// <summary>
        /// Uses the same cellSize parameter as GetCellPosition, so pass one value to both when
        /// converting a position to a cell and back.
        /// </summary>
        CellCoordinates GetCell(Vector3 position, float cellSize);

        CellCoordinates GetCell(ParticipantRef participant);

        int GetCellArea(int radius);

        CellCoordinates GetCellAtDistance(CellCoordinates start,
            CellCoordinates direction, int distance);

        IEnumerable<CellCoordinates> GetCellsInLineOfSight(
            CellCoordinates from, CellCoordinates to);

        CellCoordinates GetOpposingCell(CellCoordinates start, CellCoordinates center);

        Vector3 GetCellPosition(CellCoordinates cell, float cellSize);

        ParticipantRef GetCellOccupant(CellCoordinates cell);

        CellCoordinates AddParticipant(ParticipantRef participant);

        bool RemoveParticipant(ParticipantRef participant);

        void MoveParticipant(ParticipantRef participant, GridPath path);

        void RelocateParticipant(ParticipantRef participant, CellCoordinates cell);

        /// <summary>
        /// maxDistance defaults to -1 when the caller omits it, as do the radius parameters below.
        /// </summary>
        GridPath FindPath(ParticipantRef participant, CellCoordinates from, CellCoordinates to, int maxDistance = -1);

        IEnumerable<CellCoordinates> GetFreeCellsAround(ParticipantRef participant, CellCoordinates origin, int radius = -1);

        IEnumerable<ParticipantRef> GetParticipantsAround(CellCoordinates cell, int radius = -1);

        IEnumerable<CellPatternTransform> GetValidPatternTransforms(ParticipantRef participant,
            CellCoordinates origin, CellPattern pattern);

        bool IsInSight(ParticipantRef source, CellCoordinates sourceCell, ParticipantRef target);
    }

}
