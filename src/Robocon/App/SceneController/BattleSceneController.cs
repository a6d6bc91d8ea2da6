/*
 * Runs a multi-wave battle scene from asset loading to the final result. Setup loads the lights
 * scene and builds the domain Battle, skill service, effect factories and effect pool from
 * master-data tuning. It then preloads projectile prefabs, FX presets and hex icons while the
 * environment scene loads in parallel, and reports through a callback once both finish. Run plays
 * the stored waves in order. Each wave runs a transition, board setup and deployment, then ticks
 * Battle once per frame until it gets a result, and that result is mapped to a BattleResult.
 * Battle, _waves, the factories and the pool are all filled by Setup, and Run relies on them, so
 * Setup has to complete first.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.ResourceLoader;
using BridaFen.MVP.Scenes.Base;
using BridaFen.PerfLib.Profiling;
using BridaFen.Robocon.App.AssetBundles;
using BridaFen.Robocon.App.Audio;
using BridaFen.Robocon.App.Battle;
using BridaFen.Robocon.App.Battle.ATB;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.App.PopupControllers;
using BridaFen.Robocon.App.Scenes.Controllers;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.ATB.AI;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Stats;
using BridaFen.Robocon.Presentation.Battle;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Toolkit.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace BridaFen.Robocon.App.SceneController
{
    /// <summary>
    /// Scene controller bound to a BattleModel. It owns the battle lifecycle for the scene and
    /// hands itself to the BattleSceneModel as that model's data source.
    /// </summary>
    [Inspect]
    public class BattleSceneController :
        BaseSceneController<BattleModel>,
        IBattleSceneController
    {
        /// <summary>
        /// Set from the pause popup's close callback. The wave tick loop checks it every frame and
        /// turns the current wave into a Forfeit as soon as it is true.
        /// </summary>
        private bool _quitted;
        
        // Initialization
        private bool _isReady;
        /// <summary>
        /// Built at the end of SetupBattle and passed to _board.Setup for every wave, together with
        /// the scoring board factory below.
        /// </summary>
        private IScoringStrategyRepository _strategyRepo;
        private IScoringBoardFactory _scoringBoardFactory;
        /// <summary>
        /// Goes None when a wave starts, Started after deployment and the one-second pause, and
        /// Finished after the end-of-wave text cut-in. Read through the WaveState property.
        /// </summary>
        private WaveState _waveState;
        
        /// <summary>
        /// Minimum time in seconds that the wave transition stays on screen. Board loading time
        /// counts toward it, so a 0.5 s load leaves a 1.5 s wait and a 3 s load leaves none.
        /// </summary>
        [SerializeField]
        private float _minWaveTransitionDuration = 2.0f;
        /// <summary>
        /// Seconds to hold on the focused participant before the turn controller is allowed to
        /// continue into the turn.
        /// </summary>
        [SerializeField]
        private float _preTurnBeganDelay = 1.0f;
        /// <summary>
        /// Seconds to wait after a turn ends before the phase is updated and the turn controller
        /// continues.
        /// </summary>
        [SerializeField]
        private float _postTurnEndedDelay = 1.0f;
        
        // Components
        [SerializeField]
        private BoardLoader _board;
        [SerializeField]
        private BattleSceneModel _battleSceneModel;
        /// <summary>
        /// Pool of projectile prefabs. PreloadWavesCoroutine parents inactive instances under its
        /// transform, then calls Setup on it once all loads are done.
        /// </summary>
        [SerializeField]
        private ProjectileFactory _projectileFactory;
        /// <summary>
        /// Pool of hex icon prefabs, filled the same way as the projectile pool with two instances
        /// per icon name.
        /// </summary>
        [SerializeField]
        private SkillHexIconFactory _skillHexIconFactory;
        /// <summary>
        /// Receives the two reticle FX assets and is then set up with the audio manager at the end
        /// of preloading.
        /// </summary>
        [SerializeField]
        private FXFactory _fxFactory;
        /// <summary>
        /// Holds the FX presets from the loaded skills and both robot presets, each with a pool
        /// count.
        /// </summary>
        [SerializeField]
        private FXPresetRepository _fxPresetRepo;
        [SerializeField]
        private Transform _hudRoots;
        [SerializeField]
        private Transform _playerRobot2DHudRoot;
        [SerializeField]
        private Transform _playerRobot3DHudRoot;
        [SerializeField]
        private GameObject _playerRobotHudPrefab;
        /// <summary>
        /// Kept at alpha 0 during setup, transitions and cut-ins. It is raised to 1 only while a
        /// wave's tick loop runs.
        /// </summary>
        [SerializeField]
        private CanvasGroup _battleHUDCanvasGroup;
        /// <summary>
        /// Registered in the preset repository with a count of 5 and passed to _board.Setup for
        /// every wave; the opponent preset below is handled the same way.
        /// </summary>
        [SerializeField]
        private RobotFXPreset _playerRobotFXPreset;
        [SerializeField]
        private Transform _opponentRobot2DHudRoot;
        [SerializeField]
        private Transform _opponentRobot3DHudRoot;
        [SerializeField]
        private GameObject _opponentRobotHudPrefab;
        [SerializeField]
        private RobotFXPreset _opponentRobotFXPreset;
        [SerializeField]
        private FXPreset _knockbackFXPreset;
        /// <summary>
        /// Ally and enemy reticle FX assets, each added to the FX factory with a count of 5 before
        /// its Setup call.
        /// </summary>
        [SerializeField]
        private FXAsset _allyReticleFX;
        [SerializeField]
        private FXAsset _enemyReticleFX;
        /// <summary>
        /// Text target for the one-second cut-ins; it is cleared afterwards.
        /// </summary>
        [SerializeField]
        [FormerlySerializedAs("waveText")]
        private Text _waveText;
        /// <summary>
        /// Root of the loaded environment scene, reparented under this controller. It is destroyed
        /// before a reload and in OnDestroy.
        /// </summary>
        private Environment _environment;
        /// <summary>
        /// Created in Awake and bound to this GameObject. The same factory feeds the skill
        /// service's context and the Battle constructor.
        /// </summary>
        private BridaFen.Concurrency.Unity.UnityConcurrencyContextFactory _concurrencyContextFactory;
        /// <summary>
        /// If not assigned in the inspector, Awake looks for it on this object, then on its
        /// children, and adds one as a last resort.
        /// </summary>
        [SerializeField]
        private BridaFen.TimeModule.UnityTimeProvider _timeProvider;
        /// <summary>
        /// Parent for the debug menu; the menu is skipped when this is unassigned.
        /// </summary>
        [SerializeField]
        private Transform _uiRoot;
        [SerializeField]
        private WaveTransition _waveTransition;
        [SerializeField]
        private GameObject _cutin;

        private AudioManager _audioManager;
        private ISkillEffectFactory _skillEffectFactory;

        /// <summary>
        /// Copied from the model during setup. RunCoroutine walks it in array order.
        /// </summary>
        [Inspect]
        private BattleWave[] _waves;

        /// <summary>
        /// Created in SetupBattle. The same instance is kept across all waves, and Battle.SetupWave
        /// switches it to each new wave.
        /// </summary>
        [Inspect]
        public Domain.Battle.Battle Battle { get; private set; }
        public Environment Environment { get { return _environment; } }
        private SkillService _skillService;
        /// <summary>
        /// Effect pool sized per skill effect archetype in SetupBattle and shared with the board
        /// and the scoring board factory.
        /// </summary>
        private SkillEffectPool _skillEffectPool;
        /// <summary>
        /// Battle time at which the last analytics heartbeat was sent; a new one is sent once 10
        /// battle seconds have passed since then.
        /// </summary>
        private float _lastHeartbeat;
        /// <summary>
        /// Object tagged LightProbes from the lights scene. It is reparented under this controller
        /// and destroyed in OnDestroy.
        /// </summary>
        private GameObject _lights;

        /// <summary>
        /// Set only on the success path of SetupCoroutine, and only after the success callback has
        /// returned, so code inside that callback still reads false.
        /// </summary>
        public override bool IsReady { get { return _isReady; } }

        #region UnityEvents
        /// <summary>
        /// Prepares the controller before any setup. It shows the cut-in object, enables
        /// multi-touch until OnDestroy, creates the concurrency factory, resolves a time provider
        /// and caches the audio manager.
        /// </summary>
        private void Awake() {
            _cutin.SetActive(true);
            Input.multiTouchEnabled = true;
            _concurrencyContextFactory = new BridaFen.Concurrency.Unity.UnityConcurrencyContextFactory(this.gameObject);
            if (_timeProvider == null) _timeProvider = this.gameObject.GetComponent<BridaFen.TimeModule.UnityTimeProvider>();
            if (_timeProvider == null) _timeProvider = this.gameObject.GetComponentInChildren<BridaFen.TimeModule.UnityTimeProvider>();
            if (_timeProvider == null) _timeProvider = this.gameObject.AddComponent<BridaFen.TimeModule.UnityTimeProvider>();
            _audioManager = InstanceService.instance.AudioManager;

            // SetupCoroutine loads the lights scene in Single mode, which unloads the current
            // scenes. Without this call the controller would be destroyed by that load. Objects
            // reparented under it, such as the lights and the environment, survive with it.
            DontDestroyOnLoad(gameObject);

            // The debug menu is built only when debug features are enabled and a UI root exists.
            // SetParent with false keeps the prefab's local layout under the UI root.
            if (_uiRoot != null && AppConfig.IsDebugStuffEnabled) {
                // Debug Menu
                UnityEngine.Object prefab = Resources.Load("BattleDebugMenu");
                if (prefab != null) {
                    GameObject menu = Instantiate(prefab) as GameObject;
                    if (menu != null) {
                        menu.transform.SetParent(_uiRoot, false);
                    }
                }
            }
        }

        /// <summary>
        /// Turns multi-touch back off and destroys the board, environment and lights objects so
        /// that none of them outlives the controller.
        /// </summary>
        private void OnDestroy() {
            Input.multiTouchEnabled = false;
            if (_board != null) {
                Destroy(_board.gameObject);
                _board = null;
            }

            if( _environment != null ) {
                Destroy(_environment.gameObject);
                _environment = null;
            }
            if(_lights != null) {
              Destroy(_lights);
            }
        }
        #endregion

        /// <summary>
        /// Searches for the BattleSceneModel only if none was assigned. If the search also fails,
        /// it logs a warning and returns with the field still null.
        /// </summary>
        public override void Initialize() {
            if (_battleSceneModel == null) {
                _battleSceneModel = this.FindComponentBottom<BattleSceneModel>(true);
                if (_battleSceneModel == null) {
                    Log.Warning("Still no battle scene model, crap!");
                    return;
                }
            }
        }

        public WaveState WaveState { get { return _waveState; } }

        /// <summary>
        /// Returns at once. The callback later gets null on success or the first error found, and
        /// IsReady turns true only on success.
        /// </summary>
        public void Setup(Action<Exception> callback = null) {
            this.StartCoroutine(Recorder.RecordCoroutine("Setup", 1, "Battle", this.SetupCoroutine(callback)));
        }


        /// <summary>
        /// Loads lights, builds the battle, starts the preload and the environment load together,
        /// waits for both, then finishes environment setup and refreshes its shaders.
        /// </summary>
        private IEnumerator SetupCoroutine(Action<Exception> callback) {
            Recorder.RecordAction("LoadLightsScene", 3, "Battle", () => {
                UnityEngine.SceneManagement.SceneManager.LoadScene("Lights", UnityEngine.SceneManagement.LoadSceneMode.Single);
            });
            // A non-async LoadScene completes on the next frame, so the tag search waits one frame
            // for the lights objects to exist.
            yield return null;
            // A missing lights object is only logged, and setup continues without it.
            _lights = GameObject.FindWithTag("LightProbes");
            if(_lights == null) {
              Log.Debug("Could not find light scene");
            } else {
              _lights.transform.SetParent(this.transform, true);
            }

            int environmentId = _modelData.environmentId;
            Team playerTeam = _modelData.playerTeam;
            BattleWave[] waves = _modelData.waves;

            // SetupBattle runs synchronously here because it calls SetupSkills on every
            // participant before PreloadWaves reads their Skills to decide what to load.
            Recorder.RecordAction("SetupBattle", 3, "Battle", () => {
                this.SetupBattle(waves, playerTeam);
            });

            // The preload and the environment load run at the same time. Each completion callback
            // sets its own flag and error, and the loop below polls both flags.
            bool preloaded = false;
            Exception preloadError = null;
            this.PreloadWaves(waves, (Exception e) => {
                preloadError = e;
                preloaded = true;
            });

            _waves = waves;

            if (_battleSceneModel != null) { _battleSceneModel.SetModel(this); }

            bool environmentLoaded = false;
            Exception environmentLoadError = null;
            LoadEnvironment(environmentId, (Exception e) => {
                environmentLoadError = e;
                environmentLoaded = true;
            });

            while (!preloaded || !environmentLoaded) {
                yield return null;
            }

            // Only one outcome is reported, in this order of precedence: preload error, then
            // environment error, then a missing environment. Any of them leaves _isReady false.
            if (preloadError != null) {
                if (callback != null) { callback(preloadError); }
            }
            else if (environmentLoadError != null) {
                if (callback != null) { callback(environmentLoadError); }
            }
            else if (_environment == null) {
                if (callback != null) { callback(new Exception("Null environment!")); }
            }
            else {
                Recorder.RecordAction("EnvironmentSetup", 3, "Battle", () => {
                    _environment.Setup(Battle);
                });

                // The HUD stays hidden until a wave's tick loop starts.
                this._battleHUDCanvasGroup.alpha = 0;

                // AssetBundling on Unity 5 breaks material shaders, fix it here
                Recorder.StartTimer("ShaderRefresh", 3, "Battle");
                Renderer[] environmentRenderers = _environment.GetComponentsInChildren<Renderer>();

                // Materials are collected into a set, so a material shared by several renderers is
                // processed only once.
                var environmentMaterials = new HashSet<Material>();
                foreach (var environmentRenderer in environmentRenderers) {
                    var materials = environmentRenderer.sharedMaterials;
                    for (int i = 0, l = materials.Length; i < l; i++) {
                        var material = materials[i];
                        if (material == null) { continue; }
                        environmentMaterials.Add(material);
                    }
                }

                foreach (var material in environmentMaterials) {
                    var shaderName = material.shader.name;
                    // The shader is looked up again by its own name. If a shader of that name is
                    // found, it replaces the reference on the material; otherwise the original
                    // shader is kept. Because these are shared materials, the change applies to
                    // every renderer that uses them.
                    var replacementShader = Shader.Find(shaderName);
                    if (replacementShader != null) {
                        material.shader = replacementShader;
                    }
                }
                Recorder.StopTimer("ShaderRefresh", 3, "Battle");
                if (callback != null) { callback(null); }

                _isReady = true;
            }
        }

        /// <summary>
        /// Builds the skill service and the Battle, registers one effect factory per
        /// SkillEffectType, and sizes the effect pool. It also creates the AI scoring repository
        /// and the scoring board factory. Every tuning value is read by key from the master data
        /// key/value table.
        /// </summary>
        private void SetupBattle(BattleWave[] waves, Team playerTeam) {
            float animationSafeHandlerTimeout = ThriftMasterData.KeyValue.GetFloatValue("animation_safe_timeout", 2.5f);
            float animationMaxHandlerTimeout = ThriftMasterData.KeyValue.GetFloatValue("animation_max_timeout", 5f);
            _skillService = new SkillService(
                _concurrencyContextFactory.Create("SkillService"),
                _projectileFactory,
                animationSafeHandlerTimeout,
                animationMaxHandlerTimeout
            );
            _skillService.isVerbose = true;

            // The random number generator is seeded from the model, so the battle's random stream
            // depends only on that seed.
            RandomNumberGenerator random = new RandomNumberGenerator(_modelData.seed);

            float minDamageMult = ThriftMasterData.KeyValue.GetFloatValue("min_damage", 1f);
            float maxHitRate = ThriftMasterData.KeyValue.GetFloatValue("max_hit_rate", 1f);
            float minHitRate = ThriftMasterData.KeyValue.GetFloatValue("min_hit_rate", 0f);
            float baseAttackHitRate = ThriftMasterData.KeyValue.GetFloatValue("attack_base_hit_rate", 0.6f);
            float addAttackHitRate = ThriftMasterData.KeyValue.GetFloatValue("attack_add_hit_rate", 0.3f);
            float baseSkillHitRate = ThriftMasterData.KeyValue.GetFloatValue("skill_base_hit_rate", 0.9f);
            float addSkillHitRate = ThriftMasterData.KeyValue.GetFloatValue("skill_add_hit_rate", 0.1f);
            float baseCounterRate = ThriftMasterData.KeyValue.GetFloatValue("base_counter_attack_rate", 0.2f);
            float addCounterRate = ThriftMasterData.KeyValue.GetFloatValue("add_counter_attack_rate", 0.3f);
            float maxCounterRate = ThriftMasterData.KeyValue.GetFloatValue("max_counter_attack_rate", 1f);
            float comboMult = ThriftMasterData.KeyValue.GetFloatValue("combo_mult", 1.5f);
            float comboAffinityMatchMult = ThriftMasterData.KeyValue.GetFloatValue("combo_affinity_match_mult", 1.2f);
            float comboOrgMatchMult = ThriftMasterData.KeyValue.GetFloatValue("combo_org_match_mult", 1.2f);
            float affinityBonus = ThriftMasterData.KeyValue.GetFloatValue("affinity_bonus", 1.5f);
            float affinityPenalty = ThriftMasterData.KeyValue.GetFloatValue("affinity_penalty", 0.5f);
            float minDamageRand = ThriftMasterData.KeyValue.GetFloatValue("min_damage_rand", 0.95f);
            float maxDamageRand = ThriftMasterData.KeyValue.GetFloatValue("max_damage_rand", 1.05f);

            // The constructor takes its arguments in a different order from the reads above; for
            // example, minDamageRand comes second and the combo multipliers come last. Any new
            // value must be inserted by position.
            DamageCalculatorConfig config = new DamageCalculatorConfig(
                minDamageMult,
                minDamageRand,
                maxDamageRand,
                baseAttackHitRate,
                addAttackHitRate,
                baseSkillHitRate,
                addSkillHitRate,
                maxHitRate,
                minHitRate,
                baseCounterRate,
                addCounterRate,
                maxCounterRate,
                affinityBonus,
                affinityPenalty,
                comboMult,
                comboAffinityMatchMult,
                comboOrgMatchMult
            );

            Battle = new Domain.Battle.Battle(
                _modelData.stageId,
                _modelData.isPvP,
                _modelData.grid,
                playerTeam,
                random,
                config,
                _skillService,
                _fxFactory,
                _fxPresetRepo,
                _concurrencyContextFactory
            );
            // The service is built before Battle because Battle takes it as a constructor
            // argument. It is linked back to Battle afterwards, and its SkillBegan event is
            // forwarded to Battle.SkillBegan.
            _skillService.Setup(Battle);
            _skillService.SkillBegan += Battle.SkillBegan;

            int maxRobotLevel = ThriftMasterData.KeyValue.GetIntValue("robot_max_level", 99);
            // One buff factory instance serves the Buff, Debuff and Shield types. Several of the
            // other factories also receive the maximum robot level.
            var buffSkillFactory = new BuffSkillEffect.Factory(maxRobotLevel);
            var skillEffectFactory = new SkillEffectFactory();
            skillEffectFactory.Add(SkillEffectType.Damage, new DamageSkillEffect.Factory());
            skillEffectFactory.Add(SkillEffectType.PercentageDamage, new PercentageDamageSkillEffect.Factory());
            skillEffectFactory.Add(SkillEffectType.AttackDamage, new AttackDamageSkillEffect.Factory());
            skillEffectFactory.Add(SkillEffectType.Stun, new StunSkillEffect.Factory(maxRobotLevel));
            skillEffectFactory.Add(SkillEffectType.Heal, new HealSkillEffect.Factory());
            skillEffectFactory.Add(SkillEffectType.Buff, buffSkillFactory);
            skillEffectFactory.Add(SkillEffectType.Debuff, buffSkillFactory);
            skillEffectFactory.Add(SkillEffectType.Shield, buffSkillFactory);
            skillEffectFactory.Add(SkillEffectType.Sacrifice, new SacrificeSkillEffect.Factory());
            skillEffectFactory.Add(SkillEffectType.Silence, new SilenceSkillEffect.Factory(maxRobotLevel));
            skillEffectFactory.Add(SkillEffectType.DamageOverTime, new DamageOverTimeSkillEffect.Factory(maxRobotLevel));
            skillEffectFactory.Add(SkillEffectType.HealOverTime, new HealOverTimeSkillEffect.Factory());
            skillEffectFactory.Add(SkillEffectType.LifeSteal, new LifeStealSkillEffect.Factory());
            skillEffectFactory.Add(SkillEffectType.PercentageLifeSteal, new PercentageLifeStealSkillEffect.Factory());
            skillEffectFactory.Add(SkillEffectType.Knockback, new KnockbackSkillEffect.Factory(maxRobotLevel));
            skillEffectFactory.Add(SkillEffectType.HealBlock, new HealBlockSkillEffect.Factory(maxRobotLevel));
            skillEffectFactory.Add(SkillEffectType.Charm, new CharmSkillEffect.Factory(maxRobotLevel));
            skillEffectFactory.Add(SkillEffectType.Transport, new TransportSkillEffect.Factory());
            skillEffectFactory.Add(SkillEffectType.Resurrect, new ResurrectSkillEffect.Factory());
            ISkillFactory skillFactory = new SkillFactory(skillEffectFactory);
            
            // Participants are merged across all waves into a set, so a participant that appears
            // in several waves gets its skills set up and its pool space reserved only once.
            var participants = waves.Aggregate(
                new HashSet<IBattleParticipant>(),
                (agg, wave) => {
                    agg.UnionWith(wave.Participants);
                    return agg;
                }
            );
            
            _skillEffectPool = new SkillEffectPool(10, true);
            
            int boardCellCount = Battle.Grid.Cells.Count();
            foreach (var participant in participants) {
                participant.SetupSkills(skillFactory);

                int mobility = participant.Stats.Mobility;
                int movementPlusReach;
                foreach (var skill in participant.Skills) {
                    // if the skill has infinite range, ensure all cells on board/grid will be considered
                    movementPlusReach = skill.EffectPattern != EffectPattern.Null ? skill.EffectPattern.reach : skill.Range;
                    int maxCells = movementPlusReach >= 0 
                        ? Math.Min(boardCellCount, Battle.Grid.GetCellArea(movementPlusReach + mobility))
                        : boardCellCount;
                    foreach (var skillEffectArchetype in skill.SkillEffectArchetypes) {
                        // estimate worse-case scenario of target count for this skill and use it as bloc size
                        _skillEffectPool.Reserve(skillEffectArchetype, maxCells * Battle.Grid.Directions + Const.DECK_SIZE);
                    }
                }
            }

            _strategyRepo = new ScoringStrategyRepository(new ScoringStrategyFactory(), SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>());
            _scoringBoardFactory = new ScoringBoardFactory(
                Battle,
                _skillEffectPool,
                100
            );
        }

        /// <summary>
        /// Starts the preload coroutine under the profiling recorder and returns; completion is
        /// reported only through the callback.
        /// </summary>
        private void PreloadWaves(BattleWave[] waves, Action<Exception> callback = null) {
            this.StartCoroutine(Recorder.RecordCoroutine("PreloadWaves", 3, "Battle", this.PreloadWavesCoroutine(waves, callback)));
        }

        /// <summary>
        /// Estimates how many targets a skill's effects can hit. Self, Ally and Enemy give 1.
        /// NearbyAllies, AllAllies and any other type fall to DECK_SIZE, so unknown target types
        /// are sized for the largest count.
        /// </summary>
        private static int GetTargetCount(ISkill model) {
            switch (model.TargetType) {
                case SkillTargetType.Self:
                case SkillTargetType.Ally:
                case SkillTargetType.Enemy:
                    return 1;
                case SkillTargetType.NearbyAllies:
                case SkillTargetType.AllAllies:
                default:
                    return Const.DECK_SIZE;
            }
        }

        /// <summary>
        /// Counts how many instances each projectile prefab and FX preset may need across every
        /// skill of every wave. It starts asynchronous loads for them and loads hex icons one by
        /// one. Once every counter is done, it sets up the factories and registers the fixed robot
        /// and reticle FX.
        /// </summary>
        private IEnumerator PreloadWavesCoroutine(BattleWave[] waves, Action<Exception> callback) {
            var projectilePrefabWaveMaxCount = new Dictionary<string, int>();
            var fxPresetWaveMaxCount = new Dictionary<string, int>();

            // Compile what we have to load
            var skills = waves.Aggregate(
                new List<ISkill>(),
                (aggregate, w) => {
                    foreach (var p in w.Participants) {
                        aggregate.AddRange(p.Skills);
                    }
                    return aggregate;
                }
            );
            
            // Icon names come from each participant's attack skill and robot skills in Stats.
            // Duplicates collapse because the result is a set.
            var skillsHexIcons = waves.Aggregate(
                new HashSet<string>(),
                (aggregate, w) => {
                    foreach (var p in w.Participants) {
                        aggregate.Add(p.Stats.AttackSkill.hexIcon);
                        foreach(var s in  p.Stats.RobotSkills) {
                            aggregate.Add(s.hexIcon);
                        }
                    }
                    return aggregate;
                }
            );

            // Only skills that have a projectile type and a non-empty prefab name contribute.
            // Example: if three participants carry a skill using the same prefab, that prefab gets
            // a count of 3.
            var projectilePrefabs = skills
                .Where(s => s.ProjectileType != ProjectileType.None && !string.IsNullOrEmpty(s.ProjectilePrefab))
                .Select(s => s.ProjectilePrefab)
                .ToList();
            var projectileGroups = projectilePrefabs.GroupBy(p => p);
            foreach (var group in projectileGroups) {
                int existingCount;
                if (projectilePrefabWaveMaxCount.TryGetValue(group.Key, out existingCount)
                    && existingCount <= group.Count()) {
                    continue;
                }
                projectilePrefabWaveMaxCount[group.Key] = group.Count();
            }

            // Each skill adds its FX preset once. It adds its projectile FX preset, and the preset
            // of each non-null effect archetype, once per estimated target. Example: an
            // Enemy-target skill with a projectile preset and two effect presets adds 1 + 1 + 2 =
            // 4 entries, while an AllAllies skill adds 1 + 3 × DECK_SIZE.
            var fxPresets = skills.Aggregate(
                            new List<string>(),
                            (aggregate, s) => {
                                if (!string.IsNullOrEmpty(s.FXPreset)) {
                                    aggregate.Add(s.FXPreset);
                                }
                                var targetCount = GetTargetCount(s);
                                if (!string.IsNullOrEmpty(s.ProjectileFXPreset)) {
                                    for (int i = 0; i < targetCount; ++i) {
                                        aggregate.Add(s.ProjectileFXPreset);
                                    }
                                }
                                foreach (var effect in s.SkillEffectArchetypes)
                                {
                                    if (effect == null || string.IsNullOrEmpty(effect.Model.fxPreset)) {
                                      continue;
                                    }
                                    for (int i = 0; i < targetCount; ++i) {
                                        aggregate.Add(effect.Model.fxPreset);
                                    }
                                }
                                return aggregate;
                            }
                        );
            var fxPresetGroups = fxPresets.Where(p => p != null).GroupBy(p => p);
            foreach (var group in fxPresetGroups) {
                int existingCount;
                if (fxPresetWaveMaxCount.TryGetValue(group.Key, out existingCount) && existingCount <= group.Count()) {
                    continue;
                }
                fxPresetWaveMaxCount[group.Key] = group.Count();
            }

            // Both the success and failure paths increment the counter, so the wait loop always
            // ends. Load failures are logged only and never reach the callback.
            int projectileDoneCount = 0;
            foreach (var kv in projectilePrefabWaveMaxCount) {
                var path = AssetBundleNameHelper.GetAssetForProjectile(kv.Key);
                Singleton<AssetBundleManager>.instance.InstantiateAsset<GameObject>(path, true, BridaFen.ABLib.AssetBundlePriorityType.Medium, null, (Exception e, GameObject prefab) => {
                    if (e != null) {
                        Log.Error("Could not load projectile '{0}': {1}", kv.Key, e.ToString());
                        ++projectileDoneCount;
                        return;
                    }

                    // The instance is kept inactive under the factory and renamed to its key, and
                    // the pool holds at least DECK_SIZE of it.
                    prefab.transform.SetParent(_projectileFactory.transform, false);
                    prefab.SetActive(false);
                    prefab.name = kv.Key;
                    _projectileFactory.Add(kv.Key, prefab, Mathf.Max(Const.DECK_SIZE, kv.Value));
                    ++projectileDoneCount;
                });
            }
            int fxPresetDoneCount = 0;
            foreach (var kv in fxPresetWaveMaxCount) {
                var path = AssetBundleNameHelper.GetAssetForFXPreset(kv.Key);
                Singleton<AssetBundleManager>.instance.InstantiateAsset<FXPreset>(path, true, BridaFen.ABLib.AssetBundlePriorityType.Medium, null, (Exception e, FXPreset preset) => {
                    if (e != null) {
                        Log.Error("Could not load FXPreset '{0}': {1}", kv.Key, e.ToString());
                        ++fxPresetDoneCount;
                        return;
                    }
                    // The pool count is clamped to the range 2 to DECK_SIZE. A count of 1 becomes
                    // 2, and anything above DECK_SIZE becomes DECK_SIZE.
                    _fxPresetRepo.Add(preset, Mathf.Clamp(kv.Value, 2, Const.DECK_SIZE));
                    ++fxPresetDoneCount;
                });
            }

            var skillHexIconsDoneMax = skillsHexIcons.Count;
            var skillHexIconsDoneCount = 0;
            // Icons load one at a time from Common/HexIcons. Each iteration yields until the
            // loader is done or reports an error.
            foreach (var robotSkillHexIcon in skillsHexIcons) {
                string robotSkillHexIconPath = System.IO.Path.Combine("Common/HexIcons", robotSkillHexIcon);
                var loaderResponse = ResourceLoaderController.instance.LoadPrefabNow(robotSkillHexIconPath);
                while (!loaderResponse.IsDone && loaderResponse.Error == null) {
                    yield return null;
                }

                // A load error or a missing resource skips the icon without logging, but still
                // counts it as done.
                if(loaderResponse.Error != null) {
                    ++skillHexIconsDoneCount;
                    continue;
                }

                var resource = ResourceLoaderController.instance.GetResource(robotSkillHexIconPath, BridaFen.MVP.ResourceLoader.Messages.ResourceType.Prefab);
                if(resource == null){
                  ++skillHexIconsDoneCount;
                  continue;
                }

                GameObject prefab = GameObject.Instantiate(resource) as GameObject;
                if(prefab != null){
                  prefab.transform.SetParent(_skillHexIconFactory.transform, false);
                  prefab.SetActive(false);
                  prefab.transform.name = robotSkillHexIcon;
                  _skillHexIconFactory.Add(robotSkillHexIcon, prefab, 2);
                }
                ++skillHexIconsDoneCount;
            }

            // By this point the icon counter has already reached its maximum, so this loop is
            // effectively waiting for the asynchronous projectile and FX callbacks.
            while (projectileDoneCount < projectilePrefabWaveMaxCount.Count || fxPresetDoneCount < fxPresetWaveMaxCount.Count || skillHexIconsDoneCount < skillHexIconsDoneMax) {
                yield return null;
            }
            // An exception from any factory setup is passed to the callback instead of null, and
            // the coroutine stops there.
            try {
              Recorder.RecordAction("ProjectileFactorySetup", 3, "Battle", () => {
                  _projectileFactory.Setup();
              });

              Recorder.RecordAction("SkillHexIconFactorySetup", 3, "Battle", () => {
                    _skillHexIconFactory.Setup();
              });


              // The fixed robot presets and the reticle FX must be added before FXFactory.Setup
              // runs.
              _fxPresetRepo.Add(_playerRobotFXPreset, 5);
              _fxPresetRepo.Add(_opponentRobotFXPreset, 5);
              _fxFactory.Add(_allyReticleFX, 5);
              _fxFactory.Add(_enemyReticleFX, 5);

              Recorder.RecordAction("FXFactorySetup", 3, "Battle", () => {
                  _fxFactory.Setup(_audioManager, null, null);
              });
            }catch(Exception e) {
              if(callback != null) { callback(e); }
              yield break;
            }
            if (callback != null) { callback(null); }
        }

        /// <summary>
        /// Destroys any previous environment first. On failure, it also destroys a partly found
        /// environment before reporting the error. On success, it stores the environment in
        /// _environment.
        /// </summary>
        private void LoadEnvironment(int environmentId, Action<Exception> callback = null) {
          if (_environment != null) {
              Destroy(_environment.gameObject);
              _environment = null;
          }
          this.StartCoroutine(Recorder.RecordCoroutine("LoadEnvironment", 2, "Battle", this.LoadEnvironmentCoroutine(environmentId, (Exception e, Environment environment) => {
              if (e != null) {
                  if (environment != null) {
                      Destroy(environment.gameObject);
                  }
                  if (callback != null) { callback(e); }
              }
              else {
                  _environment = environment;
                  if (callback != null) { callback(null); }
              }
          })));
      }

      /// <summary>
      /// Loads the environment scene through the asset bundle manager and waits on its callback. It
      /// then takes the Environment that FindObjectOfType returns and reparents it under this
      /// controller, keeping world placement, so it persists with the controller.
      /// </summary>
      private IEnumerator LoadEnvironmentCoroutine(int environmentId, Action<Exception, Environment> callback) {
          Exception environmentError = null;
          bool environmentLoaded = false;
          AssetDescriptor environmentAsset = AssetBundleNameHelper.GetAssetForEnvironment(environmentId);
          Singleton<AssetBundleManager>.instance.LoadScene(environmentAsset, true, true, BridaFen.ABLib.AssetBundlePriorityType.Medium, null, (Exception e) => {
            if (e != null) {
                Log.Error("Error during battle setup: {0}", e.ToString());
                environmentError = e;
            }
            environmentLoaded = true;
          });
          while (!environmentLoaded) {
              yield return null;
          }
          if (environmentError != null) {
              // The load error is wrapped as the inner exception, and no environment is returned.
              if (callback != null) { callback(new Exception("Unable to load environment!", environmentError), null); }
              yield break;
          }

          var environment = FindObjectOfType<Environment>();
          if (environment == null) {
              if (callback != null) {
                  var message = string.Format("Environment {0} not found!", environmentId);
                  callback(new Exception(message), null);
              }
              yield break;
          }

          environment.transform.SetParent(base.transform, true);
          if (callback != null) { callback(null, environment); }
      }

      /// <summary>
      /// The wrapping lambda is never null, so RunCoroutine can call its callback without a null
      /// check.
      /// </summary>
      public void Run(Action<Exception, BattleResult> callback = null) {
          this.StartCoroutine(Recorder.RecordCoroutine("Run", 1, "Battle", this.RunCoroutine((Exception e, BattleResult r) => { if (callback != null) { callback(e, r); } })));
      }

      /// <summary>
      /// Plays the waves in order, waiting for each one to finish. Win moves on to the next wave.
      /// Forfeit, Timeout and Loss end the battle with the matching result, and any other result is
      /// reported as an error. Victory is reported only after every wave has been won; with no
      /// waves at all, it is reported at once.
      /// </summary>
      private IEnumerator RunCoroutine(Action<Exception, BattleResult> callback) {
          foreach (var wave in _waves) {
              WaveResultType result = WaveResultType.None;
              var done = false;
              Exception error = null;

              RunWave(wave, (Exception e, WaveResultType r) => {
                  error = e;
                  result = r;
                  done = true;
              });

              while (!done) {
                  yield return null;
              }

              if (error != null) {
                  // The wave's ToString goes into the message, and the original error is kept as
                  // the inner exception.
                  callback(new Exception(string.Format("Failed to run wave {0}!", wave), error), null);
                  yield break;
              }
              switch (result) {
                  case WaveResultType.Forfeit:
                      if (callback != null) {
                          var cancelledResult = new BattleResult(this.Battle, BattleResultType.Forfeit);
                          callback(null, cancelledResult);
                      }
                      yield break;
                  case WaveResultType.Win:
                      break;
                  case WaveResultType.Timeout:
                      if (callback != null) {
                          var timeoutResult = new BattleResult(this.Battle, BattleResultType.Timeout);
                          callback(null, timeoutResult);
                      }
                      yield break;
                  case WaveResultType.Loss:
                      if (callback != null) {
                          var defeatResult = new BattleResult(this.Battle, BattleResultType.Defeat);
                          callback(null, defeatResult);
                      }
                      yield break;
                  default:
                      if (callback != null) { callback(new Exception(string.Format("Wave {0} had unexpected wave result: {1}", wave, result)), null); }
                      yield break;
              }
          }

          if (callback != null) {
              var victoryResult = new BattleResult(this.Battle, BattleResultType.Victory);
              callback(null, victoryResult);
          }
      }

      /// <summary>
      /// Starts one wave's coroutine under a recorder entry named after the wave number.
      /// </summary>
      private void RunWave(BattleWave wave, Action<Exception, WaveResultType> callback = null) {
          this.StartCoroutine(Recorder.RecordCoroutine("RunWave_" + wave.waveNumber, 1, "Battle", this.RunWaveCoroutine(wave, callback)));
      }

      /// <summary>
      /// Runs one wave: music, enter transition, board setup, the minimum-duration wait, exit
      /// transition, cell deployment, and the optional opening dialogue. It then ticks Battle until
      /// it gets a result and shows the closing cut-ins before tearing the board down.
      /// </summary>
      private IEnumerator RunWaveCoroutine(BattleWave wave, Action<Exception, WaveResultType> callback) {
          _battleSceneModel.Focus = null;
          _waveState = WaveState.None;

          // A boss wave restarts the boss track from the beginning. A normal wave restarts its
          // track only on wave 1, so later waves keep the current clip position. The state pushed
          // here is popped at the end of the wave.
          if (wave.isBossWave) {
            _audioManager.EnqueueBossBGM(wave.music);
            _audioManager.SetBossBGMClipPosition(0);
            _audioManager.PushState(AudioStateType.BattleBoss);
          } else {
            _audioManager.EnqueueWaveBGM(wave.music);
            if (wave.waveNumber == 1) {
                _audioManager.SetWaveBGMClipPosition(0);
            }
            _audioManager.PushState(AudioStateType.BattleWave);
          }
          bool waveTransitionEntered = false;
          _waveTransition.Enter(wave, (bool t) => { waveTransitionEntered = true; });
          // The start time is taken right after Enter, so the time spent loading the board counts
          // toward _minWaveTransitionDuration.
          float waveTransitionStartTime = Time.time;

          while (!waveTransitionEntered) { yield return null; }
          Recorder.StartTimer("LoadWave_" + wave.waveNumber, 1, "Battle");
          // Pending skill work is cancelled before the shared Battle switches to the new wave.
          _skillService.CancelAll();
          Battle.SetupWave(wave);
          
          bool boardDone = false;
          Exception boardError = null;

          _board.Setup(
              Battle,
              _strategyRepo,
              _scoringBoardFactory,
              _skillEffectPool,
              wave,
              _playerRobotFXPreset,
              _opponentRobotFXPreset,
              _skillHexIconFactory,(Exception e) => {
                boardError = e;
                boardDone = true;
              });
          
          while (!boardDone) {
              yield return null;
          }

          // A board error is reported with a None result; because the error is non-null,
          // RunCoroutine treats the wave as failed.
          if (boardError != null && callback != null) {
              callback(boardError, WaveResultType.None);
              yield break;
          }
          // Focus points are the positions of the participants of team index 1. LINQ's Select
          // defers reading each position until the sequence is enumerated.
          _battleSceneModel.FocusPoints = wave.teams[1].Participants.Select(p => p.GetComponent<IBodyComponent>().Position);
          _battleSceneModel.CurrentBattlePhase = BattleSceneModel.BattleFlowState.Beginning;

          // A garbage collection is forced while the transition still covers the screen, before
          // any gameplay frames.
          GC.Collect();
          Recorder.StopTimer("LoadWave_" + wave.waveNumber, 1, "Battle");

          // Example: with a minimum of 2 s and 0.5 s already spent, this waits 1.5 s. Mathf.Max
          // stops a long load from producing a negative wait.
          var waiting = Mathf.Max(0, _minWaveTransitionDuration - (Time.time - waveTransitionStartTime));
          yield return new WaitForSeconds(waiting);

          bool waveTransitionExited = false;
          _waveTransition.Exit((bool t) => { waveTransitionExited = true; });

          while (!waveTransitionExited) { yield return null; }

          var boardCellsDeploymentReady = false;
          Exception cellDeploymentError = null;
          // The board model is handed to the scene model inside the callback, whether or not
          // deployment failed.
          _board.DeployBoardCells((Exception e) => {
              cellDeploymentError = e;
              boardCellsDeploymentReady = true;
              _battleSceneModel.BoardModel = _board.BoardModel;
          });
          while (!boardCellsDeploymentReady) { yield return null; }
          if (cellDeploymentError != null && callback != null) {
              callback(cellDeploymentError, WaveResultType.None);
              yield break;
          }

          _board.ShowParticipants();
          _battleSceneModel.CurrentBattlePhase = BattleSceneModel.BattleFlowState.Battlefield;
          yield return new WaitForSeconds(1.0f);

          _waveState = WaveState.Started;

          // A cut-in id of 0 means the wave has no opening dialogue.
          if (wave.BegCutin != 0) {
              yield return StartCoroutine(ShowDialogueCutIn(wave.BegCutin));
          }

          // The handlers are subscribed only for the tick loop and removed right after it, so they
          // don't pile up on the Battle instance, which persists across waves.
          Battle.TurnController.PreTurnBegan += HandlePreTurnBegan;
          Battle.TurnController.TurnActionExecutionBegan += HandleTurnExecutionBegan;
          Battle.TurnController.PostTurnEnded += HandlePostTurnEnded;

          _battleHUDCanvasGroup.alpha = 1;
          WaveResultType result = WaveResultType.None;
          // Battle advances once per frame by the frame's deltaTime. An exception is logged and
          // the loop continues with a None result, so the next frame tries again.
          while (!_quitted && result == WaveResultType.None) {
              try {
                  result = Battle.Tick(Time.deltaTime);
                  // Example: if the last heartbeat was at 0 and Battle.Time reaches 10.02, an
                  // event is sent and 10.02 becomes the new reference.
                  if (Battle.Time - _lastHeartbeat >= 10.0f) {
                      _lastHeartbeat = Battle.Time;
                      Singleton<AnalyticsService>.instance.GenerateBattleHeartbeatEvent(_lastHeartbeat);
                  }
              }
              catch (Exception error) {
                  Log.Error("Bat.Progress ThrewException: {0}", error.ToString());
              }
              
              yield return null;
          }

          // A quit from the pause popup overrides whatever result the last tick produced.
          if (_quitted) {
              result = WaveResultType.Forfeit;
          }

          Battle.TurnController.PreTurnBegan -= HandlePreTurnBegan;
          Battle.TurnController.TurnActionExecutionBegan -= HandleTurnExecutionBegan;
          Battle.TurnController.PostTurnEnded -= HandlePostTurnEnded;

          // Undoes any time-scale change made during the battle, including the one set when the
          // pause popup closes.
          _battleSceneModel.ResetTimeScale();

          _battleHUDCanvasGroup.alpha = 0;
          // Only Win and Timeout show a text cut-in. Loss and Forfeit go straight on.
          switch (result) {
              case WaveResultType.Win:
                  yield return StartCoroutine(ShowWaveVictoryCutin());
                  break;
              case WaveResultType.Loss:
                  break;
              case WaveResultType.Timeout:
                  yield return StartCoroutine(ShowTimeUpCutin());
                  break;
          }

          _waveState = WaveState.Finished;

          // The closing dialogue plays only after a won wave that has a non-zero cut-in id.
          if (result == WaveResultType.Win && wave.EndCutin != 0) {
              yield return StartCoroutine(ShowDialogueCutIn(wave.EndCutin));
          }

          // The wave's robots and their HUDs are destroyed here; the next wave spawns its own.
          _board.Teardown();

          // Pops the audio state pushed at the start of the wave before reporting the result.
          _audioManager.PopState();
          if (callback != null) { callback(null, result); }
      }

      /// <summary>
      /// The turn controller waits until the callback is invoked. This method only starts the
      /// coroutine that invokes it after the delay.
      /// </summary>
      private void HandlePreTurnBegan(ITurnObject turn, Action callback) {
          this.StartCoroutine(this.HandlePreTurnBeganCoroutine(turn, callback));
      }

      /// <summary>
      /// Focuses the participant whose turn it is and enters the operation phase. It holds for
      /// _preTurnBeganDelay seconds and then lets the turn proceed.
      /// </summary>
      private IEnumerator HandlePreTurnBeganCoroutine(ITurnObject turn, Action callback) {
          _battleSceneModel.Focus = turn.Participant;
          _battleSceneModel.CurrentBattlePhase = BattleSceneModel.BattleFlowState.OperationPhase;
          yield return new WaitForSeconds(_preTurnBeganDelay);
          callback();
      }

      private void HandlePostTurnEnded(ITurnObject turn, Action callback) {
          this.StartCoroutine(this.HandlePostTurnEndedCoroutine(turn, callback));
      }

      /// <summary>
      /// Waits _postTurnEndedDelay seconds, sets the EndOfBattle phase after every turn, and then
      /// lets the turn controller continue.
      /// </summary>
      private IEnumerator HandlePostTurnEndedCoroutine(ITurnObject turn, Action callback) {
          yield return new WaitForSeconds(_postTurnEndedDelay);
          _battleSceneModel.CurrentBattlePhase = BattleSceneModel.BattleFlowState.EndOfBattle;
          callback();
      }

      /// <summary>
      /// Runs synchronously without a continuation. It moves the focus to the acting participant
      /// and switches to the execution phase.
      /// </summary>
      private void HandleTurnExecutionBegan(ITurnObject turn, ITurnAction action) {
          this._battleSceneModel.Focus = turn.Participant;
          this._battleSceneModel.CurrentBattlePhase = BattleSceneModel.BattleFlowState.ExecutionPhase;
      }

      /// <summary>
      /// Pushes the pause popup. When it closes, Time.timeScale is set from the scene model's
      /// TimeScale and the popup's quit choice is copied into _quitted, which the tick loop reads
      /// on its next frame.
      /// </summary>
      public void Pause() {
          var model = new PausePopupController.Model();
          SingletonUnit<BridaFen.MVP.Popups.PopupSystemController>.instance.Push(new PopupRequestModel<PausePopupController.Model>("Popups/PausePopup", model, () => {
              Time.timeScale = (float)_battleSceneModel.TimeScale;
              _quitted = model.quit;
          }));
      }

      /// <summary>
      /// Shows the text for one second and then clears it.
      /// </summary>
      private IEnumerator ShowTextCutin(string text) {
          _waveText.text = text;
          yield return new WaitForSeconds(1.0f);
          _waveText.text = string.Empty;
      }

      /// <summary>
      /// Shows the dialogue popup only if the player hasn't seen this id before. The id is marked
      /// as seen as soon as the popup is pushed, and the coroutine waits until the popup closes. An
      /// already seen id finishes at once.
      /// </summary>
      private IEnumerator ShowDialogueCutIn(int id) {
        var cutinDone = false;
        var gamer = SuperNovaModelManager.Instance.Get<Gamer>();

        if (!gamer.HasSeen(id, "seencutins")) {
          BridaFen.Common.Singleton.SingletonUnit<BridaFen.MVP.Popups.PopupSystemController>.instance.Push(new PopupRequestModel<int>("Popups/DialogueCutIn", id, () => {
            cutinDone = true;
          }));

          gamer.MarkAsSeen(id, "seencutins");
        }
        else {
          cutinDone = true;
        }

        while(!cutinDone) {
          yield return 0;
        }
      }

      private IEnumerator ShowDefeatCutin() {
          return ShowTextCutin("WAVE FAILED");
      }

      /// <summary>
      /// Time-up variant of the one-second text cut-in, used after a Timeout.
      /// </summary>
      private IEnumerator ShowTimeUpCutin() {
          return ShowTextCutin("TIME UP");
      }

      /// <summary>
      /// Victory variant of the one-second text cut-in, used after a won wave.
      /// </summary>
      private IEnumerator ShowWaveVictoryCutin() {
          return ShowTextCutin("WAVE COMPLETE");
      }

      /// <summary>
      /// Reports the back button as handled and does nothing else.
      /// </summary>
      public override void HandleBackButton(out bool handled) {
          handled = true;
      }
    }
}
