/*
 * Holds the state of the turn being planned and answers which action is best for a given action
 * type, target or cell. Each query filters the scoring board's actions and asks the board for the
 * best one under scoringStrategy. It then stores the answer, null included, in one of three
 * caches, so repeated queries with the same key skip the board. TurnActionType.None means no type
 * filter. Dispose clears all caches and disposes the scoring board.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BridaFen.Robocon.Presentation.Battle;

using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB.AI;

namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    [Inspect]
    public class TurnModel : IDisposable
    {
        public ITurnObject turn;

        [Inspect]
        public ScoringStrategy scoringStrategy;

        [Inspect]
        public IScoringBoard scoringBoard;

        /// <summary>
        /// Actions available this turn, grouped by type; the HUD action buttons check its keys.
        /// </summary>
        public Dictionary<TurnActionType, HashSet<ITurnAction>> actions;
        public TurnActionType currentActionType;
        public IBattleParticipant currentParticipant;
        public IBattleParticipant currentTarget;
        /// <summary>
        /// Participants that the current action type may target; the board view skips any null
        /// entries.
        /// </summary>
        public IEnumerable<IBattleParticipant> possibleTargetsByCurrentActionType;
        public ITurnAction currentAction;

        private readonly Dictionary<TurnActionType, ITurnAction> _defaultActions = new Dictionary<TurnActionType, ITurnAction>();
        private readonly Dictionary<KeyValuePair<ParticipantRef, TurnActionType>, ITurnAction> _targetDefaultActions = new Dictionary<KeyValuePair<ParticipantRef, TurnActionType>, ITurnAction>();

        /// <summary>
        /// The key is ((cell, target), type); for example, (c, Null, Attack) and (c, r, Attack) are
        /// cached separately even when they resolve to the same action.
        /// </summary>
        private readonly Dictionary<KeyValuePair<KeyValuePair<CellCoordinates, ParticipantRef>, TurnActionType>, ITurnAction> _cellTargetDefaultActions
            = new Dictionary<KeyValuePair<KeyValuePair<CellCoordinates, ParticipantRef>, TurnActionType>, ITurnAction>();

        public void Dispose()
        {
            _defaultActions.Clear();
            _targetDefaultActions.Clear();
            _cellTargetDefaultActions.Clear();

            if(scoringBoard != null)
            {
                scoringBoard.Dispose();
                scoringBoard = null;
            }
        }

        public ITurnAction GetDefaultAction(TurnActionType type = TurnActionType.None)
        {
            // A stored null counts as a hit, so a type with no matching action is not searched
            // again until Dispose.
            if (!_defaultActions.TryGetValue(type, out ITurnAction action))
            {
                if (type == TurnActionType.None)
                {
                    action = scoringBoard.GetBestAction(scoringStrategy, null);
                }
                else
                {
                    action = scoringBoard.GetBestAction(scoringStrategy, (a) => a.Type == type);
                }

                // Cached values persist until Dispose, so changing scoringStrategy later doesn't
                // alter the answers for keys already asked.
                _defaultActions.Add(type, action);
            }

            return action;
        }

        public ITurnAction GetTargetDefaultAction(ParticipantRef target, TurnActionType type = TurnActionType.None)
        {
            var key = new KeyValuePair<ParticipantRef, TurnActionType>(target, type);
            if (!_targetDefaultActions.TryGetValue(key, out ITurnAction action))
            {
                // Here a Null target is compared literally, unlike the cell lookup below, where
                // Null means any target.
                action = type == TurnActionType.None
                    ? scoringBoard.GetBestAction(scoringStrategy, (a) => a.GetActionTarget() == target)
                    : scoringBoard.GetBestAction(scoringStrategy, (a) => a.Type == type && a.GetActionTarget() == target);

                _targetDefaultActions.Add(key, action);
            }

            return action;
        }

        public ITurnAction GetCellTargetDefaultAction(CellCoordinates cell, TurnActionType type = TurnActionType.None)
        {
            // Passes ParticipantRef.Null so that any target on the cell qualifies.
            return GetCellTargetDefaultAction(cell, ParticipantRef.Null, type);
        }

        public ITurnAction GetCellTargetDefaultAction(CellCoordinates cell, ParticipantRef target, TurnActionType type = TurnActionType.None)
        {
            var key = new KeyValuePair<KeyValuePair<CellCoordinates, ParticipantRef>, TurnActionType>(
                new KeyValuePair<CellCoordinates, ParticipantRef>(cell, target),
                type);

            if (!_cellTargetDefaultActions.TryGetValue(key, out ITurnAction action))
            {
                if (type == TurnActionType.None)
                {
                    // With a Null target, this picks the best action at the cell whatever its
                    // target; otherwise the action must also hit that target.
                    action = (target == ParticipantRef.Null)
                        ? scoringBoard.GetBestAction(scoringStrategy, (a) => a.GetActionCell() == cell)
                        : scoringBoard.GetBestAction(scoringStrategy, (a) => a.GetActionCell() == cell && a.GetActionTarget() == target);
                }
                else
                {
                    // With a type given, a Null target likewise matches any target on that cell.
                    action = (target == ParticipantRef.Null)
                        ? scoringBoard.GetBestAction(scoringStrategy, (a) => a.Type == type && a.GetActionCell() == cell)
                        : scoringBoard.GetBestAction(scoringStrategy,
                            (a) => a.Type == type && a.GetActionCell() == cell && a.GetActionTarget() == target);
                }

                _cellTargetDefaultActions.Add(key, action);
            }

            return action;
        }
    }
}
