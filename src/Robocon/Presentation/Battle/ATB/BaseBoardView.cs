/*
 * Draws the battle board's per-turn overlay and forwards HUD clicks to the board model.
 * OnAllChecked wipes the previous cell statuses and, unless an action turn is executing, layers
 * highlights in a fixed order: the acting participant and its target, the cells where actions of
 * the current type can happen, the selected destination, the selected skill's effect area, and the
 * candidate targets. OnModelNotChecked only wipes the statuses. The Click methods are the entry
 * points that subclasses wire to HUD events.
 */
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.MVP.Common;
using System;
using System.Linq;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    public abstract class BaseBoardView : SingleEventView<BoardModel>
    {
        protected override bool CheckModel(BoardModel model)
        {
            if (!base.CheckModel(model)) { return false; }

            if (model.IsEmpty) { return false; }

            return true;
        }

        protected override void OnAllChecked(BoardModel model)
        {
            // Clearing first keeps highlights from an earlier update from mixing with the new
            // ones.
            model.CellRepo.CleanPreviousCellStatus();

            // While an action turn is executing, no preview is drawn, so the board keeps only the
            // cleared state.
            if (!model.ExecutingActionTurn)
            {
                HighlightTargets(model);
                PreviewValidActions(model);
                PreviewSelectedAction(model.CurrentTurn.currentAction);
                // Must run after PreviewValidActions, because it reads the SKILL_ACTION marks that
                // call set to choose the selectable effect-area status.
                PreviewSelectedActionEffectArea(model.CurrentTurn.currentAction);
                PreviewValidTargetsByCurrentAction(model);
            }
        }

        protected override void OnModelNotChecked(BoardModel model)
        {
            model.CellRepo.CleanPreviousCellStatus();
        }

        protected void HighlightTargets(BoardModel model)
        {
            var t = model.CurrentTurn;
            SetParticipantHighlight(t.currentParticipant);
            SetParticipantHighlight(t.currentTarget);
        }

        /// <summary>
        /// Team 0 gets the ALLY mark and any other team ID, for example 1, gets ENEMY; a null
        /// participant leaves the board unchanged.
        /// </summary>
        protected void SetParticipantHighlight(IBattleParticipant participant)
        {
            if (participant == null) return;

            var cellCoords = _model.Grid.GetCell(participant.GetRef());
            var status = (participant.TeamID == 0) ? CellRepresentation.CellTargetStatus.ALLY : CellRepresentation.CellTargetStatus.ENEMY;
            _model.CellRepo.HighlightTargetCell(cellCoords, status);
        }

        protected void PreviewValidActions(BoardModel model)
        {
            if (model.CurrentTurn.currentAction == null) return;

            var t = model.CurrentTurn;
            // Distinct collapses actions that share a cell, so each destination is looked up and
            // highlighted once even if several actions end there.
            var validDestinationsByAction = t.scoringBoard.Actions.Select(a => a.GetActionCell()).Distinct();

            foreach (var cell in validDestinationsByAction)
            {
                // Asks the turn's cached lookup for the best action of the current type at this
                // cell that is aimed at the current target; a cell with no such action stays
                // unhighlighted.
                var action = t.GetCellTargetDefaultAction(cell, t.currentTarget.GetRef(), t.currentActionType);
                if (action != null)
                {
                    PreviewAction(action);
                }
            }
        }

        protected void PreviewAction(ITurnAction action)
        {
            if (action == null) return;

            var cell = action.GetActionCell();

            // Wait is drawn as a move, and Attack and both skill types get their own marks; any
            // other type leaves the cell as it is.
            switch (action.Type)
            {
                case TurnActionType.Wait:
                    _model.CellRepo.HighLightCell(cell, CellRepresentation.HighLightStatus.MOVE_ACTION);
                    break;
                case TurnActionType.Attack:
                    _model.CellRepo.HighLightCell(cell, CellRepresentation.HighLightStatus.ATTACK_ACTION);
                    break;
                case TurnActionType.NormalSkill:
                case TurnActionType.SuperSkill:
                    _model.CellRepo.HighLightCell(cell, CellRepresentation.HighLightStatus.SKILL_ACTION);
                    break;
            }
        }

        protected void PreviewSelectedAction(ITurnAction action)
        {
            if (action == null) return;

            FollowPathTurnActionStep followAction = action.GetActionStep<FollowPathTurnActionStep>();
            var pathCells = followAction != null ? followAction.path.cells : null;

            var currentCell = _model.Grid.GetCell(_model.CurrentTurn.currentParticipant.GetRef());

            // The destination is the last path cell, for example the third cell of a three-cell
            // path; with no path step or an empty path, it is the participant's current cell.
            var destination = ((pathCells != null) && pathCells.Length >= 1) ? pathCells.Last() : currentCell;
            _model.CellRepo.HighlightSelectionStatusCell(destination, CellRepresentation.CellSelectionStatus.SELECTED);
        }

        private void PreviewSelectedActionEffectArea(ITurnAction action)
        {
            // Action preview
            var triggerSkillAction = action.GetActionStep<TriggerSkillTurnActionStep>();
            if (triggerSkillAction == null) return;

            // Only normal and super skills draw an area, placing the skill's effect pattern on the
            // board through the step's transform.
            if (triggerSkillAction.skill.Type == SkillType.NormalSkill || triggerSkillAction.skill.Type == SkillType.SuperSkill)
            {
                var effect = triggerSkillAction.transform.Apply(triggerSkillAction.skill.EffectPattern.pattern);
                foreach (var cell in effect.cells)
                {
                    var cellRenderer = _model.CellRepo.Get(cell);
                    if (cellRenderer == null) continue;
                    // Cells already marked as a skill destination become selectable effect cells
                    // and the rest become plain effect cells; cells with no representation are
                    // skipped.
                    if (cellRenderer.CellHighLightStatus == CellRepresentation.HighLightStatus.SKILL_ACTION)
                    {
                        _model.CellRepo.HighLightCell(cell, CellRepresentation.HighLightStatus.SKILL_EFFECT_AREA_SELECTABLE);
                    }
                    else
                    {
                        _model.CellRepo.HighLightCell(cell, CellRepresentation.HighLightStatus.SKILL_EFFECT_AREA);
                    }
                }
            }
        }

        protected void PreviewValidTargetsByCurrentAction(BoardModel model)
        {
            if (model.CurrentTurn == null || model.CurrentTurn.possibleTargetsByCurrentActionType == null) return;

            foreach (var target in model.CurrentTurn.possibleTargetsByCurrentActionType)
            {
                // Null entries are skipped; the current target is marked as the selected candidate
                // and every other entry as a valid one.
                if (target == null)
                    continue;
                else if (target == model.CurrentTurn.currentTarget)
                    _model.CellRepo.HighlightCandidateTargetCell(
                        _model.Grid.GetCell(target.GetRef()),
                        CellRepresentation.TargetByActionCandidateStatus.SELECTED_CANDIDATE);
                else
                    _model.CellRepo.HighlightCandidateTargetCell(
                        _model.Grid.GetCell(target.GetRef()),
                        CellRepresentation.TargetByActionCandidateStatus.VALID_CANDIDATE);
            }

        }

        protected void ClickOnAction(TurnActionType turnActionType)
        {
            // Each Click handler does nothing until a model is bound.
            if (_model == null) return;

            _model.UpdateCurrentActionType(turnActionType);
        }

        protected void ClickOnConfirmAction()
        {
            if (_model == null) return;
            _model.HandleConfirmAction();
        }

        protected void ClickOnAutoButton()
        {
            if (_model == null) return;
            // Flips auto mode on each click: on becomes off and off becomes on.
            _model.AutoModeOn = !_model.AutoModeOn;
        }
    }
}
