/*
 * Holds the display state of one grid cell as four independent statuses: action candidate, ally or
 * enemy target, highlight kind and selection. It also keeps the cell's coordinates and grid, so
 * occupancy and cell type are read live from the grid rather than stored. Each status setter
 * raises OnUpdate only when the value actually changes, while ClearStatus resets all four and
 * always raises it once. Models subscribe to OnUpdate to redraw the cell.
 */
using System;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;

namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    [Inspect]
	public class CellRepresentation
	{
		public enum CellSelectionStatus
		{
			UNSELECTED,
			SELECTED
		}
		public enum TargetByActionCandidateStatus
		{
			NONE,
			VALID_CANDIDATE,
			SELECTED_CANDIDATE,
		}
		public enum CellTargetStatus
		{
			NONE,
			ALLY,
			ENEMY
		}
		public enum HighLightStatus
		{
			NONE,
			MOVE_ACTION,
			ATTACK_ACTION,
			SKILL_ACTION,
			SKILL_EFFECT_AREA,
			SKILL_EFFECT_AREA_SELECTABLE,
		}

		CellCoordinates _cellCoordinates;
		IGrid _grid;
		TargetByActionCandidateStatus _cellActionCandidateStatus;
		CellTargetStatus _cellTargetSelectionStatus;
		HighLightStatus _cellHighLightStatus;
		CellSelectionStatus _cellSelectionStatus;
		public Action OnUpdate;
		public CellRepresentation(CellCoordinates coordinates, IGrid grid)
		{
			_cellCoordinates = coordinates;
			_grid = grid;
			// No one can have subscribed to OnUpdate yet, so this call only sets the defaults.
			ClearStatus();
		}

		public void ClearStatus ()
		{
			_cellActionCandidateStatus = TargetByActionCandidateStatus.NONE;
			_cellTargetSelectionStatus = CellTargetStatus.NONE;
			_cellHighLightStatus = HighLightStatus.NONE;
			_cellSelectionStatus = CellSelectionStatus.UNSELECTED;
			// Unlike the setters, this fires even when every status was already at its default.
			if (OnUpdate != null)
				OnUpdate();
		}

        [Inspect]
		public bool IsOccupied
		{
			// A null grid counts as unoccupied; otherwise any occupant other than
			// ParticipantRef.Null counts.
			get { return _grid != null && _grid.GetCellOccupant(_cellCoordinates) != ParticipantRef.Null; }
		}
        [Inspect]
		public CellCoordinates Coordinates { get { return _cellCoordinates; } }
        [Inspect]
		public CellType CellType { get { return _grid.GetCellType(_cellCoordinates); } }
        [Inspect]
		public TargetByActionCandidateStatus CellActionCandidateStatus
		{
			get { return _cellActionCandidateStatus; }
            set
            {
                // The equality check keeps repeated assignments of the same status from triggering
                // redraws.
                if (value != _cellActionCandidateStatus)
                {
                    _cellActionCandidateStatus = value;
                    if (OnUpdate != null)
                        OnUpdate();
                }
            }
		}
        [Inspect]
		public CellTargetStatus CellTargetSelectionStatus
		{
			get { return _cellTargetSelectionStatus; }
            set
            {
                if (value != _cellTargetSelectionStatus)
                {
                    _cellTargetSelectionStatus = value;
                    if (OnUpdate != null)
                        OnUpdate();
                }
            }
		}
        [Inspect]
		public HighLightStatus CellHighLightStatus
		{
			get { return _cellHighLightStatus; }
            set
            {
                if (value != _cellHighLightStatus)
                {
                    _cellHighLightStatus = value;
                    if (OnUpdate != null)
                        OnUpdate();
                }
            }
		}
        [Inspect]
		public CellSelectionStatus SelectionStatus
		{
			get { return _cellSelectionStatus; }
            set
            {
                if (value != _cellSelectionStatus)
                {
                    _cellSelectionStatus = value;
                    if (OnUpdate != null)
                        OnUpdate();
                }
            }
		}
	}
}
