/*
 * Draws a rounded 3D line along the cell path of the current action's follow-path step. CheckModel
 * clears the line on every refresh and stops when there is no current turn or an action turn is
 * executing. Otherwise the path cells become landmark points raised above their cells.
 * AddPointsToSmooth then inserts straight points between landmarks and a quadratic Bezier arc at
 * each interior corner, hands the vertices to the LineRenderer, and the animator is reset.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Battle.ATB {
    public class BoardSelectedActionPath3DView : SingleEventView<BoardModel>
    {
        /// <summary>
        /// Binds the view to the model (the board loader sets it when it builds the board).
        /// </summary>
        public void SetModel(BoardModel model)
        {
            Model = model;
        }

        [SerializeField]
        private UnityEngine.LineRenderer _lineRenderer;

        [SerializeField]
        private Animator _animator;

	    /// <summary>
	    /// Number of evenly spaced points inserted between consecutive landmarks, not counting
	    /// either end.
	    /// </summary>
	    [SerializeField]
		private int straightSteps;

		[SerializeField]
		private Vector3 _baseHeight = new Vector3(0, 1, 0);

		[SerializeField]
		private Vector3 _extraHeight = new Vector3(0, 2, 0);

		/// <summary>
		/// Distance from a corner, along each adjoining segment, where that corner's arc control
		/// ends sit.
		/// </summary>
		[SerializeField]
		private float curveArcLength = 1f;

		/// <summary>
		/// Samples per corner arc; with 10, t runs 0, 0.1 … 0.9.
		/// </summary>
		[SerializeField]
		private int radiusSteps = 10;

		[SerializeField]
		private Vector3[] landmarkPoints;

		protected override bool CheckModel(BoardModel model)
		{
			this.ClearPath();
			if (model == null || model.CurrentTurn == null || model.ExecutingActionTurn)
				return false;

			return true;
		}

		protected override void OnAllChecked(BoardModel model)
		{
			this.ShowPathGuide(model.CurrentTurn.currentAction);
		}

		private void ShowPathGuide(ITurnActionStep action)
		{
			// Actions without a follow-path step, or without cells, leave the line cleared.
			var followPathActionStep = action.GetActionStep<FollowPathTurnActionStep>();
			var cellPath = followPathActionStep != null ? followPathActionStep.path.cells : null;
			if (cellPath != null)
			{
				this.DrawPath(cellPath);
			}
		}

		private void DrawPath(IEnumerable<CellCoordinates> cellPath)
		{
			List<Vector3> landmarkLine = new List<Vector3>();

			CellCoordinates[] coordinates = cellPath.ToArray();
			foreach (CellCoordinates coord in coordinates)
			{
				CellRepresentation cellRepresentation = this._model.CellRepo.Get(coord);

				// Ground and pit cells sit at _baseHeight, and low obstacles are raised by
				// _extraHeight as well. Any other cell type adds no point, so the line runs
				// straight past it.
				if (cellRepresentation.CellType == CellType.Ground || cellRepresentation.CellType == CellType.Pit)
				{
					Vector3 landmarkPos = Model.Grid.GetCellPosition (coord, Model.CellSize);
					landmarkLine.Add (landmarkPos + _baseHeight);
				} 
				else if (cellRepresentation.CellType == CellType.LowObstacle)
				{
					//move up a bit, don't show unpathable location
					Vector3 landmarkPos = Model.Grid.GetCellPosition (coord, Model.CellSize);
					landmarkPos = landmarkPos + _extraHeight;
					landmarkLine.Add (landmarkPos + _baseHeight);
				}
					
			}

			// Stored in a field because AddPointsToSmooth and CalculateRadiusSteps both read
			// landmarkPoints.
			landmarkPoints = landmarkLine.ToArray ();

			AddPointsToSmooth(this._lineRenderer);

			this._animator.SetTrigger("Reset");
		}

		public void AddPointsToSmooth(LineRenderer lRenderer)
		{
			List<Vector3> pList = new List<Vector3>();

			for(int i = 0; i < landmarkPoints.Length; i++)
			{
				if(i == 0)		//first vert
				{
					pList.Add(landmarkPoints[i]);
				}
				else if(i == landmarkPoints.Length - 1)		//last vert
				{
					// With straightSteps 3, points fall at 1/4, 2/4 and 3/4 of the way from the
					// previous landmark.
					for(int s = 0; s < straightSteps; s++)
					{
						pList.Add(Vector3.Lerp(landmarkPoints[i - 1], landmarkPoints[i],
											   (s + 1) / (float)(straightSteps + 1)));
					}
					pList.Add(landmarkPoints[i]);
				}
				else		//interior verts
				{
					//first round out the vertex form and next and loc verts
					for(int s = 0; s < straightSteps; s++)
					{
						pList.Add(Vector3.Lerp(landmarkPoints[i - 1], landmarkPoints[i], 
											   (s + 1) / (float)(straightSteps + 1)));
					}

					//calculate the bezier steps interior to the verts
					Vector3[] radiusBezierSteps = this.CalculateRadiusSteps(i);
					foreach(Vector3 point in radiusBezierSteps)
					{
						pList.Add(point);								
					}
				}
			}
			
			_lineRenderer.SetVertexCount(pList.Count);

			_lineRenderer.SetPositions(pList.ToArray());	

		}

		private Vector3[] CalculateRadiusSteps(int vertIndex)
		{
			Vector3 prev = landmarkPoints[vertIndex - 1];
			Vector3 cur = landmarkPoints[vertIndex];		
			Vector3 next = landmarkPoints[vertIndex + 1];

			// ctop points from next toward cur, so subtracting it moves toward next. Each control
			// end lies curveArcLength from cur on its own segment, and if two landmarks coincide,
			// Normalize gives zero and that end collapses onto cur.
			Vector3 ptoc = cur - prev;
			Vector3 ctop = cur - next;

			ptoc.Normalize();
			ctop.Normalize();

			Vector3 firstCurvePoint = cur - Vector3.Scale(ptoc, new Vector3(curveArcLength, curveArcLength, curveArcLength));
			Vector3 secondCurvePoint = cur - Vector3.Scale(ctop, new Vector3(curveArcLength, curveArcLength, curveArcLength));

			List<Vector3> bezierSteps = new List<Vector3>();

			for (int s = 0; s < radiusSteps; s++)
			{
				bezierSteps.Add(this.QuadraticBezierPlot(s / (float)radiusSteps, 
					new Vector3[] { firstCurvePoint, cur, secondCurvePoint }));
			}
			
			return bezierSteps.ToArray();
		}

		/// <summary>
		/// At t 0.5 the weights are 0.25, 0.5 and 0.25, so the point is a quarter of each end plus
		/// half of the corner.
		/// </summary>
		private Vector3 QuadraticBezierPlot(float t, Vector3[] points)
		{
			Vector3 tPoint = new Vector3();
			//this is the standard formula for the bezier curve without the cubic
			//basically providing this a series of points and an interval will give the location
			tPoint.x = (1f - t) * (1f - t) * points[0].x + 2 * (1 - t) * t * points[1].x + t * t * points[2].x;
			tPoint.y = (1f - t) * (1f - t) * points[0].y + 2 * (1 - t) * t * points[1].y + t * t * points[2].y;
			tPoint.z = (1f - t) * (1f - t) * points[0].z + 2 * (1 - t) * t * points[1].z + t * t * points[2].z;

			return tPoint;
		}

		private void ClearPath()
		{
			_lineRenderer.SetVertexCount(0);
		}
    }
}
