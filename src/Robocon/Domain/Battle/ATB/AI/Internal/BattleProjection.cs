using BridaFen.DiagnosticModule;
using BridaFen.Robocon.Domain.Battle.FX;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Battle.Stats;
using BridaFen.Robocon.Domain.Stats;
using BridaFen.TimeModule;
using ThriftMasterData;
using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI.Internal
{
	/// <summary>
	/// A complete battle simulation projection.
	/// </summary>
	/// <remarks>
	/// <para>A projection simulates future states of the battle so the AI can make more informed decisions.</para>
	/// <para>Each projection gets a cloned battle. Because only a portion of the global state is cloned,
	/// it is an incomplete clone. As a result there is no guarantee that the global state will remain
	/// consistent if some aspects of the projection are not properly emulated. A good example is
	/// randomization which will cause the projection to diverge when the dice rolls are not buffered.</para>
	/// </remarks>
	public class BattleProjection : IDisposable, IInspectable, ITimeProvider, IBattleSimulation
	{
		//
		// Fields

		private IBattleSimulation _baseSimulation;
		/// <summary>
		/// Services, grid and participants are projected copies; everything else reads through to
		/// the base simulation.
		/// </summary>
		private SkillServiceProjection _skillService;
		private GridProjection _grid;
		private Dictionary<ParticipantRef, BattleParticipantProjection> _participants;

		//
		// IBattleSimulation implementation


		/// <inheritdoc />
		public int PlayerTeamID { get { return _baseSimulation.PlayerTeamID; } }

		/// <inheritdoc />
		public Team PlayerTeam { get { return _baseSimulation.PlayerTeam; } }

		/// <inheritdoc />
		public ISkillService SkillService { get { return _skillService; } }

		/// <inheritdoc />
		public IRandomNumberGenerator Random { get { return null; } }

		/// <inheritdoc />
		public IDamageCalculator DamageCalculator { get; private set; }

		/// <inheritdoc />
		public IFXFactory FXFactory { get { return null; } }

		/// <inheritdoc />
		public IFXPresetRepository FXPresetRepo { get { return null; } }

		/// <inheritdoc />
		public TurnController TurnController { get { return null; } }

		/// <inheritdoc />
		public ITurnActionFactory TurnActionFactory { get { return null; } }

		/// <inheritdoc />
		public IGrid Grid { get { return _grid; } }

		/// <inheritdoc />
		public float Time { get { return _baseSimulation.Time; } }

		/// <inheritdoc />
		public IEnumerable<IBattleParticipant> GetParticipants()
		{
			return _participants.Values.Cast<IBattleParticipant>();
		}

		/// <inheritdoc />
		public IBattleParticipant GetParticipant(ParticipantRef participantRef)
		{
			if (participantRef == ParticipantRef.Null)
				return null;

			// Throws for a reference that was not in the base battle when this projection was
			// built.
			return _participants[participantRef];
		}

		/// <summary>
		/// The constructor.
		/// </summary>
		public BattleProjection(IBattleSimulation baseSimulation, ISkillEffectPool skillEffectPool)
		{
			_baseSimulation = baseSimulation;
			_skillService = new SkillServiceProjection(this, _baseSimulation.SkillService);
			// Built with the null generator, so projected damage is deterministic.
			DamageCalculator = new DamageCalculator(_baseSimulation.DamageCalculator.Config, Random);
			_grid = new GridProjection(_baseSimulation.Grid);
			// Every participant is projected before any Setup, since copied effects may look up
			// other participants.
			_participants = _baseSimulation.GetParticipants()
				.Select(p => new BattleParticipantProjection(this, p, skillEffectPool))
				.ToDictionary(p => p.GetRef(), p => p);

			foreach (var p in _participants.Values)
				p.Setup();
		}

		/// <summary>
		/// Destroys the projection.
		/// </summary>
		public void Dispose()
		{
			_baseSimulation = null;

			// Every part is disposed, so the projection must not be used afterwards.
			_skillService.Dispose();
			_skillService = null;

			_grid.Dispose();
			_grid = null;

			foreach (var p in _participants.Values)
				p.Dispose();

			_participants.Clear();
			_participants = null;
		}
	}
}
