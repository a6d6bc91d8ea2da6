/*
 * Wraps a CellRepresentation as an observable model. SetModel subscribes to the cell's OnUpdate
 * and re-raises each change as a model event, and OnDestroy unsubscribes. The model reports itself
 * empty until SetModel runs.
 */
using BridaFen.MVP.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    [Inspect]
	public class CellRepresentationModel : MonoEventModel<CellRepresentationModel>
	{
		CellRepresentation _cell;

		bool emptyModel = true;
		public override bool IsEmpty => emptyModel;

		public CellRepresentationModel ()
		{
		}

        [Inspect]
		public CellRepresentation Cell { get { return _cell; } }
        
		public void SetModel (CellRepresentation cell)
		{
			_cell = cell;
			_cell.OnUpdate += UpdateModel;
			emptyModel = false;
			RaiseEvent (this);
		}

		protected void UpdateModel()
		{
			RaiseEvent (this);
		}
		protected void OnDestroy()
		{
			if (_cell != null)
				_cell.OnUpdate -= UpdateModel;
			_cell = null;
		}
	}
}
