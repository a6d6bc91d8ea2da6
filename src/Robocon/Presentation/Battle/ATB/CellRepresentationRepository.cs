/*
 * Maps grid coordinates to cell representations and records every cell whose status is changed
 * through its Highlight methods. CleanPreviousCellStatus can then reset just those cells at turn
 * end. The constructor fixes the set of coordinates with empty slots, and Set fills each slot. All
 * four Highlight methods share one pattern: they ignore unknown coordinates, register the cell for
 * cleanup and then set one status.
 */
using System.Collections.Generic;
using System.Linq;
using BridaFen.Robocon.Domain.Battle.ATB;

namespace BridaFen.Robocon.Presentation.Battle.ATB
{
	public class CellRepresentationRepository
	{
		Dictionary<CellCoordinates, CellRepresentation> _repository;
		HashSet<CellRepresentation> _higlightedCells = new HashSet<CellRepresentation>();
		public CellRepresentationRepository(IEnumerable<CellCoordinates> cells)
		{
			// ToDictionary throws if two coordinates are equal under CellComparer. Slots start as
			// null, so Set must fill a cell before any Highlight call on it.
			_repository = cells.ToDictionary(c => c, c => (CellRepresentation)null, CellComparer.Default);
		}
		public void Set(CellCoordinates cell, CellRepresentation c)
		{
			_repository[cell] = c;
		}
		public CellRepresentation Get(CellCoordinates cell)
		{
			CellRepresentation v;
			// Unknown coordinates and slots not yet set both return null.
			return _repository.TryGetValue(cell, out v) ? v : null;
		}
		public void CleanPreviousCellStatus()
		{
			// Only cells changed through the Highlight methods are reset; statuses set directly on
			// a CellRepresentation are not tracked.
			foreach(var cell in _higlightedCells)
				cell.ClearStatus ();
			_higlightedCells.Clear ();
		}
		public void HighLightCell(CellCoordinates cell, CellRepresentation.HighLightStatus hlStatus)
		{
			CellRepresentation rep;
			if (!_repository.TryGetValue (cell, out rep))
				return;
			if (!_higlightedCells.Contains (rep))
				_higlightedCells.Add (rep);
			rep.CellHighLightStatus = hlStatus;
		}
		public void HighlightSelectionStatusCell(CellCoordinates cell, CellRepresentation.CellSelectionStatus tStatus)
		{
			CellRepresentation rep;
			if (!_repository.TryGetValue (cell, out rep))
				return;
			if (!_higlightedCells.Contains (rep))
				_higlightedCells.Add (rep);
			rep.SelectionStatus = tStatus;
		}
		public void HighlightCandidateTargetCell(CellCoordinates cell, CellRepresentation.TargetByActionCandidateStatus tStatus)
		{
			CellRepresentation rep;
			if (!_repository.TryGetValue (cell, out rep))
				return;
			if (!_higlightedCells.Contains (rep))
				_higlightedCells.Add (rep);
			rep.CellActionCandidateStatus = tStatus;
		}
		public void HighlightTargetCell (CellCoordinates cell, CellRepresentation.CellTargetStatus tStatus)
		{
			CellRepresentation rep;
			if (!_repository.TryGetValue (cell, out rep))
				return;
			if (!_higlightedCells.Contains (rep))
				_higlightedCells.Add (rep);
			rep.CellTargetSelectionStatus = tStatus;
		}
	}
}
