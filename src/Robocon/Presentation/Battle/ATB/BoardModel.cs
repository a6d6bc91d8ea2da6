/*
 * Connects a battle simulation's turn controller to the board UI. SetModel stores the
 * collaborators and subscribes to the controller's turn-begin, execution-begin and turn-end
 * events. When a turn begins for a player-controlled ally, it builds a TurnModel holding the valid
 * actions grouped by type and a scoring board, then preselects a suggested action. Input on
 * participants, cells or action types swaps the current action through the TurnModel's
 * default-action lookups, and HandleConfirmAction completes the turn with it. Each state change
 * ends with RaiseEvent(this) so views redraw, and SetModel must run first because almost every
 * member reads _simulation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.ATB.AI;
using BridaFen.Robocon.Domain.Battle.Skills;
using UnityEngine;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    [Inspect]
	public class BoardModel : MonoEventModel<BoardModel>
	{
		//IBattleSimulation property
		IBattleSimulation _simulation;
		public IGrid Grid => _simulation.Grid;
		public IBattleSimulation Simulation => _simulation;
		public TurnController TurnController => _simulation.TurnController;
		public event System.Action TurnEnded;
		public ITurnActionFactory TurnActionFactory { get; private set; }
		public IScoringStrategyRepository ScoringStrategyRepository { get; private set; }
		public CellRepresentationRepository CellRepo { get; private set; }
        [Inspect]
		public TurnModel CurrentTurn
		{
			get { return _currentTurn; }
			// Replacing the TurnModel, including with null, disposes the previous one; assigning
			// the same instance does nothing.
			private set { 
				if (_currentTurn != value && _currentTurn != null)
					_currentTurn.Dispose ();
				_currentTurn = value;
			}
		}
		TurnModel _currentTurn;
		IScoringBoardFactory _scoringBoardFactory;

		/// <summary>
		/// Remembers the action that was current before a target with no usable action cleared it,
		/// so a later click on the actor or on that action's cell can restore it; SetCurrentAction
		/// resets it to null.
		/// </summary>
		ITurnAction _lastValidAction = null;

		/// <summary>
		/// False when there is no controller or no active turn, not only when the active turn is
		/// idle.
		/// </summary>
		public bool ExecutingActionTurn => (TurnController != null && TurnController.ActiveTurn != null && TurnController.ActiveTurn.IsExecuting);

		[SerializeField]
		float _cellSize = 0.0f;
		public float CellSize { get {return _cellSize;} private set { _cellSize = value; } }
		/// <summary>
		/// Twice the grid extent, e.g. an extent of 5 gives 10.
		/// </summary>
		public float BoardDiagonalSize => Grid.Extent * 2;

		/// <summary>
		/// The board counts as empty whenever no player-controlled turn is being shown.
		/// </summary>
		public override bool IsEmpty => CurrentTurn == null;
		/// <summary>
		/// Reads CurrentTurn directly, so callers need !IsEmpty first.
		/// </summary>
		public bool IsCurrentTurnInteractable => 
			(CurrentTurn.currentAction != null && !DiscardActionForCurrentTurn ());

		bool _autoModeOn = false;
        /// <summary>
        /// Setting the same value returns without touching the AI components or raising
        /// AutoChanged.
        /// </summary>
        public bool AutoModeOn
        {
            get { return _autoModeOn; }
            set
            {
                if (_autoModeOn == value)
                {
                    return;
                }

                _autoModeOn = value;
                // Each ally is expected to carry an IATBAIComponent, since IsOn is set on the
                // result without a null check.
                foreach (var ally in _simulation.GetTeam(TeamID.Ally))
                {
                    var ai = ally.GetComponent<IATBAIComponent>();
                    ai.IsOn = _autoModeOn;
                }

                if (AutoChanged != null)
                {
                    AutoChanged();
                }
            }
        }
        public System.Action AutoChanged;

		public void SetModel(IBattleSimulation simulation, ITurnActionFactory turnActionFactory, IScoringStrategyRepository strategyRepo, IScoringBoardFactory scoringBoardFactory, CellRepresentationRepository cellRepo)
		{
			_simulation = simulation;
			TurnActionFactory = turnActionFactory;
			ScoringStrategyRepository = strategyRepo;
			_scoringBoardFactory = scoringBoardFactory;
			CellRepo = cellRepo;
			// TurnController is read through the simulation assigned just above, so that
			// assignment must come first; OnDestroy removes these three handlers.
			TurnController.TurnBegan += HandleTurnBegan;
			TurnController.TurnActionExecutionBegan += ActionExecutionBegan;
			TurnController.TurnEnded += HandleTurnEnd;
			// Starts with no TurnModel, disposing any earlier one, so the view shows nothing until
			// a turn begins.
			CurrentTurn = null;
			RaiseEvent(this);
		}
		/// <summary>
		/// When a turn starts executing without a TurnModel (an AI-controlled or invalid turn),
		/// builds a display-only model from the executing action so the view can show who acts and
		/// on whom; an existing player TurnModel is kept.
		/// </summary>
		void ActionExecutionBegan(ITurnObject turn, ITurnAction action)
		{
			if (CurrentTurn == null)
			{
				CurrentTurn = new TurnModel();
				CurrentTurn.currentParticipant = turn.Participant;
				CurrentTurn.currentTarget = GetTarget(action);
				if (action == null)
				{
					CurrentTurn.currentActionType = TurnActionType.None;
				}
				else
				{
					CurrentTurn.currentAction = action;
					CurrentTurn.currentActionType = action.Type;
					// This scoring board covers only the single executing action.
					CurrentTurn.scoringBoard = _scoringBoardFactory.Create (new [] { action });
				}
			}
			RaiseEvent(this);
		}
		void HandleTurnBegan(ITurnObject turn)
		{
			// Enemy, charmed, stunned or auto-controlled turns get no TurnModel, which hides the
			// player UI.
			if (!IsValidTurn(turn))
			{
				CurrentTurn = null;
				return;
			}
			IATBAIComponent participanAI;
			ScoringStrategy scoringStrategy;
			IEnumerable<ITurnAction> actions;
			IScoringBoard scoringBoard;
			Dictionary<TurnActionType, HashSet<ITurnAction>> turnActions;
			// If any step fails, the turn is completed with a null action and no TurnModel is left
			// behind.
			try
			{
				participanAI = turn.Participant.GetComponent<IATBAIComponent> ();
				scoringStrategy = ScoringStrategyRepository.GetOrDefault (participanAI.ScoringStrategy);
				actions = TurnActionFactory.CreateValidActions (
					turn, 
					TurnActionType.SuperSkill,
					TurnActionType.NormalSkill,
					TurnActionType.Attack,
					TurnActionType.Wait);

				scoringBoard = _scoringBoardFactory.Create (actions);
				// Groups actions into one set per type, e.g. two attacks and one wait give
				// {Attack: {a1, a2}, Wait: {w}}; SetCurrentAction later indexes this by
				// action.Type.
				turnActions = actions.GroupBy (a => a.Type).ToDictionary (g => g.Key, g => new HashSet<ITurnAction> (g));
				CurrentTurn = new TurnModel () {
					turn = turn,
					currentParticipant = turn.Participant,
					scoringStrategy = scoringStrategy,
					scoringBoard = scoringBoard,
					actions = turnActions
				};
			}
			catch (Exception)
			{
				turn.Complete(null);
				CurrentTurn = null;
				return;
			}
			// The suggestion considers only Wait and Attack actions, so skills are never
			// preselected.
			var action = CurrentTurn.scoringBoard.GetBestAction(CurrentTurn.scoringStrategy, a => a.Type == TurnActionType.Wait || a.Type == TurnActionType.Attack);
			SetCurrentAction(action);
			RaiseEvent(this);
		}
		void HandleTurnEnd(ITurnObject turn)
		{
			CurrentTurn = null;
			// Highlights from the finished turn are reset before listeners hear of the turn end.
			CellRepo.CleanPreviousCellStatus ();
			if (TurnEnded != null)
				TurnEnded();
			RaiseEvent(this);
		}
		IBattleParticipant GetTarget(ITurnAction action)
		{
			var position = action.GetActionTarget ();
			return GetParticipant (position);
		}
		/// <summary>
		/// True only for an ally that is neither charmed nor stunned and whose AI component is
		/// absent or switched off.
		/// </summary>
		static bool IsValidTurn(ITurnObject turn)
		{
			if (turn.Participant.TeamID != TeamID.Ally || 
				turn.Participant.IsCharmed() || 
				turn.Participant.IsStunned())
				return false;
			var ai = turn.Participant.GetComponent<IATBAIComponent> ();
			if (ai != null && ai.IsOn)
				return false;
			return true;
		}
		/// <summary>
		/// Input is ignored when there is no TurnModel, no active turn, the active turn is already
		/// executing, or the turn stopped being valid (for example after auto mode is switched on
		/// mid-turn).
		/// </summary>
		bool DiscardActionForCurrentTurn()
		{
			if (CurrentTurn == null)
				return true;
			if (TurnController.ActiveTurn == null || TurnController.ActiveTurn.IsExecuting)
				return true;
			if (!IsValidTurn (CurrentTurn.turn))
				return true;
			return false;
		}
		public void HandleConfirmAction()
		{
			ExecuteCurrentAction ();
		}
		void ExecuteCurrentAction()
		{
			if (DiscardActionForCurrentTurn ())
				return;

			// Hands the chosen action to the turn, which may be null if no target had a usable
			// action.
			CurrentTurn.turn.Complete(CurrentTurn.currentAction);
		}
		public IBattleParticipant GetParticipant(ParticipantRef participantRef)
		{
			return _simulation.GetParticipant(participantRef);
		}
		public void HandleUserInput(ParticipantRef participantRef, bool disallowActionFallback = false)
		{
			var participant = GetParticipant(participantRef);
			UpdateCurrentTarget(participant, disallowActionFallback);
		}
		//by this time, cell had already been confirmed valid cell to interact
		public void HandleUserInput(CellCoordinates cell)
		{
			// The coroutine contains only yield break, so it finishes inside this StartCoroutine
			// call.
			StartCoroutine(HandleUserInputCR(cell));
		}
		IEnumerator HandleUserInputCR(CellCoordinates cell)
		{
			if (DiscardActionForCurrentTurn ())
				yield break;
			var cellController = CellRepo.Get (cell);
			if (cellController == null)
				yield break;
			var newTarget = GetParticipant(Grid.GetCellOccupant(cell));
			//if cell now is occupied by a participant 
			//and this function is being called right after we set the action(calculate suggested action)
			//then make sure said participant is affected by that 'suggested action', if it is hitted not revalidated action
			if (_lastValidAction != null && newTarget == CurrentTurn.currentParticipant)
			{
				CurrentTurn.currentAction = _lastValidAction;
				CurrentTurn.currentActionType = _lastValidAction.Type;
			}
			// Clicking an empty cell or the actor's own cell is treated as choosing a cell; any
			// other occupant becomes the new target.
			if (newTarget == null || newTarget == CurrentTurn.currentParticipant)
			{
				UpdateCurrentCell(cell);
				yield break;
			}
			UpdateCurrentTarget(newTarget);
		}

		/// <summary>
		/// Clicking the cell of the current action re-applies a saved _lastValidAction if there is
		/// one. Otherwise it asks the TurnModel for a default action of the current type aimed at
		/// that cell, and leaves the state untouched when none exists.
		/// </summary>
		void UpdateCurrentCell(CellCoordinates cell)
		{
			if (CurrentTurn.currentAction == null)
				return;
			if (cell.Equals(CurrentTurn.currentAction.GetActionCell()))
			{
				//we need to force to set current action, whether or not it was already being set
				if (_lastValidAction != null)
				{
					SetCurrentAction(_lastValidAction);
					RaiseEvent(this);
				}
				return;
			}
			// With no current target (a move), GetRef gives ParticipantRef.Null: a targetless action.
			var cellTargetAction = CurrentTurn.GetCellTargetDefaultAction(cell, 
				CurrentTurn.currentTarget.GetRef(),
				CurrentTurn.currentActionType);
			if (cellTargetAction == null)
				return;
			SetCurrentAction(cellTargetAction);
			RaiseEvent(this);
		}
		/// <summary>
		/// Looks for a default action against the new target of the current type, then of any type.
		/// If neither exists, the old action is saved in _lastValidAction and the selection is
		/// cleared while the new target is still shown.
		/// </summary>
		void UpdateCurrentTarget(IBattleParticipant newTarget, bool disallowActionFallback = false)
		{
			if (DiscardActionForCurrentTurn ())
				return;

			// Reference comparison: reselecting the current target is a no-op.
			if (CurrentTurn.currentTarget == newTarget)
				return;

		    var targetRef = newTarget.GetRef();
			var action = CurrentTurn.GetTargetDefaultAction(
				targetRef,
				CurrentTurn.currentActionType)
				?? CurrentTurn.GetTargetDefaultAction(
					targetRef,
				    TurnActionType.None);
			if (action == null)
			{
				// The ?? keeps an earlier saved action when the current one is already null, e.g.
				// two targets in a row without a usable action keep the first saved action.
				_lastValidAction = CurrentTurn.currentAction ?? _lastValidAction;

				CurrentTurn.currentAction = null;
				CurrentTurn.currentActionType = TurnActionType.None;
				CurrentTurn.currentTarget = newTarget;
				CurrentTurn.possibleTargetsByCurrentActionType = null;
				RaiseEvent(this);
				return;
			}

			// For example, if the current type is Attack and the target only allows NormalSkill,
			// the flag makes this input do nothing.
			if (disallowActionFallback && action.Type != CurrentTurn.currentActionType)
			{
				return;
			}

			SetCurrentAction(action);
			RaiseEvent(this);
		}
		public void UpdateCurrentActionType(TurnActionType newActionType)
		{
			if (DiscardActionForCurrentTurn ())
				return;

			if (newActionType == CurrentTurn.currentActionType)
				return;
			// If the TurnModel has no action of the requested type, the selection stays as it was.
			var defaultAction = CurrentTurn.GetDefaultAction(newActionType);
			if (defaultAction == null)
				return;

			SetCurrentAction(defaultAction);
			RaiseEvent(this);
		}
		/// <summary>
		/// Clears _lastValidAction and derives the action type, the target and the distinct targets
		/// of every action of the same type. A null action gives the default type, no target and an
		/// empty target list.
		/// </summary>
		void SetCurrentAction(ITurnAction action)
		{
			_lastValidAction = null;
			CurrentTurn.currentAction = action;
			CurrentTurn.currentActionType = action?.Type ?? default(TurnActionType);
			CurrentTurn.currentTarget = action == null ? null : GetTarget (action);
			// The query is deferred, so GetTarget runs each time it is enumerated; action.Type
			// must be a key in actions. Attack actions aimed at A, A and B yield {A, B}, and
			// actions with no participant target are dropped.
			CurrentTurn.possibleTargetsByCurrentActionType = action == null ? (IEnumerable<IBattleParticipant>)new IBattleParticipant [0] : CurrentTurn.actions [action.Type]
				.Select(a => GetTarget(a))
				.Where(t => t != null)
				.Distinct();
		}
		public void OnDestroy()
		{
			if (TurnController != null)
			{
				TurnController.TurnBegan -= HandleTurnBegan;
				TurnController.TurnEnded -= HandleTurnEnd;
				TurnController.TurnActionExecutionBegan -= ActionExecutionBegan;
			}
            // PlayerPrefs.Save writes pending preferences to disk when the board is destroyed.
            PlayerPrefs.Save();
        }
	}
}
