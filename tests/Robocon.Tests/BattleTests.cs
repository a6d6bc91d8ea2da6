using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common;
using BridaFen.Concurrency.Unity;
using BridaFen.Robocon.App.Battle;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.ATB.AI;
using BridaFen.Robocon.Domain.Battle.FX;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Battle;
using BridaFen.Robocon.Presentation.Battle.ATB;
using ThriftMasterData;
using UnityEngine;
using Xunit;

namespace Robocon.Tests
{
    /// <summary>
    /// Stage battles on the player loop. BattleSceneController takes its environment, board and robots from
    /// asset bundles, so the battle is put together as BattleService.StartCampaignBattle, BattleSceneController
    /// (SetupBattle, RunCoroutine, RunWaveCoroutine) and TeamSpawn.SetupRobot do it, from master data made here.
    /// </summary>
    public class BattleTests : IDisposable
    {
        public BattleTests() { Engine.Reset(); }

        public void Dispose()
        {
            Engine.Reset();
            SuperNovaModelManager.Instance.Set<MasterData>(null);
        }

        const int Stage = 1, Shock = 510;

        /// <summary>Key values for exact damage and no misses.</summary>
        static readonly string[] Exact = { "min_damage_rand", "1", "max_damage_rand", "1", "min_hit_rate", "1" };

        static Robot Bot(int family, string name, int hp, double attack, double agility, int range = 1, int mobility = 2)
        {
            return new Robot { Id = family, FamilyId = family, Name = name, Grade = 1, Hp = hp, Attack = attack, Defense = 10,
                Agility = agility, AttackRange = range, Mobility = mobility, CriticalMultiplier = 1.5, RangedProjectilePrefab = "bullet" };
        }

        /// <summary>
        /// The player's robots: 1 Striker (melee, mobility 3, skill Shock: damage "atk 40" and a stun of one turn,
        /// gauge 1, range 2) and 2 Gunner (range 3, bullets). Stage 1: wave 1 two Drones, wave 2 a Drone and a Brute.
        /// </summary>
        static MasterData Master(int playerHp = 400, int wave2Limit = 300, params string[] keyValues)
        {
            keyValues = new[] { "animation_safe_timeout", "0.2", "animation_max_timeout", "0.5" }.Concat(keyValues).ToArray();
            return new MasterData
            {
                KeyValue = Enumerable.Range(0, keyValues.Length / 2).ToDictionary(i => keyValues[2 * i], i => new KeyValue { Value = keyValues[2 * i + 1] }),
                Robot = new[] { Bot(1, "Striker", playerHp, 60, 12, mobility: 3), Bot(2, "Gunner", playerHp, 45, 10, range: 3),
                    Bot(11, "Drone", 150, 40, 11), Bot(12, "Brute", 250, 50, 9) }.ToDictionary(r => r.Id),
                Skill = new Dictionary<int, Skill> { { 500, new Skill { Id = 500, Name = "Shock", SkillEffects = new List<int> { 501, 502 } } } },
                SkillEffect = new Dictionary<int, SkillEffect>
                {
                    { 501, new SkillEffect { Id = 501, Type = (int)SkillEffectType.Damage, Arguments = "atk: 40" } },
                    { 502, new SkillEffect { Id = 502, Type = (int)SkillEffectType.Stun, Arguments = "dur: 1" } },
                },
                RobotSkill = new Dictionary<int, ThriftMasterData.RobotSkill> { { Shock, new ThriftMasterData.RobotSkill { Id = Shock, FamilyId = 1,
                    SkillId = 500, Slot = (int)RobotSkillSlot.NormalSkill, Gauge = 1, TargetType = (int)SkillTargetType.Enemy, Range = 2 } } },
                Stage = new Dictionary<long, ThriftMasterData.Stage> { { Stage, new ThriftMasterData.Stage { Id = Stage, EnvironmentId = 1 } } },
                Wave = new Dictionary<long, Wave>
                {
                    { 101, new Wave { Id = 101, StageId = Stage, Battlefield = 1, TimeLimit = 300 } },
                    { 102, new Wave { Id = 102, StageId = Stage, Battlefield = 1, TimeLimit = wave2Limit } },
                },
                WaveEnemy = new[] { 101, 101, 102, 102 }.Select((wave, i) => new WaveEnemy { Id = i + 1, WaveId = wave,
                    RobotId = i == 3 ? 12 : 11, RobotBodyLevel = 1, OsVer = 1 }).ToDictionary(e => e.Id),
                Strategy = new Dictionary<int, Strategy>(),
            };
        }

        /// <summary>Runs the wave coroutine, as the scene controller does.</summary>
        public class Driver : MonoBehaviour { }

        /// <summary>A turn as its action began: who, the action, its target and the distance to it.</summary>
        sealed class TurnRecord
        {
            public IBattleParticipant Who, Target;
            public ITurnAction Action;
            public int Reach;
        }

        /// <summary>
        /// One stage battle of the deck Striker and Gunner. Every robot is played by its AI unless Player is set:
        /// the player's robots then play what it picks (null passes), as the battle board completes their turns.
        /// </summary>
        sealed class Arena
        {
            public const float CellSize = 2f;
            public readonly Battle Battle;
            public readonly SkillService Skills;
            public readonly BattleWave[] Waves;
            public readonly List<string> Trace = new List<string>();
            public readonly List<TurnRecord> Turns = new List<TurnRecord>();
            /// <summary>The dead, with the number of turns taken until they died.</summary>
            public readonly Dictionary<IBattleParticipant, int> Deaths = new Dictionary<IBattleParticipant, int>();
            /// <summary>The player robots' health and cells as each wave is set up and as it ends.</summary>
            public readonly List<string> Healths = new List<string>(), Cells = new List<string>();
            public Func<ITurnObject, ITurnAction> Player;
            public BattleResult Result;
            readonly GameObject _host;
            readonly IScoringStrategyRepository _strategies;
            readonly IScoringBoardFactory _boards;
            readonly SkillEffectPool _effectPool;

            public Arena(int seed)
            {
                var master = SuperNovaModelManager.Instance.Get<MasterData>();
                // BattleService.StartCampaignBattle: the deck's robots, one enemy team per wave
                var players = new Team(0, new[] { 1, 2 }.Select((family, slot) => new RobotParticipant(0, slot, new GamerRobot { RobotBodyId = family,
                    OSVer = 1, Skills = master.RobotSkill.Values.Where(s => s.FamilyId == family).ToDictionary(s => s.Slot, s => new GamerRobotSkill { SkillId = s.Id, Level = 1 }) },
                    null, 0)).ToArray());
                var stage = master.Stage[Stage];
                Waves = stage.Waves.Select((w, i) => new BattleWave(w, i + 1, stage.Waves.Length,
                    new[] { players, new Team(1, w.Enemies.Select(e => (IBattleParticipant)new RobotParticipant(1, e)).ToArray()) },
                    w.Enemies.Any(e => e.IsBoss))).ToArray();

                // BattleSceneController.Awake and PreloadWaves: contexts, FX and the projectile pool
                _host = new GameObject("Battle");
                var contexts = new UnityConcurrencyContextFactory(_host);
                var fx = _host.AddComponent<FXFactory>();
                foreach (var pool in new[] { "_3DVFXPool", "_2DVFXPool", "_sfxPool", "_cameraFXPool" })
                    Registry.SetField(fx, pool, Child(_host, pool).AddComponent<PrefabPool>());
                var presets = _host.AddComponent<FXPresetRepository>();
                Registry.SetField(presets, "_fxFactory", fx);
                var projectiles = Child(_host, "Projectiles").AddComponent<ProjectileFactory>();
                Registry.SetField(projectiles, "_projectilePool", projectiles.gameObject.AddComponent<PrefabPool>());
                Registry.SetField(projectiles, "_fxFactory", fx);
                var bullet = Child(projectiles.gameObject, "bullet");
                bullet.AddComponent<Bullet>();
                bullet.SetActive(false);
                projectiles.Add("bullet", bullet, 5);
                projectiles.Setup();
                fx.Setup(null, null, null);

                // BattleSceneController.SetupBattle
                Func<string, float, float> value = KeyValue.GetFloatValue;
                Skills = new SkillService(contexts.Create("SkillService"), projectiles, value("animation_safe_timeout", 2.5f), value("animation_max_timeout", 5f));
                var config = new DamageCalculatorConfig(value("min_damage", 1f), value("min_damage_rand", 0.95f), value("max_damage_rand", 1.05f),
                    0.6f, 0.3f, 0.9f, 0.1f, 1f, value("min_hit_rate", 0f), 0.2f, 0.3f, 1f, 1.5f, 0.5f, 1.5f, 1.2f, 1.2f);
                Battle = new Battle(Stage.ToString(), false, new GridDefinition(Board()), players, new RandomNumberGenerator(seed), config,
                    Skills, fx, presets, contexts);
                Skills.Setup(Battle);
                Skills.SkillBegan += Battle.SkillBegan;
                var effects = new SkillEffectFactory();
                effects.Add(SkillEffectType.Damage, new DamageSkillEffect.Factory());
                effects.Add(SkillEffectType.AttackDamage, new AttackDamageSkillEffect.Factory());
                effects.Add(SkillEffectType.Stun, new StunSkillEffect.Factory(99));
                var skillFactory = new SkillFactory(effects);
                _effectPool = new SkillEffectPool(10, true);
                foreach (var p in Waves.SelectMany(w => w.Participants).Distinct())
                {
                    p.SetupSkills(skillFactory);
                    foreach (var archetype in p.Skills.SelectMany(s => s.SkillEffectArchetypes)) _effectPool.Reserve(archetype, 50);
                    var who = p;
                    p.Died += () => { Deaths[who] = Turns.Count; Trace.Add(who + " died"); };
                    p.RemainingHealthChanged += hp => Trace.Add(who + " " + hp);
                }
                _strategies = new ScoringStrategyRepository(new ScoringStrategyFactory(), master);
                _boards = new ScoringBoardFactory(Battle, _effectPool, 100);

                Battle.TurnController.TurnBegan += turn =>
                {
                    if (Player != null && turn.Participant.TeamID == 0 && !turn.IsExecuting) turn.Complete(Player(turn));
                };
                Battle.TurnController.TurnActionExecutionBegan += (turn, action) =>
                {
                    var record = new TurnRecord { Who = turn.Participant, Action = action };
                    if (action != null && action.GetActionTarget() != ParticipantRef.Null)
                    {
                        record.Target = Battle.GetParticipant(action.GetActionTarget());
                        record.Reach = action.GetActionCell().GetDistanceTo(Battle.Grid.GetCell(record.Target.GetRef()));
                    }
                    Turns.Add(record);
                    Trace.Add(string.Format("{0:0.00} {1} {2} {3}", Battle.Time, turn.Participant, action == null ? "-" : action.Type.ToString(), record.Target));
                };
            }

            /// <summary>6 columns of 4 rows; the player's slots are on column 0, the enemy's on column 5.</summary>
            static IEnumerable<CellDefinition> Board()
            {
                for (int column = 0; column < 6; column++)
                    for (int row = 0; row < 4; row++)
                        yield return new CellDefinition(column, row, CellType.Ground, null,
                            column == 0 ? 0 : column == 5 ? 1 : -1, column == 0 || column == 5 ? row : -1);
            }

            static GameObject Child(GameObject parent, string name)
            {
                var child = new GameObject(name);
                child.transform.SetParent(parent.transform, false);
                return child;
            }

            /// <summary>TeamSpawn.SetupRobot, on a robot made in place of the bundle's prefab (a root, its body first).</summary>
            void Spawn(IBattleParticipant p, bool ai)
            {
                var root = new GameObject(p.ToString());
                Child(root, "Body");
                root.AddComponent<Animator>();
                var body = root.AddComponent<ATBBodyComponent>();
                body.Initialize(Quaternion.LookRotation(Vector3.forward), CellSize);
                p.AddComponent<IBodyComponent>(body);
                var locomotion = root.AddComponent<ATBLocomotionComponent>();
                locomotion.Initialize(CellSize);
                p.AddComponent<IATBLocomotionComponent>(locomotion);
                p.AddComponent<ISkillEffectManager>(new SkillEffectManager(_effectPool));
                p.AddComponent<IATBAIComponent>(new ATBAIComponent(_strategies, _boards, ai));
                p.AddComponent<ATBPilotComponent>(new ATBPilotComponent());
                p.AddComponent<IFXComponent>(root.AddComponent<FXComponent>());
                p.AddComponent<FlyoffQueueComponent>(root.AddComponent<FlyoffQueueComponent>());
                p.AddComponent<DamageTextComponent>(root.AddComponent<DamageTextComponent>());
                p.AddComponent<IAnimationComponent>(root.AddComponent<RobotAnimation>());
                p.AddComponent<IAimComponent>(root.AddComponent<RobotAim>());
                p.AddComponent<SkillEffectReactionsHelper>(root.AddComponent<SkillEffectReactionsHelper>());
            }

            public void Start() => _host.AddComponent<Driver>().StartCoroutine(Run());

            void RecordPlayers()
            {
                var players = Battle.PlayerTeam.Participants.ToArray();
                Healths.Add(string.Join(" ", players.Select(p => p.RemainingHealth)));
                Cells.Add(string.Join(" ", players.Select(p => p.IsDead ? "-" : Battle.Grid.GetCell(p.GetRef()).ToString())));
            }

            /// <summary>BattleSceneController.RunCoroutine and RunWaveCoroutine, without the presentation.</summary>
            IEnumerator Run()
            {
                foreach (var wave in Waves)
                {
                    Skills.CancelAll();
                    Battle.SetupWave(wave);
                    RecordPlayers();
                    foreach (var team in wave.teams)
                        foreach (var p in team.LivingParticipants) Spawn(p, team.teamID != 0 || Player == null);
                    var result = WaveResultType.None;
                    while (result == WaveResultType.None)
                    {
                        result = Battle.Tick(Time.deltaTime);
                        yield return null;
                    }
                    Trace.Add(string.Format("wave {0}: {1}", wave.waveNumber, result));
                    RecordPlayers();
                    if (result != WaveResultType.Win)
                    {
                        Result = new BattleResult(Battle, result == WaveResultType.Loss ? BattleResultType.Defeat : BattleResultType.Timeout);
                        yield break;
                    }
                }
                Result = new BattleResult(Battle, BattleResultType.Victory);
            }

            public IBattleParticipant this[string name] => Waves.SelectMany(w => w.Participants).First(p => p.Stats.Name == name);

            /// <summary>The turn's valid actions of a type, as the battle board lists them.</summary>
            public IEnumerable<ITurnAction> Actions(ITurnObject turn, TurnActionType type) => Battle.TurnActionFactory.CreateValidActions(turn, type);
        }

        static Arena Make(int seed, MasterData master)
        {
            Engine.Reset();
            SuperNovaModelManager.Instance.Set(master);
            return new Arena(seed);
        }

        static Arena Play(int seed, MasterData master)
        {
            var arena = Make(seed, master);
            arena.Start();
            Assert.True(Engine.RunUntil(() => arena.Result != null, 20000), "the battle did not end");
            return arena;
        }

        [Fact]
        public void StageBattleOverTwoWavesIsWonAndReplaysFromItsSeed()
        {
            var battle = Play(7, Master());

            Assert.Equal(BattleResultType.Victory, battle.Result.type);
            Assert.Equal(new[] { "wave 1: Win", "wave 2: Win" }, battle.Trace.Where(l => l.StartsWith("wave")));
            Assert.All(battle.Waves.SelectMany(w => w.teams[1].Participants), enemy => Assert.True(enemy.IsDead));
            // turns come by agility: Striker 12, the Drones 11 (by slot), Gunner 10
            Assert.Equal(new[] { "0:0", "1:0", "1:1", "0:1" }, battle.Turns.Take(4).Select(t => t.Who.GetRef().ToString()));
            // the dead take no more turns
            Assert.DoesNotContain(battle.Turns, t => battle.Deaths.ContainsKey(t.Who) && battle.Turns.IndexOf(t) >= battle.Deaths[t.Who]);
            // the player's robots keep their health into wave 2 and start it on their spawn cells again
            Assert.Equal(battle.Healths[1], battle.Healths[2]);
            Assert.Equal(battle.Cells[0], battle.Cells[2]);
            Assert.NotEqual(battle.Cells[1], battle.Cells[2]);

            Assert.Equal(battle.Trace, Play(7, Master()).Trace);
            Assert.NotEqual(battle.Trace, Play(8, Master()).Trace);
        }

        [Fact]
        public void BattleResultCountsKillsLossesAndTime()
        {
            // wave 1 is won, wave 2 runs out of its 6 seconds
            var timeout = Play(7, Master(wave2Limit: 6));
            var waves = timeout.Battle.Waves.ToArray();
            Assert.Equal(BattleResultType.Timeout, timeout.Result.type);
            Assert.Equal(6f, waves[1].TimeElapsed, 1);
            Assert.Equal((int)(waves[0].TimeElapsed + waves[1].TimeElapsed), timeout.Result.timeElapsed);
            Assert.Equal(timeout.Deaths.Keys.Count(d => d.TeamID == 1), timeout.Result.kills);
            Assert.InRange(timeout.Result.kills, 2, 3);
            Assert.Equal(timeout.Deaths.Keys.Count(d => d.TeamID == 0), timeout.Result.kia);

            // weak robots lose wave 1, and wave 2 is never set up
            var defeat = Play(7, Master(playerHp: 60));
            Assert.Equal(BattleResultType.Defeat, defeat.Result.type);
            Assert.Single(defeat.Battle.Waves);
            Assert.Equal(2, defeat.Result.kia);
            Assert.Equal(defeat.Deaths.Keys.Count(d => d.TeamID == 1), defeat.Result.kills);
            Assert.Equal((int)defeat.Battle.Waves.Single().TimeElapsed, defeat.Result.timeElapsed);
        }

        /// <summary>A turn about to begin, to list the actions it will have.</summary>
        sealed class Probe : ITurnObject
        {
            readonly ITurnObject _turn;
            public Probe(ITurnObject turn) { _turn = turn; }
            public event Action Began { add { } remove { } }
            public event Action Ended { add { } remove { } }
            public IBattleParticipant Participant => _turn.Participant;
            public float MaxGauge => _turn.MaxGauge;
            public float Gauge => _turn.MaxGauge;
            public bool IsActive => true;
            public bool IsReady => true;
            public bool IsExecuting => false;
            public bool IsCancelled => false;
            public int LastTurnNumber => 0;
            public void Complete(ITurnAction action) { }
        }

        [Fact]
        public void AiPicksAndCompletesEveryTurn()
        {
            var battle = Make(3, Master());
            var couldAttack = new List<bool>();
            battle.Battle.TurnController.PreTurnBegan += (turn, done) =>
            {
                couldAttack.Add(battle.Actions(new Probe(turn), TurnActionType.Attack).Any());
                done();
            };
            battle.Start();
            Assert.True(Engine.RunUntil(() => battle.Result != null, 20000));

            Assert.True(battle.Turns.Count >= 12);
            Assert.Equal(couldAttack.Count, battle.Turns.Count);
            Assert.Contains(false, couldAttack);
            for (int i = 0; i < battle.Turns.Count; i++)
            {
                var turn = battle.Turns[i];
                Assert.Equal(turn.Who.GetRef(), turn.Action.Source);
                // it attacks when it can, an enemy in range of the cell it attacks from
                Assert.Equal(couldAttack[i], turn.Action.Type == TurnActionType.Attack);
                if (!couldAttack[i]) continue;
                Assert.NotEqual(turn.Who.TeamID, turn.Target.TeamID);
                Assert.InRange(turn.Reach, 1, turn.Who.Stats.AttackRange);
            }
        }

        /// <summary>
        /// The Striker uses Shock once, as soon as it can, and otherwise walks toward the closest enemy; the
        /// Gunner passes. Runs until the condition holds.
        /// </summary>
        static Arena PlayShock(Func<bool> until, Action<Arena> setup)
        {
            var arena = Make(7, Master(keyValues: Exact));
            bool used = false;
            arena.Player = turn =>
            {
                if (turn.Participant.Stats.Name != "Striker") return null;
                var shock = used ? null : arena.Actions(turn, TurnActionType.NormalSkill).FirstOrDefault();
                used |= shock != null;
                var enemies = arena.Battle.CurrentWave.teams[1].LivingParticipants.Select(e => arena.Battle.Grid.GetCell(e.GetRef())).ToArray();
                return shock ?? arena.Actions(turn, TurnActionType.Wait).OrderBy(a => enemies.Min(e => a.GetActionCell().GetDistanceTo(e))).First();
            };
            setup(arena);
            arena.Start();
            Assert.True(Engine.RunUntil(until, 5000));
            return arena;
        }

        [Fact]
        public void SkillDealsItsDamageAndAppliesItsEffect()
        {
            IBattleParticipant target = null;
            int before = 0, after = 0;
            bool stunned = false;
            var gauge = new List<int>();
            var arena = PlayShock(() => stunned, a =>
            {
                a["Striker"].SkillGaugeChanged += gauge.Add;
                a.Skills.SkillBegan += (skill, targets) =>
                {
                    if (skill.Id != Shock) return;
                    target = targets.Single();
                    before = target.RemainingHealth;
                    a.Skills.SkillEnded += (s, t) => { after = target.RemainingHealth; stunned = SkillEffectChecker.IsStunned(target); };
                };
            });

            Assert.Equal(1, target.TeamID);
            // "atk: 40" against a defense of 10
            Assert.Equal(30, before - after);
            // a point of gauge at the start of the turn, spent by the skill
            Assert.Equal(new[] { 1, 0 }, gauge);
            Assert.Equal(1, arena.Battle.PlayerUsedSkills[Shock]);
        }

        [Fact]
        public void StunnedRobotLosesItsTurnAndTheStunEndsWithItsTurns()
        {
            IBattleParticipant target = null;
            var log = new List<string>();
            PlayShock(() => log.Count >= 5, a =>
            {
                a.Skills.SkillBegan += (skill, targets) =>
                {
                    if (skill.Id != Shock) return;
                    target = targets.Single();
                    target.GetComponent<ISkillEffectManager>().SkillEffectRemoved += e => { if (e.Type == SkillEffectType.Stun) log.Add("stun removed"); };
                };
                a.Battle.TurnController.TurnBegan += turn => { if (turn.Participant == target) log.Add("turn, stunned " + SkillEffectChecker.IsStunned(target)); };
                a.Battle.TurnController.TurnActionExecutionBegan += (turn, action) => { if (turn.Participant == target) log.Add(action == null ? "no action" : "acts"); };
            });

            Assert.Equal(new[] { "turn, stunned True", "no action", "stun removed", "turn, stunned False", "acts" }, log.Take(5));
        }

        [Fact]
        public void RangedAttackHitsThroughItsProjectile()
        {
            var arena = Make(7, Master(keyValues: Exact));
            // the Gunner shoots from as far as it can; the Striker passes
            arena.Player = turn => turn.Participant.Stats.Name != "Gunner" ? null : arena.Actions(turn, TurnActionType.Attack)
                .OrderByDescending(a => a.GetActionCell().GetDistanceTo(arena.Battle.Grid.GetCell(a.GetActionTarget()))).FirstOrDefault();
            IBattleParticipant target = null;
            int health = 0;
            var flight = new List<Vector3>();
            Bullet[] atHit = null;
            bool ended = false;
            arena.Skills.SkillBegan += (skill, targets) =>
            {
                if (skill.Participant.teamId != 0 || target != null) return;
                target = targets.Single();
                health = target.RemainingHealth;
                arena.Skills.SkillEnded += (s, t) => ended |= s == skill;
                target.RemainingHealthChanged += hp => atHit = atHit ?? UnityEngine.Object.FindObjectsOfType<Bullet>();
            };
            arena.Start();
            Assert.True(Engine.RunUntil(() =>
            {
                if (target != null && atHit == null) flight.AddRange(UnityEngine.Object.FindObjectsOfType<Bullet>().Select(b => b.transform.position));
                return ended;
            }, 5000));

            Assert.Equal(3, arena.Turns.First(t => t.Who == arena["Gunner"]).Reach);
            Assert.True(target.RemainingHealth < health);
            // the damage comes when the bullet, seen in flight frame after frame, reaches the target's body
            Assert.True(flight.Distinct().Count() > 2);
            Assert.Single(atHit);
            Assert.InRange(Vector3.Distance(atHit[0].transform.position, target.GetComponent<IBodyComponent>().CenterOfMass), 0f, 0.01f);
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<Bullet>());
        }

        [Fact]
        public void RangedAttackWhoseProjectileIsNotLoadedStillEndsItsTurn()
        {
            var master = Master();
            master.Robot[2].RangedProjectilePrefab = "unloaded";
            var arena = Make(7, master);
            arena.Player = turn => turn.Participant.Stats.Name != "Gunner" ? null : arena.Actions(turn, TurnActionType.Attack).FirstOrDefault();
            Func<int> shot = () => arena.Turns.FindIndex(t => t.Who == arena["Gunner"] && t.Action.Type == TurnActionType.Attack);
            arena.Start();

            Assert.True(Engine.RunUntil(() => shot() >= 0 && arena.Turns.Count > shot() + 1, 5000), "the turn after the shot did not come");
        }

        [Fact]
        public void RobotWalksAFoundPathAroundAnOccupiedCell()
        {
            // the Striker (mobility 3) goes from its slot [0, 0] to [0, 2]; the Gunner stands between, on [0, 1]
            var arena = Make(7, Master());
            var goal = new CellCoordinates(0, 2);
            WaitTurnAction walk = null;
            arena.Player = turn => turn.Participant.Stats.Name != "Striker" ? null
                : walk = arena.Actions(turn, TurnActionType.Wait).Cast<WaitTurnAction>().Single(a => a.Path.cells.Last() == goal);
            var positions = new List<Vector3>();
            Vector3? atEnd = null;
            arena.Battle.TurnController.TurnEnded += turn => atEnd = atEnd ?? turn.Participant.GetComponent<IBodyComponent>().Position;
            arena.Start();
            Assert.True(Engine.RunUntil(() =>
            {
                if (walk != null && atEnd == null) positions.Add(arena["Striker"].GetComponent<IBodyComponent>().Position);
                return atEnd != null;
            }, 2000));

            var cells = walk.Path.cells;
            var grid = arena.Battle.Grid;
            Assert.Equal(new CellCoordinates(0, 0), cells.First());
            Assert.Equal(4, cells.Length);
            Assert.DoesNotContain(new CellCoordinates(0, 1), cells);
            for (int i = 1; i < cells.Length; i++) Assert.Equal(1, cells[i - 1].GetDistanceTo(cells[i]));
            Assert.Equal(goal, grid.GetCell(arena["Striker"].GetRef()));
            // the turn ends with the body on the goal, after it went round the Gunner's cell frame by frame
            Assert.Equal(grid.GetCellPosition(goal, Arena.CellSize), atEnd.Value);
            var blocked = grid.GetCellPosition(new CellCoordinates(0, 1), Arena.CellSize);
            var step = Vector3.Distance(grid.GetCellPosition(cells[0], Arena.CellSize), grid.GetCellPosition(cells[1], Arena.CellSize));
            Assert.True(positions.Distinct().Count() > 5);
            Assert.All(positions, p => Assert.True(Vector3.Distance(p, blocked) > 0.8f * step));
        }
    }
}
