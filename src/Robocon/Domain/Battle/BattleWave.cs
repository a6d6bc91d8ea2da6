/*
 * Holds one wave of a battle: its teams, time limit and presentation data, optionally taken from a
 * master-data wave record. A caller starts the wave once, which starts every team, then calls Tick
 * each frame to add elapsed time until it reports that time ran out or a team has no living
 * members, and finally calls StopWave with the result, which stops every team. Tick and StopWave
 * throw if the wave was never started. Every change of elapsed time is broadcast through
 * TimeElapsedChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.DiagnosticModule;

namespace BridaFen.Robocon.Domain.Battle
{
    public class BattleWave : IInspectable
    {
        /// <summary>
        /// Null when the second constructor is used; StageId and ToString then fall back to 0 and
        /// "n/a".
        /// </summary>
        ThriftMasterData.Wave model;

        [Inspect] public readonly int waveNumber;
        [Inspect] public readonly int waveCount;
        public readonly Team[] teams;

        [Inspect] public readonly float timeLimit;

        public readonly int battlefieldId;

        [Inspect] public readonly bool isBossWave;
        public readonly string music;

        public readonly int BegCutin;
        public readonly int EndCutin;

        float _timeElapsed;

        public event Action<float> TimeElapsedChanged;

        [Inspect] public WaveResultType Result { get; private set; }
        [Inspect] public bool IsStarted { get; private set; }

        /// <summary>
        /// Builds a new set on each read, so a participant listed in two teams appears once.
        /// </summary>
        public IEnumerable<IBattleParticipant> Participants
        {
            get
            {
                return teams.Aggregate(
                    new HashSet<IBattleParticipant>(),
                    (aggregate, team) => { aggregate.UnionWith(team.Participants); return aggregate; });
            }
        }
        public IEnumerable<IBattleParticipant> LivingParticipants
        {
            get
            {
                return teams.Aggregate(
                    new HashSet<IBattleParticipant>(),
                    (aggregate, team) => { aggregate.UnionWith(team.LivingParticipants); return aggregate; });
            }
        }
        public float TimeElapsed
        {
            get { return _timeElapsed; }
            set
            {
                // Exact float comparison skips the event when the same value is assigned again.
                if (_timeElapsed == value) return;
                _timeElapsed = value;
                if (TimeElapsedChanged != null)
                    TimeElapsedChanged(_timeElapsed);
            }
        }
        public int StageId
        {
            get
            {
                return model != null ? model.StageId : 0;
            }
        }

        /// <summary>
        /// With no limit, timeLimit is positive infinity, so TimeLeft stays infinite and the wave
        /// never times out.
        /// </summary>
        public float TimeLeft { get { return timeLimit - _timeElapsed; } }

        public BattleWave(ThriftMasterData.Wave model, int waveNumber, int waveCount, IEnumerable<Team> teams, bool isBossWave)
            : this(waveNumber, waveCount, teams, model.Battlefield, isBossWave, model.Music, model.BegCutin, model.EndCutin, model.TimeLimit)
        {
            this.model = model;
        }

        public BattleWave(int waveNumber, int waveCount, IEnumerable<Team> teams, int battlefieldId, bool isBossWave, string music, int begCutin, int endCutin, int timeLimit)
        {
            this.music = music;
            this.waveNumber = waveNumber;
            this.waveCount = waveCount;
            this.teams = teams.ToArray();
            this.battlefieldId = battlefieldId;
            this.isBossWave = isBossWave;
            BegCutin = begCutin;
            EndCutin = endCutin;
            // A negative limit means none: -1 becomes positive infinity.
            this.timeLimit = timeLimit >= 0 ? timeLimit : float.PositiveInfinity;
            IsStarted = false;
        }

        public void Start()
        {
            try
            {
                // Starting twice throws, so Start runs each team's StartExecution at most once per
                // wave.
                if (IsStarted) throw new InvalidOperationException();

                foreach (Team team in teams)
                    StartTeam(team);

                // Set only after the loop; StartTeam discards exceptions, so one failing team does
                // not stop the rest from starting.
                IsStarted = true;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Returns true while the wave should go on and false once the limit is reached or any team
        /// has no living participants; e.g. limit 60 with elapsed 59.5 plus 0.6 gives TimeLeft -0.1
        /// and false. The time is added even on the call that returns false.
        /// </summary>
        public bool Tick(float deltaTime)
        {
            try
            {
                if (!IsStarted) throw new InvalidOperationException();

                TimeElapsed += deltaTime;
                if (TimeLeft <= 0)
                    return false;

                // Also true for a team with no members at all.
                if (teams.Any(t => t.LivingParticipants.Count() == 0))
                    return false;
            }
            finally
            {
            }

            return true;
        }

        public void StopWave(WaveResultType result)
        {
            try
            {
                // IsStarted is not reset, so a second StopWave stops the teams again and
                // overwrites Result.
                if (!IsStarted) throw new InvalidOperationException();

                foreach (Team team in teams)
                    StopTeam(team);

                Result = result;
            }
            finally
            {
            }
        }

        public override string ToString()
        {
            return string.Format("{0} ({1}/{2})",
                model != null ? model.Id.ToString() : "n/a",
                waveNumber, waveCount);
        }

        /// <summary>
        /// Exceptions from a team are discarded so the loop over the remaining teams continues.
        /// </summary>
        void StartTeam(Team team)
        {
            try
            {
                team.StartExecution();
            }
            catch (Exception)
            {
            }
            finally
            {
            }
        }

        void StopTeam(Team team)
        {
            try
            {
                team.StopExecution();
            }
            catch (Exception)
            {
            }
            finally
            {
            }
        }
    }
}
