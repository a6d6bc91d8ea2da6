/*
 * Runs a wave-based battle simulation. The constructor wires the player team, random source,
 * damage calculator, turn controller, action factory and hex grid, and seeds a per-skill use
 * counter. SetupWave makes a new wave current, tears down participants no longer living in it, and
 * places and registers the rest. Tick advances time, starts the wave on its first tick, drives
 * turns and the wave, and then settles the outcome as loss, timeout or win.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.FX;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Stats;
using BridaFen.TimeModule;
using BridaFen.Concurrency;

namespace BridaFen.Robocon.Domain.Battle
{
	[Inspect]
	public class Battle : ITimeProvider, IBattleSimulation
	{
		public readonly string stageId;
		public readonly bool isPvP;
		/// <summary>
		/// May be null, in which case participants receive a null concurrency context in
		/// SetupParticipant.
		/// </summary>
		readonly IConcurrencyContextFactory _concurrencyContextFactory;
		/// <summary>
		/// Every wave set up so far, in order; the last one is the current wave.
		/// </summary>
		readonly List<BattleWave> _waves;
		/// <summary>
		/// Use count per player skill id; SkillBegan only increments ids seeded in the constructor.
		/// </summary>
		public Dictionary<int, int> PlayerUsedSkills;

		HashSet<IBattleParticipant> _livingParticipants;

		public Battle(
			string stageId
			, bool isPvP
			, GridDefinition grid
			, Team playerTeam
			, IRandomNumberGenerator random
			, DamageCalculatorConfig damageCalculatorConfig
			, ISkillService skillService
			, IFXFactory fxFactory
			, IFXPresetRepository fxPresetRepo
			, IConcurrencyContextFactory concurrencyContextFactory = null
		)
		{
			this.stageId = stageId;
			this.isPvP = isPvP;
			this.PlayerTeam = playerTeam;
			playerTeam.Battle = this;
			this.Random = random;
			this.SkillService = skillService;
			this.FXFactory = fxFactory;
			this.FXPresetRepo = fxPresetRepo;
			DamageCalculator = new DamageCalculator(damageCalculatorConfig, Random);
			TurnController = new TurnController(this);
			TurnActionFactory = new TurnActionFactory(this, null)
			{
				isVerbose = true
			};
			Grid = new HexGrid(this, grid);
			_waves = new List<BattleWave>();
			this._concurrencyContextFactory = concurrencyContextFactory;
			// NOTE: 敵チームのプレイヤースキルは考えない
			PlayerUsedSkills = new Dictionary<int, int>();
			// Seeds a zero count for each robot skill of the player team, so a skill id shared by
			// several robots gets one entry; each participant's Stats must be an IRobotStats or
			// the cast throws.
			foreach (var participant in this.PlayerTeam.Participants)
			{
				var skills = ((IRobotStats)participant.Stats).RobotSkills;
				foreach(var skill in skills){
					var skillId = skill.id;
                	PlayerUsedSkills[skillId] = 0;
				}
			};

			this.Time = 0;
		}

		#region ITimeProvider
		public event Action<BattleWave> WaveStarted;
		public event Action<BattleWave> WaveStopped;
		#endregion

		/// <summary>プレイヤーチーム</summary>
		public Team     PlayerTeam    { get; private set; }
		public int      PlayerTeamID { get { return PlayerTeam.teamID; } }
		/// <summary>スキルサービス</summary>
		public ISkillService SkillService { get; private set; }
		/// <summary>乱数生成器</summary>
		public IRandomNumberGenerator Random { get; private set; }
		/// <summary>ダメージ計算機</summary>
		public IDamageCalculator DamageCalculator { get; private set; }
		/// <summary>FX ファクトリ</summary>
		public IFXFactory FXFactory { get; private set; }
		/// <summary>FX プリセットリポジトリ</summary>
		public IFXPresetRepository FXPresetRepo { get; private set; }

		public TurnController TurnController { get; private set; }
		public ITurnActionFactory TurnActionFactory { get; private set; }

		public IGrid Grid { get; private set; }

		public IEnumerable<BattleWave> Waves => _waves;
		/// <summary>
		/// Null until the first SetupWave.
		/// </summary>
		[Inspect] public BattleWave CurrentWave => _waves.LastOrDefault();

		public float Time { get; private set; }

		public void SkillBegan(ISkill skill, IEnumerable<IBattleParticipant> targets)
		{
			var user = skill.Participant;
			// Only uses by team 0 are counted, and only for ids already present in
			// PlayerUsedSkills.
			var canCount = user.teamId == 0;
			var skillId = skill.Id;
			var isExist = PlayerUsedSkills.ContainsKey(skillId);
			if (canCount && isExist)
			{
				PlayerUsedSkills[skillId]++;
			}
		}

		public void SetupWave(BattleWave wave)
		{
			var oldWave = this.CurrentWave;

			_waves.Add(wave);

			var oldParticipants = oldWave?.Participants;
			var newParticipants = this.CurrentWave.LivingParticipants;
			// On the first wave oldWave is null, so nothing is torn down and every living
			// participant is set up. For example, with old {A,B,C} and new living {B,D}, A and C
			// are torn down while B and D are set up.
			var removedParticipants = oldParticipants?.Except(newParticipants);
			var retainedParticipants = removedParticipants != null ? newParticipants.Except(removedParticipants) : newParticipants;

			if (removedParticipants != null)
			{
				foreach (var participant in removedParticipants)
				{
					TeardownParticipant(participant);
				}
			}

			foreach (var participant in retainedParticipants)
				SetupParticipant(participant);
		}

		void SetupParticipant(IBattleParticipant participant)
		{
			// A participant carried over from the previous wave is still on the grid, so it is
			// taken off first and placed again on its spawn point.
			Grid.RemoveParticipant(participant.GetRef());
			Grid.AddParticipant(participant.GetRef());

			var turnObject = TurnController.Register(participant, 1000, 0);
			// On death the participant leaves the grid and turn order, and its concurrency context
			// is disposed.
			participant.Died += () => {
				Grid.RemoveParticipant(participant.GetRef());
				TurnController.Unregister(participant);
				participant.ConcurrencyContext.Dispose();
			};
			var concurrencyContext = _concurrencyContextFactory?.Create($"{participant}");
			participant.Setup(this, turnObject, concurrencyContext);
		}

		void TeardownParticipant(IBattleParticipant participant)
		{
			// Dead participants were already cleaned up by the Died handler, so only living ones
			// are removed here; Teardown runs either way.
			if (!participant.IsDead)
			{
				Grid.RemoveParticipant(participant.GetRef());
				TurnController.Unregister(participant);
				participant.ConcurrencyContext.Dispose();
			}
			participant.Teardown();
		}

		public WaveResultType Tick(float deltaTime)
		{
			this.Time += deltaTime;

			var wave = this.CurrentWave;
			// SetupWave must have been called first; the first Tick of a wave starts it and raises
			// WaveStarted.
			if (!wave.IsStarted)
			{
				wave.Start();
				WaveStarted?.Invoke(wave);
			}

			// A wave that already has a result cannot be ticked, so a new wave must be set up
			// after one stops.
			if (wave == null || this.CurrentWave.Result != WaveResultType.None)
				throw new System.InvalidOperationException();

			this.TurnController.Tick();

			// True means the wave goes on and no outcome is decided this tick.
			if (wave.Tick(deltaTime))
				return WaveResultType.None;

			// Loss takes priority when no player participant is alive, then a timeout when time
			// has run out, otherwise a win.
			if (!PlayerTeam.LivingParticipants.Any())
				wave.StopWave(WaveResultType.Loss);
			else if (wave.TimeLeft <= 0)
				wave.StopWave(WaveResultType.Timeout);
			else
				wave.StopWave(WaveResultType.Win);

			WaveStopped?.Invoke(wave);

			return wave.Result;
		}

		#region IBattleSimulation

		public IEnumerable<IBattleParticipant> GetParticipants()
		{
			return CurrentWave.Participants;
		}

		// GetParticipantで得られるIBattleParticipantはwaveごとに再生成される
		public IBattleParticipant GetParticipant(ParticipantRef participantRef)
		{
			if (participantRef == ParticipantRef.Null)
				return null;

			// Indexes the current wave's teams by team id, then by slot id.
			return CurrentWave.teams[participantRef.teamId][participantRef.slotId];
		}
		#endregion
	}
}
