/*
 * Builds model and view components on Unity GameObjects the way a loaded scene would hold them,
 * then checks what they show: a robot card's texts, the battle board's response to taps, and a
 * participant's health HUD. Each test starts from master data with four robots, three pilots and
 * three robot levels, and tests that need a player call Player. Node keeps each object inactive
 * until its components and private fields are set. The board runs on a reduced simulation whose
 * turn actions come from a list the test fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.ATB.AI;
using BridaFen.Robocon.Domain.Battle.FX;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Stats;
using BridaFen.Robocon.Presentation.Battle;
using BridaFen.Robocon.Presentation.Battle.ATB;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Supernova.Client;
using LCD;
using LCD.Payment;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Robocon.Tests
{
    /// <summary>
    /// The robot card, the battle board's taps and a participant's HUD through their own models
    /// and views, on GameObject trees as a scene would hold them, with master data and the player
    /// set as the services leave them.
    /// </summary>
    public class PresentationTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so this runs before each one: the engine
        /// and registry are reset, any synced player is cleared and new master data is set.
        /// </summary>
        public PresentationTests()
        {
            Engine.Reset();
            Registry.Clear();
            SuperNovaModelManager.Instance.Set<GamerSync>(null);
            SuperNovaModelManager.Instance.Set(Master());
        }

        /// <summary>
        /// Runs after every test and clears the player and the master data, so nothing set by one
        /// test reaches the next.
        /// </summary>
        public void Dispose()
        {
            Engine.Reset();
            Registry.Clear();
            SuperNovaModelManager.Instance.Set<Gamer>(null);
            SuperNovaModelManager.Instance.Set<MasterData>(null);
        }

        // ---- master data and player ----

        static MasterData Master()
        {
            var races = new Dictionary<int, Race> { { 1, new Race { Id = 1, Name = "Human" } }, { 2, new Race { Id = 2, Name = "Cyborg" } } };
            // Robot levels begin at 0, 100 and 300 XP, so 150 XP is level 2 and 300 XP is level 3.
            return new MasterData
            {
                Robot = new[] { Robot(101, "Alpha", 3, 1), Robot(102, "Bravo", 5, 2), Robot(103, "Charlie", 4, 1), Robot(104, "Delta", 4, 1) }.ToDictionary(r => r.Id),
                RobotLevel = new List<RobotLevel> { new RobotLevel { Level = 1, Xp = 0 }, new RobotLevel { Level = 2, Xp = 100 }, new RobotLevel { Level = 3, Xp = 300 } },
                PlayerLevel = new List<PlayerLevel> { new PlayerLevel { Level = 1, Xp = 0, MaxEnergy = 20, MaxRobotLevel = 10 } },
                CoreVersion = new Dictionary<int, CoreVersion>(),
                CoreModuleAssignment = new List<CoreModuleAssignment>(),
                Race = races,
                Pilot = new[] { Pilot(201, "Ann", 1), Pilot(202, "Ben", 2), Pilot(203, "Cid", 1) }.ToDictionary(p => p.Id),
                KeyValue = new Dictionary<string, KeyValue> { { "campaign_energy_recharge_time", new KeyValue { Value = "300" } } },
            };
        }

        static Robot Robot(int id, string name, int grade, int clazz)
        {
            // Every robot has 1000 HP, growing by 20 per level, and a mobility of 3, so the
            // expected numbers are the same whichever id a test uses.
            return new Robot { Id = id, FamilyId = id, Name = name, Grade = grade, Clazz = clazz, Hp = 1000, HpGrowth = 20, Mobility = 3, Agility = 10 };
        }

        static Pilot Pilot(int id, string name, int race)
        {
            // A pilot's HP is its id, which keeps the values distinct between pilots.
            return new Pilot { Id = id, FamilyId = id, Name = name, RaceId = race, Hp = id };
        }

        static GamerRobot Owned(int id, long xp = 0, int obtainedAt = 0)
        {
            // Owned robots start with no skills, and their xp decides the level a card shows.
            return new GamerRobot { RobotBodyId = id, Xp = xp, OSVer = 1, ObtainedAt = obtainedAt, Skills = new Dictionary<int, GamerRobotSkill>() };
        }

        static Gamer Player(params GamerRobot[] robots)
        {
            // The player owns the given robots and all three pilots, and last recovered campaign
            // energy 100 seconds before the current server time.
            var gamer = new Gamer
            {
                RobotBodys = robots.ToDictionary(r => r.RobotBodyId),
                Pilots = new[] { 201, 202, 203 }.ToDictionary(id => id, id => new GamerPilot { PilotId = id, ObtainedAt = id }),
                Stats = new GamerStats { CampaignEnergy = 5, LastCampaignEnergyRecoverTime = (int)ServerTime.CurrentServerUnixTime - 100 },
            };
            // Stored in the model manager; the card tests use only this and ignore the returned
            // object.
            SuperNovaModelManager.Instance.Set(gamer);
            return gamer;
        }

        // ---- scene building ----

        /// <summary>
        /// An object of a screen: inactive while its components and inspector values are set, as a
        /// scene is loaded, then woken.
        /// </summary>
        static GameObject Node(string name, GameObject parent, Action<GameObject> build)
        {
            var go = new GameObject(name);
            // Deactivated before any component is added, so Unity holds back their Awake and
            // OnEnable until build has set their fields.
            go.SetActive(false);
            if (parent != null)
            {
                // Parenting happens before build, so children already sit under their parent when
                // they wake.
                go.transform.SetParent(parent.transform);
            }
            build(go);
            // Activation wakes the components with their fields in place, together with any
            // children created inside build.
            go.SetActive(true);
            return go;
        }

        static T Add<T>(GameObject go, params object[] fields) where T : Component
        {
            var component = go.AddComponent<T>();
            // fields holds name and value pairs in turn, so its length must be even; an odd length
            // makes fields[i + 1] throw.
            for (int i = 0; i < fields.Length; i += 2)
            {
                Registry.SetField(component, (string)fields[i], fields[i + 1]);
            }
            return component;
        }

        /// <summary>
        /// A text child that shows the model above it through view V.
        /// </summary>
        static Text TextView<V>(GameObject parent, params object[] fields) where V : Component
        {
            Text text = null;
            Node(typeof(V).Name, parent, go =>
            {
                text = go.AddComponent<Text>();
                // The Text is passed first as _uiComponent, followed by any extra pairs, so the
                // view draws into this node's own Text.
                Add<V>(go, new object[] { "_uiComponent", text }.Concat(fields).ToArray());
            });
            return text;
        }

        // ---- the robot card ----

        [Fact]
        public void RobotCardShowsLevelAndStatsOfTheRobotSet()
        {
            Player();
            GamerRobotModel model = null;
            // The model sits on the card root, and each TextView below adds a child node under it.
            var card = Node("Card", null, go => model = go.AddComponent<GamerRobotModel>());
            var level = TextView<GamerRobotLevelView>(card);
            var hp = TextView<GamerRobotHPView>(card);
            var mobility = TextView<GamerRobotMobilityView>(card);

            model.SetModel(Owned(103, xp: 150));

            // 150 XP is level 2, one step of HP growth above level 1.
            Assert.Equal("2", level.text);
            // {0:n0} uses the current culture's group separator, so the expected text is built the
            // same way rather than written out.
            Assert.Equal(string.Format("{0:n0}", 1020), hp.text);
            Assert.Equal("3", mobility.text);
        }

        [Fact]
        public void RobotCardEmptiesItsLevelWhenTheRobotIsCleared()
        {
            Player();
            GamerRobotModel model = null;
            var card = Node("Card", null, go => model = go.AddComponent<GamerRobotModel>());
            var level = TextView<GamerRobotLevelView>(card);
            // 300 XP reaches the level 3 threshold exactly.
            model.SetModel(Owned(101, xp: 300));
            Assert.Equal("3", level.text);

            // Clearing the robot empties the model, and the level text becomes an empty string
            // rather than a zero.
            model.SetModel(null);

            Assert.True(model.IsEmpty);
            Assert.Equal("", level.text);
        }

        // ---- the battle board ----

        /// <summary>
        /// A battle reduced to what the board asks of it: a real grid and turn order, and the
        /// participants.
        /// </summary>
        class Simulation : IBattleSimulation
        {
            /// <summary>
            /// Filled by Join in the order robots join; GetParticipants returns this same list.
            /// </summary>
            public readonly List<IBattleParticipant> participants = new List<IBattleParticipant>();

            public Simulation()
            {
                // The grid and the turn controller both receive this simulation.
                Grid = new HexGrid(this, 2);
                TurnController = new TurnController(this);
                TurnActionFactory = new ActionFactory();
            }

            /// <summary>
            /// Each of these members returns null or a constant.
            /// </summary>
            public Team PlayerTeam { get { return null; } }
            public int PlayerTeamID { get { return TeamID.Ally; } }
            public ISkillService SkillService { get { return null; } }
            public IRandomNumberGenerator Random { get { return null; } }
            public IDamageCalculator DamageCalculator { get { return null; } }
            public IFXFactory FXFactory { get { return null; } }
            public IFXPresetRepository FXPresetRepo { get { return null; } }
            public TurnController TurnController { get; private set; }
            public ITurnActionFactory TurnActionFactory { get; private set; }
            public IGrid Grid { get; private set; }
            public float Time { get { return 0; } }
            public IEnumerable<IBattleParticipant> GetParticipants() { return participants; }
            /// <summary>
            /// Returns the first participant that equals the reference, or null when none does.
            /// </summary>
            public IBattleParticipant GetParticipant(ParticipantRef participantRef) { return participants.FirstOrDefault(p => participantRef == p); }
        }

        /// <summary>
        /// Offers the actions the test lists, of the types asked for.
        /// </summary>
        class ActionFactory : ITurnActionFactory
        {
            public readonly List<ITurnAction> actions = new List<ITurnAction>();

            public IEnumerable<ITurnAction> CreateValidActions(ITurnObject turn, IEnumerable<TurnActionType> actionTypes)
            {
                // Only actions of a requested type whose source is the turn's participant are
                // offered, and ToList gives the caller its own list.
                return actions.Where(a => actionTypes.Contains(a.Type) && a.Source == turn.Participant).ToList();
            }
        }

        /// <summary>
        /// Strategies without metrics, so the first offered action is the best one and no
        /// projection of the battle is made.
        /// </summary>
        class FirstActionStrategies : IScoringStrategyFactory
        {
            public ScoringStrategy Create(int id, string name, float[] useSkillProbabilities, params KeyValuePair<ScoringMetricType, FilterCriteriaType>[] metrics)
            {
                // The metrics are dropped, so the strategy holds only its id, its name and the
                // skill probabilities.
                return new ScoringStrategy(id, name, useSkillProbabilities);
            }
        }

        class Board
        {
            public Simulation simulation = new Simulation();
            public BoardModel model;
            public Board3DView view;
            public CellRepresentationRepository cells;
            public RobotParticipant ally, enemy;
            public CellCoordinates start, free;
            public WaitTurnAction stay, move;
            public TriggerSkillTurnAction attack;

            public IGrid Grid { get { return simulation.Grid; } }

            /// <summary>
            /// A cell tapped on the 3D board: the world point the pointer's ray hit.
            /// </summary>
            public void Tap(CellCoordinates cell)
            {
                // Built with no event system; the raycast result holds only a world position, the
                // cell's position at the model's cell size, as a ray hitting that cell would
                // report.
                var tap = new PointerEventData(null);
                tap.pointerCurrentRaycast = new RaycastResult { worldPosition = Grid.GetCellPosition(cell, model.CellSize) };
                view.OnTap(tap);
            }
        }

        static RobotParticipant Join(Board board, int team, float gauge, IScoringStrategyRepository strategies, IScoringBoardFactory scoring)
        {
            // The robot's master entry is built here with id 900 plus the team id, not looked up
            // in master data.
            var robot = new RobotParticipant(team, 0, new RobotStats(Robot(900 + team, "R" + team, 3, 1)), null, 0);
            robot.SetupSkills(new SkillFactory(new SkillEffectFactory()));
            // The robot joins the participant list and the grid before Setup; Register runs first,
            // as Setup's argument, with 100 and the given gauge.
            board.simulation.participants.Add(robot);
            board.Grid.AddParticipant(robot.GetRef());
            robot.Setup(board.simulation, board.simulation.TurnController.Register(robot, 100, gauge), null);
            // Each robot carries an AI component built from the shared strategies and scoring,
            // which is what acts for it in auto mode.
            robot.AddComponent<IATBAIComponent>(new ATBAIComponent(strategies, scoring, false));
            return robot;
        }

        /// <summary>
        /// The board as the battle's loader sets it, with the player's robot about to act: it may
        /// stay, step to a free neighbour cell or attack the enemy from where it stands.
        /// </summary>
        static Board PlayersTurn()
        {
            var board = new Board();
            var strategies = new ScoringStrategyRepository(new FirstActionStrategies(), null);
            var scoring = new ScoringBoardFactory(board.simulation, new SkillEffectPool());
            // The ally's gauge is 100 and the enemy's is 60; the board tests rely on the ally
            // holding the turn after the single Tick below.
            board.ally = Join(board, TeamID.Ally, 100, strategies, scoring);
            board.enemy = Join(board, TeamID.Enemy, 60, strategies, scoring);

            var me = board.ally.GetRef();
            board.start = board.Grid.GetCell(me);
            // The move target is the first free cell within one step of the start that is not the
            // start itself; First throws if no such cell exists.
            board.free = board.Grid.GetFreeCellsAround(me, board.start, 1).First(c => c != board.start);
            var actions = ((ActionFactory)board.simulation.TurnActionFactory).actions;
            // Stay is a wait along a one-cell path on the start cell, and move is a wait along the
            // grid's path to the free cell.
            board.stay = new WaitTurnAction(me, new GridPath(0, new[] { board.start }), 50);
            board.move = new WaitTurnAction(me, board.Grid.FindPath(me, board.start, board.free), 50);
            // The attack uses the ally's attack skill on the enemy, with its pattern placed at the
            // ally's own cell.
            board.attack = new TriggerSkillTurnAction(TurnActionType.Attack, board.ally.AttackSkill, board.enemy.GetRef(),
                new CellPatternTransform(board.start), new[] { board.enemy.GetRef() }, 100);
            actions.AddRange(new ITurnAction[] { board.stay, board.move, board.attack });

            // Every grid cell gets a representation, so the test can read the target status of
            // whichever cell it taps.
            board.cells = new CellRepresentationRepository(board.Grid.Cells);
            foreach (var cell in board.Grid.Cells)
            {
                board.cells.Set(cell, new CellRepresentation(cell, board.Grid));
            }
            Node("Board", null, go =>
            {
                // _cellSize is set while the node is still inactive, before the board model wakes;
                // Tap places its pointer at this same cell size.
                board.model = Add<BoardModel>(go, "_cellSize", 2f);
                board.view = go.AddComponent<Board3DView>();
            });
            // The model receives the simulation, its action factory, the strategies, the scoring
            // and the cells; the Tick that follows starts the ally's turn.
            board.model.SetModel(board.simulation, board.simulation.TurnActionFactory, strategies, scoring, board.cells);
            board.simulation.TurnController.Tick();
            return board;
        }

        [Fact]
        public void TappedEnemyIsAttackedAndTapsOutsideThePlayersControlAreIgnored()
        {
            var board = PlayersTurn();
            var enemyCell = board.Grid.GetCell(board.enemy.GetRef());

            board.Tap(enemyCell);

            // Tapping the enemy's cell picks the attack aimed at that enemy and marks the cell as
            // an enemy target.
            Assert.Same(board.attack, board.model.CurrentTurn.currentAction);
            Assert.Same(board.enemy, board.model.CurrentTurn.currentTarget);
            Assert.Equal(CellRepresentation.CellTargetStatus.ENEMY, board.cells.Get(enemyCell).CellTargetSelectionStatus);

            // With auto on, the robot's AI takes the turn and the player's taps no longer count.
            board.model.AutoModeOn = true;
            Assert.True(board.simulation.TurnController.ActiveTurn.IsExecuting);
            // A tap on the free cell must leave the attack in place, and the turn must no longer
            // accept input.
            board.Tap(board.free);

            Assert.Same(board.attack, board.model.CurrentTurn.currentAction);
            Assert.False(board.model.IsCurrentTurnInteractable);
        }

        // ---- a participant's HUD ----

        static BattleParticipantHud Hud(out Slider bar, out Text percent)
        {
            BattleParticipantHud hud = null;
            // The two models are added before the HUD itself, because the argument array is built
            // before Add runs; they are then set as the HUD's private references.
            var root = Node("Hud", null, go => hud = Add<BattleParticipantHud>(go,
                "_participantReference", go.AddComponent<BattleParticipantModel>(),
                "_participantBodyReference", go.AddComponent<RobotBodyModel>()));
            Slider slider = null;
            Node("Bar", root, go =>
            {
                slider = go.AddComponent<Slider>();
                Add<BattleParticipantRemainingHealthBarView>(go, "_uiComponent", slider);
            });
            // A lambda cannot assign an out parameter, so the slider is captured in a local and
            // copied out here.
            bar = slider;
            percent = TextView<BattleParticipantRemainingHealthPercentView>(root);
            return hud;
        }

        static RobotParticipant Fighter()
        {
            // Robot 101 from master data, whose 1000 HP set the bar's maximum.
            return new RobotParticipant(TeamID.Ally, 0, new RobotStats(SuperNovaModelManager.Instance.Get<MasterData>().Robot[101]), null, 0);
        }

        [Fact]
        public void HudFollowsItsParticipantsHealth()
        {
            Slider bar;
            Text percent;
            var hud = Hud(out bar, out percent);
            var robot = Fighter();

            hud.Setup(robot);
            Assert.Equal(1000f, bar.maxValue);
            Assert.Equal(1000f, bar.value);
            Assert.Equal("100%", percent.text);

            // Losing 250 of 1000 HP leaves 750, shown as 75%.
            robot.ReceiveDamage(new HardDamageInfo { Damage = 250 });
            Assert.Equal(750f, bar.value);
            Assert.Equal("75%", percent.text);

            // The heal adds 100 back, giving 850 and 85%.
            robot.ReceiveHeal(100);
            Assert.Equal(850f, bar.value);
            Assert.Equal("85%", percent.text);
        }

        [Fact]
        public void HudHidesWhenItsParticipantDies()
        {
            Slider bar;
            Text percent;
            var hud = Hud(out bar, out percent);
            var robot = Fighter();
            hud.Setup(robot);

            // Damage far beyond the 1000 HP leaves the bar at zero rather than below it, marks the
            // robot dead and deactivates the HUD's object.
            robot.ReceiveDamage(new HardDamageInfo { Damage = 5000 });

            Assert.Equal(0f, bar.value);
            Assert.True(robot.IsDead);
            Assert.False(hud.gameObject.activeSelf);
        }
    }
}
