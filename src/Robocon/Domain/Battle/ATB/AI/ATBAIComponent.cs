using BridaFen.DiagnosticModule;
using BridaFen.Robocon.Domain.Battle.Skills;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	/// <summary>
	/// A battle component that makes choices for a battle participant.
	/// </summary>
	public class ATBAIComponent : BattleParticipantComponentBase, IInspectable, IATBAIComponent
	{
		//
		// Fields

		private readonly IScoringStrategyRepository _strategyRepo;
		private readonly IScoringBoardFactory _scoringBoardFactory;

		private IBattleParticipant _participant;
		private bool _isOn;

		//
		// BattleParticipantComponentBase overrides

		/// <summary>
		/// Stores the participant and uses its pilot's default strategy.
		/// </summary>
		public override void Setup(IBattleParticipant participant) 
		{
			_participant = participant;

			if (_participant.Pilot != null)
			{
				var masterPilot = _participant.Pilot.MasterPilot;
				ScoringStrategy = masterPilot.DefaultStrategy;
			}
		}

		/// <summary>
		/// Clears the reference to the battle participant.
		/// </summary>
		public override void Teardown()
		{
			_participant = null;
		}

		/// <summary>
		/// Decides what to do for this turn.
		/// </summary>
		public override void OnTurnBegan()
		{
			ConsiderExecutingTurn();
		}
		
		//
		// Methods

		/// <summary>
		/// The constructor.
		/// </summary>
		public ATBAIComponent(IScoringStrategyRepository strategyRepo, IScoringBoardFactory scoringBoardFactory, bool isOn)
		{
			if (strategyRepo == null)
				throw new ArgumentNullException("strategyRepo");
			
			if (scoringBoardFactory == null)
				throw new ArgumentNullException("scoringBoardFactory");

			_strategyRepo = strategyRepo;
			_scoringBoardFactory = scoringBoardFactory;
			_isOn = isOn;
		}

		/// <summary>
		/// Gets or sets the strategy that's being used to make decisions.
		/// </summary>
		public int ScoringStrategy { get; set; }

		/// <summary>
		/// Gets or sets whether the AI is on or off.
		/// </summary>
		public bool IsOn
		{
			get { return _isOn; }
			set
			{
				if (_isOn != value)
				{
					_isOn = value;

					// Switching the AI on mid-turn acts at once, so a turn already begun is not
					// left waiting for the player.
					if (_isOn)
						ConsiderExecutingTurn();
				}
			}
		}

		/// <summary>
		/// Decides what to do for this turn.
		/// </summary>
		private void ConsiderExecutingTurn()
		{
			// The turn must be active and not already executing; otherwise a second Complete would
			// be issued for the same turn.
			if (!_participant.Turn.IsActive || _participant.Turn.IsExecuting)
				return; // not my turn

			var isCharmed = SkillEffectChecker.IsCharmed(_participant);
			var isStunned = SkillEffectChecker.IsStunned(_participant);

			// Charm or stun forces the AI to act even when it is switched off, so a player's unit
			// under those effects still takes its turn.
			if (!_isOn && !isCharmed && !isStunned)
				return; // player turn

			// A dead participant completes its turn with a null action so the turn order can move
			// on.
			if (_participant.IsDead)
			{
				// a dead participant ends its turn without an action
				_participant.Turn.Complete(null);
				return;
			}
			
			ExecuteTurn();
		}

		/// <summary>
		/// Executes the turn with the best scored action.
		/// If anything fails, the turn is completed without an action.
		/// </summary>
		private void ExecuteTurn()
		{
			try
			{
				var isCharmed = SkillEffectChecker.IsCharmed(_participant);
				// An unknown strategy id falls back to the repository default rather than failing.
				var strategy = _strategyRepo.GetOrDefault(ScoringStrategy);
				var validActions = GetValidActions(strategy, isCharmed);
				var scoringBoard = _scoringBoardFactory.Create(validActions);
				// The board is disposed once the best action is chosen, so its projections are
				// released before the turn completes.
				using (scoringBoard)
				{
					var bestAction = scoringBoard.GetBestAction(strategy, null);
					_participant.Turn.Complete(bestAction);
				}
			}
			catch (Exception)
			{
				_participant.Turn.Complete(null);
			}
		}

		/// <summary>
		/// From the total actions that can be executed this turn, get the actions that we want to score.
		/// Ex: We would only want to score the wait and ultra move, if you can use the ultra move this turn.
		/// </summary>
		private IEnumerable<ITurnAction> GetValidActions(ScoringStrategy strategy, bool isCharmed)
		{
			var waitTurnActions =
				_participant.Simulation.TurnActionFactory.CreateValidActions(_participant.Turn, TurnActionType.Wait);

			//
			// Participants not on the player's team, or charmed ones, may use a skill
			// instead of the standard attack, depending on the strategy's probabilities.
			if (isCharmed || _participant.TeamID != 0)
			{
				// The skill gauge indexes the probability table modulo its length, e.g. gauge 7
				// with 5 entries reads entry 2, so any gauge value stays in range.
				var useSkillProbability = strategy.useSkillProbabilities[_participant.SkillGauge % strategy.useSkillProbabilities.Length];

				// With no random generator the skill branch is always taken; a roll below
				// the probability also takes it.
				if (_participant.Simulation.Random == null || _participant.Simulation.Random.NextDouble() < useSkillProbability)
				{
					var ultraMoves =
						_participant.Simulation.TurnActionFactory.CreateValidActions(_participant.Turn, TurnActionType.SuperSkill);

					// A usable super skill is preferred; the normal skill is tried only when no
					// super skill action is valid.
					if (ultraMoves.Any())
					{
						return ultraMoves.Concat(waitTurnActions);
					}

					var normalMoves =
						_participant.Simulation.TurnActionFactory.CreateValidActions(_participant.Turn, TurnActionType.NormalSkill);

					if (normalMoves.Any())
					{
						return normalMoves.Concat(waitTurnActions);
					}
				}
			}

			// Reached when the skill roll fails or no skill action is valid; wait is always added
			// as a candidate.
			var attackTurnActions =
				_participant.Simulation.TurnActionFactory.CreateValidActions(_participant.Turn, TurnActionType.Attack);

			return attackTurnActions.Concat(waitTurnActions);
		}
	}
}
