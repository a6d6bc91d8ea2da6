/*
 * Keeps a two-way map of participant positions taken from a base grid, so projected moves can
 * change positions without touching the base grid. Geometry queries pass straight to the base
 * grid, while occupancy queries use the local maps. After any move or relocation the grid is
 * marked dirty, and from then on queries that rely on base-grid occupancy (path finding, free
 * cells, pattern transforms, sight, and free checks on cells outside the local map) throw
 * InvalidOperationException. Adding, removing and event subscription are unsupported, and Dispose
 * drops the maps.
 */
using System;
using BridaFen.DiagnosticModule;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI.Internal
{
	/// <summary>
	/// A subset grid implementation representing a grid that is being projected into the future.
	/// </summary>
	/// <remarks>
	/// <para>Projections are cloned and may eventually diverge from the state of the true game.</para>
	/// </remarks>
	public class GridProjection : IGrid
	{
		//
		// Fields
		private IGrid _baseGrid;
		/// <summary>
		/// Participant to cell; must stay the exact inverse of the cell map below, which the move
		/// methods keep by updating both maps together.
		/// </summary>
		private Dictionary<ParticipantRef, CellCoordinates> _participantCellIndex;
		private Dictionary<CellCoordinates, ParticipantRef> _cellParticipantIndex;
		/// <summary>
		/// Set by the first effective move or relocation and never cleared, since base-grid
		/// occupancy no longer matches this projection after that.
		/// </summary>
		private bool _isDirty;

		//
		// Implementation of IGrid.

		/// <inheritdoc />
		public event Action<ParticipantRef, CellCoordinates> ParticipantAdded { add { throw new NotSupportedException(); } remove { throw new NotSupportedException(); } }

		/// <inheritdoc />
		public event Action<ParticipantRef, CellCoordinates> ParticipantRemoved { add { throw new NotSupportedException(); } remove { throw new NotSupportedException(); } }
		
		/// <inheritdoc />
		public event Action<ParticipantRef, GridPath, CellCoordinates> ParticipantMoved { add { throw new NotSupportedException(); } remove { throw new NotSupportedException(); } }

		/// <inheritdoc />
		public IEnumerable<CellCoordinates> Cells { get { return _baseGrid.Cells; } }

		/// <inheritdoc />
		public int Directions { get { return _baseGrid.Directions; } }

		/// <inheritdoc />
		public int Extent { get { return _baseGrid.Extent; } }

		/// <summary>
		/// Guards base-grid calls whose answers depend on occupancy, which would not reflect
		/// participants moved here.
		/// </summary>
		private void ThrowIfDirty()
		{
			if (_isDirty)
				throw new InvalidOperationException("Can't perform action if the grid is dirty!");
		}

		/// <summary>
		/// The constructor.
		/// </summary>
		public GridProjection(IGrid baseGrid)
		{
			_baseGrid = baseGrid;
			// Radius -1 is passed as in this class's own GetParticipantsAround, where a negative
			// radius means all participants; each participant's cell is read from the base grid.
			_participantCellIndex = _baseGrid
				.GetParticipantsAround(CellCoordinates.zero, -1)
				.ToDictionary(p => p, p => baseGrid.GetCell(p));
			// Inverting the map needs distinct cells; two participants on one cell would make
			// ToDictionary throw ArgumentException.
			_cellParticipantIndex = _participantCellIndex
				.AsEnumerable()
				.ToDictionary(kv => kv.Value, kv => kv.Key);
		}

		/// <summary>
		/// Perform cleanup when the projection goes out of scope.
		/// </summary>
		public void Dispose()
		{
			// After this, any method that reads the maps throws NullReferenceException.
			_baseGrid = null;
			_participantCellIndex.Clear();
			_participantCellIndex = null;
			_cellParticipantIndex.Clear();
			_cellParticipantIndex = null;
		}

		/// <inheritdoc />
		public CellCoordinates GetCell(int column, int row)
		{
			// Geometry lookups do not depend on occupancy, so they are forwarded even when the
			// grid is dirty.
			return _baseGrid.GetCell(column, row);
		}

		/// <inheritdoc />
		public CellCoordinates GetCell(Vector3 position, float cellSize)
		{
			return _baseGrid.GetCell(position, cellSize);
		}

		/// <inheritdoc />
		public CellCoordinates GetCell(ParticipantRef participantRef)
		{
			// Reads the projected position; a participant not in the map throws
			// KeyNotFoundException.
			return _participantCellIndex[participantRef];
		}

		/// <inheritdoc />
		public CellCoordinates GetCellAtDistance(CellCoordinates start, CellCoordinates direction, int distance)
		{
			return _baseGrid.GetCellAtDistance(start, direction, distance);
		}

		/// <inheritdoc />
		public IEnumerable<CellCoordinates> GetCellsInLineOfSight(CellCoordinates from, CellCoordinates to)
		{
			return _baseGrid.GetCellsInLineOfSight(from, to);
		}

		/// <inheritdoc />
		public CellCoordinates GetOpposingCell(CellCoordinates start, CellCoordinates center)
		{
			return _baseGrid.GetOpposingCell(start, center);
		}

		/// <inheritdoc />
		public CellType GetCellType(CellCoordinates cell)
		{
			return _baseGrid.GetCellType(cell);
		}

		/// <inheritdoc />
		public Vector3 GetCellPosition(CellCoordinates cell, float cellSize)
		{
			return _baseGrid.GetCellPosition(cell, cellSize);
		}

		/// <inheritdoc />
		public ParticipantRef GetCellOccupant(CellCoordinates cell)
		{
			// A cell missing from the local map has no occupant and yields ParticipantRef.Null.
			ParticipantRef occupant;
			if (!_cellParticipantIndex.TryGetValue(cell, out occupant))
				return ParticipantRef.Null;
			return occupant;
		}

		/// <inheritdoc />
		public bool IsCellFree(CellCoordinates cell, ParticipantRef participantRef)
		{
			// A cell held in the local map is free only to the participant already on it, e.g.
			// free for A but not for B when A stands there.
			ParticipantRef occupant;
			if (!_cellParticipantIndex.TryGetValue(cell, out occupant))
			{
				// Cells outside the local map are left to the base grid, whose occupancy may
				// differ once participants have moved, hence the dirty check.
				ThrowIfDirty();
				return _baseGrid.IsCellFree(cell, participantRef);
			}

			return occupant == participantRef;
		}

		/// <inheritdoc />
		public int GetCellArea(int radius)
		{
			return _baseGrid.GetCellArea(radius);
		}

		/// <inheritdoc />
		public CellCoordinates AddParticipant(ParticipantRef participantRef)
		{
			// Adding or removing participants is not projected.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Implements the <see cref="IGrid.RemoveParticipant"/> method; not supported on a projection.
		/// </summary>
		public bool RemoveParticipant(ParticipantRef participantRef)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Implements the <see cref="IGrid.MoveParticipant"/> method.
		/// </summary>
		public void MoveParticipant(ParticipantRef participantRef, GridPath path)
		{
			// A null path, or one that starts and ends on the same cell, changes nothing and
			// leaves the grid clean.
			if (path == GridPath.Null)
				return;

			// Only the path's endpoints are used; intermediate cells are not checked against
			// occupancy.
			var from = path.cells.First();
			var to = path.cells.Last();

			if (from == to)
				return;

			// The start cell must hold this participant and the end cell must be empty; a start
			// cell with no occupant throws KeyNotFoundException from the indexer instead.
			if (_cellParticipantIndex[from] != participantRef ||
				_cellParticipantIndex.ContainsKey(to))
				throw new InvalidOperationException("Something is wrong with the path: " + path);

			// Both maps are updated together so each stays the inverse of the other.
			_participantCellIndex.Remove(participantRef);
			_cellParticipantIndex.Remove(from);

			_participantCellIndex.Add(participantRef, to);
			_cellParticipantIndex.Add(to, participantRef);

			// From here on, occupancy-dependent base-grid queries throw.
			_isDirty = true;
		}

		/// <inheritdoc />
		public void RelocateParticipant(ParticipantRef participantRef, CellCoordinates to)
		{
			// The start cell comes from the local map, so a participant not in it throws
			// KeyNotFoundException.
			CellCoordinates from = _participantCellIndex[participantRef];

			if (from == to)
				return;

			// Same occupancy rules as MoveParticipant: the participant must hold its cell and the
			// target must be empty.
			if (_cellParticipantIndex[from] != participantRef ||
				_cellParticipantIndex.ContainsKey(to))
				throw new InvalidOperationException("Something is wrong with the target location ");

			_participantCellIndex.Remove(participantRef);
			_cellParticipantIndex.Remove(from);

			_participantCellIndex.Add(participantRef, to);
			_cellParticipantIndex.Add(to, participantRef);

			_isDirty = true;
		}

		/// <inheritdoc />
		public GridPath FindPath(ParticipantRef participantRef, CellCoordinates from, CellCoordinates to, int maxDistance = -1)
		{
			// Path finding would see base-grid occupancy rather than projected moves, so it is
			// refused once dirty.
			ThrowIfDirty();
			return _baseGrid.FindPath(participantRef, from, to, maxDistance);
		}

		/// <inheritdoc />
		public IEnumerable<CellCoordinates> GetFreeCellsAround(ParticipantRef participantRef, CellCoordinates origin, int radius = -1)
		{
			// Free cells are judged by the base grid's occupancy, so this also requires a clean
			// grid.
			ThrowIfDirty();
			return _baseGrid.GetFreeCellsAround(participantRef, origin, radius);
		}

		/// <inheritdoc />
		public IEnumerable<CellPatternTransform> GetValidPatternTransforms(ParticipantRef participantRef, CellCoordinates origin, CellPattern pattern)
		{
			ThrowIfDirty();
			return _baseGrid.GetValidPatternTransforms(participantRef, origin, pattern);
		}
		
		/// <inheritdoc />
		public IEnumerable<ParticipantRef> GetParticipantsAround(CellCoordinates cell, int radius = -1)
		{
			// A negative radius returns the local map's live key collection, so later moves or
			// Dispose affect what a caller enumerates.
			if (radius < 0)
				return _participantCellIndex.Keys;

			// Otherwise keeps participants whose projected cell is within radius by GetDistanceTo;
			// the filter runs lazily on enumeration, so it reflects the maps at that time.
			return _participantCellIndex
				.Where(kv => cell.GetDistanceTo(kv.Value) <= radius)
				.Select(kv => kv.Key);
		}

		/// <inheritdoc />
		public bool IsInSight(ParticipantRef source, CellCoordinates sourceCell, ParticipantRef target)
		{
			// Sight is decided by the base grid's occupancy, so it is refused once the grid is
			// dirty.
			ThrowIfDirty();
			return _baseGrid.IsInSight(source, sourceCell, target);
		}
	}
}
