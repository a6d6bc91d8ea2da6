using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    /// <summary>
    /// Gauge-based turn order. Each participant's gauge fills at the pace of its agility; the first
    /// to fill it takes a turn. A turn goes through PreTurnBegan (its handlers call back when they
    /// are done), TurnBegan, the wait for Complete, the execution of the chosen action
    /// (TurnActionExecutionBegan), TurnEnded and PostTurnEnded (called back again). The action's
    /// cost is then taken from the gauge. Gauges wait while a turn runs, and time between turns is
    /// skipped, so the next turn begins at once.
    /// </summary>
    public class TurnController
    {
        private enum Phase
        {
            Idle,
            PreTurn,
            Active,
            Executing,
            PostTurn
        }

        /// <summary>
        /// Phase changes made in one Tick at most; bounds a run of turns that end at once.
        /// </summary>
        private const int MaxStepsPerTick = 8;

        private readonly IBattleSimulation _simulation;
        private readonly List<TurnObject> _turns;
        private int _registrationCount;
        private int _turnNumber;

        private Phase _phase;
        private TurnObject _active;
        private IEnumerator _execution;
        private bool _executionStarted;
        private bool _postTurnInvoked;
        /// <summary>
        /// Handler callbacks still awaited, and the token they belong to, so a late callback of an
        /// earlier phase is ignored.
        /// </summary>
        private int _pendingCallbacks;
        private int _callbackToken;

        public TurnController(IBattleSimulation simulation)
        {
            _simulation = simulation;
            _turns = new List<TurnObject>();
            SortedTurns = new List<TurnObject>();
        }

        /// <summary>
        /// Raised before a turn begins; every handler must call the callback, and the turn begins
        /// when all have.
        /// </summary>
        public event Action<ITurnObject, Action> PreTurnBegan;

        public event Action<ITurnObject> TurnBegan;

        /// <summary>
        /// Raised when the completed turn's action starts; the action is null for a turn completed
        /// without one.
        /// </summary>
        public event Action<ITurnObject, ITurnAction> TurnActionExecutionBegan;

        public event Action<ITurnObject> TurnEnded;

        /// <summary>
        /// Raised after a turn ended; every handler must call the callback, and the next turn
        /// waits for all of them.
        /// </summary>
        public event Action<ITurnObject, Action> PostTurnEnded;

        /// <summary>
        /// The turn being run, from PreTurnBegan to the end of PostTurnEnded; null between turns.
        /// </summary>
        public ITurnObject ActiveTurn { get { return _active; } }

        /// <summary>
        /// The registered turns of living participants, the active one first, then in the order
        /// they will come.
        /// </summary>
        public List<TurnObject> SortedTurns { get; private set; }

        /// <summary>
        /// Adds the participant to the turn order with an empty or partly filled gauge. A
        /// participant registered before is replaced.
        /// </summary>
        public ITurnObject Register(IBattleParticipant participant, float maxGauge, float gauge)
        {
            if (participant == null)
                throw new ArgumentNullException("participant");

            Unregister(participant);
            var turn = new TurnObject(this, participant, maxGauge, gauge, _registrationCount++);
            _turns.Add(turn);
            RefreshSortedTurns();
            return turn;
        }

        /// <summary>
        /// Takes the participant out of the turn order; a turn of it that is running is cut short.
        /// Nothing happens for a participant that is not registered.
        /// </summary>
        public void Unregister(IBattleParticipant participant)
        {
            var turn = _turns.FirstOrDefault(t => t.Participant == participant);
            if (turn == null)
                return;

            _turns.Remove(turn);
            turn.IsCancelled = true;
            RefreshSortedTurns();
        }

        /// <summary>
        /// Moves the turn order on; called once per frame of battle.
        /// </summary>
        public void Tick()
        {
            for (int i = 0; i < MaxStepsPerTick; i++)
            {
                if (!Step())
                    break;
            }
        }

        /// <summary>
        /// Ends the active turn with the action; called through ITurnObject.Complete. A call for
        /// another turn, or a second call, is ignored.
        /// </summary>
        internal void Complete(TurnObject turn, ITurnAction action)
        {
            if (turn != _active || _phase != Phase.Active || !turn.IsActive || turn.IsExecuting)
                return;

            turn.Action = action;
            turn.IsExecuting = true;
            // A turn without an action costs the whole gauge.
            float cost = action != null ? action.Cost : turn.MaxGauge;
            turn.Gauge = Math.Max(0f, turn.Gauge - cost);
            _executionStarted = false;
            _execution = null;
            _phase = Phase.Executing;
        }

        /// <summary>
        /// Does one change of phase; false when the turn order has to wait.
        /// </summary>
        private bool Step()
        {
            switch (_phase)
            {
                case Phase.Idle:
                    return StartNextTurn();

                case Phase.PreTurn:
                    if (_active.IsCancelled)
                        return FinishTurn();
                    if (_pendingCallbacks > 0)
                        return false;
                    BeginTurn();
                    return true;

                case Phase.Active:
                    if (_active.IsCancelled)
                        return FinishTurn();
                    if (_active.Participant.IsDead)
                        Complete(_active, null);
                    return _phase != Phase.Active;

                case Phase.Executing:
                    return StepExecution();

                case Phase.PostTurn:
                    if (!_postTurnInvoked)
                    {
                        _postTurnInvoked = true;
                        InvokeWithCallbacks(PostTurnEnded, _active);
                    }
                    if (_pendingCallbacks > 0)
                        return false;
                    _active = null;
                    _phase = Phase.Idle;
                    RefreshSortedTurns();
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Picks the next turn, filling the gauges until one is full when none is.
        /// </summary>
        private bool StartNextTurn()
        {
            var candidates = _turns.Where(t => !t.Participant.IsDead && !t.Participant.IsDying).ToList();
            if (candidates.Count == 0)
                return false;

            if (!candidates.Any(t => t.IsReady))
            {
                var first = candidates.OrderBy(t => t.TimeToReady).ThenBy(t => t.Order).First();
                float elapsed = first.TimeToReady;
                foreach (var turn in candidates)
                    turn.Gauge = Math.Min(turn.MaxGauge, turn.Gauge + turn.Speed * elapsed);
                first.Gauge = first.MaxGauge;
            }

            var next = candidates.Where(t => t.IsReady).OrderByDescending(t => t.Gauge).ThenBy(t => t.Order).First();
            _active = next;
            _phase = Phase.PreTurn;
            RefreshSortedTurns();
            InvokeWithCallbacks(PreTurnBegan, next);
            return true;
        }

        private void BeginTurn()
        {
            var turn = _active;
            _phase = Phase.Active;
            turn.Action = null;
            turn.LastTurnNumber = ++_turnNumber;
            turn.IsActive = true;
            turn.RaiseBegan();
            if (TurnBegan != null)
                TurnBegan(turn);
        }

        /// <summary>
        /// Runs one step of the action; the turn ends when the action is done or fails.
        /// </summary>
        private bool StepExecution()
        {
            var turn = _active;
            bool running;
            try
            {
                if (!_executionStarted)
                {
                    _executionStarted = true;
                    if (TurnActionExecutionBegan != null)
                        TurnActionExecutionBegan(turn, turn.Action);
                    _execution = turn.Action != null ? turn.Action.Execute(_simulation) : null;
                }
                running = _execution != null && _execution.MoveNext();
            }
            catch (Exception)
            {
                running = false;
            }

            if (running)
                return false;

            return FinishTurn();
        }

        /// <summary>
        /// Ends the active turn: its participant hears of the end unless it left the turn order,
        /// then TurnEnded is raised and PostTurnEnded follows.
        /// </summary>
        private bool FinishTurn()
        {
            var turn = _active;
            bool hadBegun = turn.IsActive;
            _execution = null;
            _executionStarted = false;
            turn.IsExecuting = false;
            turn.IsActive = false;
            turn.Action = null;

            if (hadBegun)
            {
                if (!turn.IsCancelled)
                    turn.RaiseEnded();
                if (TurnEnded != null)
                    TurnEnded(turn);
            }

            if (!hadBegun || turn.IsCancelled)
            {
                // A turn cut short skips PostTurnEnded.
                _callbackToken++;
                _pendingCallbacks = 0;
                _active = null;
                _phase = Phase.Idle;
                RefreshSortedTurns();
                return true;
            }

            _postTurnInvoked = false;
            _phase = Phase.PostTurn;
            return true;
        }

        /// <summary>
        /// Calls each handler with its own callback and counts the callbacks still awaited; each
        /// callback counts once.
        /// </summary>
        private void InvokeWithCallbacks(Action<ITurnObject, Action> handlers, ITurnObject turn)
        {
            int token = ++_callbackToken;
            _pendingCallbacks = 0;
            if (handlers == null)
                return;

            var list = handlers.GetInvocationList();
            _pendingCallbacks = list.Length;
            foreach (Action<ITurnObject, Action> handler in list)
            {
                bool called = false;
                Action callback = () =>
                {
                    if (called || token != _callbackToken)
                        return;
                    called = true;
                    _pendingCallbacks--;
                };
                try
                {
                    handler(turn, callback);
                }
                catch (Exception)
                {
                    // A handler that fails is not waited for.
                    callback();
                }
            }
        }

        private void RefreshSortedTurns()
        {
            var sorted = _turns
                .Where(t => t != _active && !t.Participant.IsDead)
                .OrderBy(t => t.TimeToReady)
                .ThenByDescending(t => t.Gauge)
                .ThenBy(t => t.Order)
                .ToList();
            if (_active != null && !_active.IsCancelled)
                sorted.Insert(0, _active);
            SortedTurns = sorted;
        }
    }
}
