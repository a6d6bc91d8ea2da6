/*
 * Spawns a team's robots for battle and removes them again. SpawnTeam starts one coroutine per
 * live participant slot. Each coroutine loads the robot prefab asynchronously through
 * AssetBundleManager; SetupRobot then attaches body, locomotion, AI, effect, text, animation and
 * aim components and registers them on the participant, and creates a HUD if one is configured.
 * Each robot reports back through a callback that bumps shared counters, and the team coroutine
 * waits until every slot is accounted for before reporting one result. Setup must run first, since
 * it creates the list that records spawned objects for TearDown.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using BridaFen.ABLib;
using BridaFen.Common.Singleton;
using BridaFen.PerfLib.Profiling;
using BridaFen.Robocon.App.AssetBundles;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.ATB.AI;
using BridaFen.Robocon.Domain.Battle.FX;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Stats;
using BridaFen.Robocon.Presentation.Battle;
using BridaFen.Robocon.Presentation.Battle.ATB;

using UnityEngine;
using UnityEngine.Serialization;

namespace BridaFen.Robocon.App.Battle
{
    // チームスポーン処理
    public class TeamSpawn : MonoBehaviour
    {
        #region Fields

        /// <summary>
        /// Passed, with the strategy repository, to each robot's ATBAIComponent; both are null
        /// until Setup runs.
        /// </summary>
        private IScoringBoardFactory _scoringBoardFactory = null;
        /// <summary>
        /// Shared pool handed to the SkillEffectManager created for each robot.
        /// </summary>
        private ISkillEffectPool _skillEffectPool = null;

        /// <summary>
        /// When true, AI is on for every robot spawned here; when false, the board's AutoModeOn
        /// decides.
        /// </summary>
        [SerializeField] 
        private bool _isAIOn;
        /// <summary>
        /// Supplies CellSize to body and locomotion, and serves as the model for the affinity
        /// display and the health meters.
        /// </summary>
        [SerializeField, FormerlySerializedAs("_board3D")] 
        private BoardModel _board = null;
        [FormerlySerializedAs("_hexGrid3D")] [SerializeField] 
        private GameObject _hexGrid = null;

        /// <summary>
        /// HUDs are created only when both this parent and the prefab below are assigned;
        /// ShowRobots activates this parent.
        /// </summary>
        [FormerlySerializedAs("_robot2DHudRoot"), SerializeField] 
        private Transform _hudRoot = null;
        [SerializeField, FormerlySerializedAs("_robotHudPrefab")]
        private GameObject _hudPrefab = null;

        /// <summary>
        /// Facing shared by every spawned robot, turned into a rotation with
        /// Quaternion.LookRotation in SetupRobot.
        /// </summary>
        [SerializeField] 
        private Vector3 _spawnDirection = Vector3.forward;
        
        // スポーン済キャラクターの情報
        private struct SpawnedParticipant
        {
            public GameObject root;        // キャラクターのルートオブジェクト
            public GameObject hud;         // キャラクターのHUD
        }

        // スポーンしたキャラクターの情報
        private List<SpawnedParticipant> _spawnedParticipants = null;

        // AI戦略リポジトリ
        private IScoringStrategyRepository _strategyRepo = null;

        #endregion

        #region Public
       
        /// <summary>
        /// Must be called before SpawnTeam or TearDown, because it creates the spawn list they use.
        /// Calling it again starts a new empty list, so robots recorded earlier are no longer
        /// reached by TearDown.
        /// </summary>
        public void Setup(IScoringStrategyRepository strategyRepo, IScoringBoardFactory scoringBoardFactory, ISkillEffectPool skillEffectPool)
        {
            _scoringBoardFactory = scoringBoardFactory;
            _spawnedParticipants = new List<SpawnedParticipant>();
            _strategyRepo = strategyRepo;
            _skillEffectPool = skillEffectPool;
        }

        /// <summary>
        /// Destroys every recorded root and HUD, then empties the list so a later call does not try
        /// to destroy the same objects again.
        /// </summary>
        public void TearDown()
        {
            foreach (SpawnedParticipant spawned in _spawnedParticipants)
            {
                TeardownRobot(spawned);
            }
            _spawnedParticipants.Clear();
        }

        /// <summary>
        /// チームのスポーンを開始する
        /// </summary>
        /// <param name="team"> チーム </param>
        /// <param name="callback"> 完了後のコールバック </param>
        public void SpawnTeam(Team team, RobotFXPreset fxPreset, Action<Exception> callback = null)
        {
            // Returns at once; completion and any failure arrive only through the callback, which
            // may be null.
            StartCoroutine(SpawnTeamCoroutine(team, fxPreset, callback));
        }

        private IEnumerator SpawnTeamCoroutine(Team team, RobotFXPreset fxPreset, Action<Exception> callback)
        {
            IBattleParticipant[] participants = team.ParticipantSlots;
            // doneCount counts slots finished for any reason (skipped, spawned or failed), and
            // errorCount counts failed spawns; the per-robot lambdas below capture and update
            // both.
            int doneCount = 0;
            int errorCount = 0;

            for (int i = 0; i < participants.Length; i++)
            {
                IBattleParticipant participant = participants[i];

                // nullスロットや既に死亡しているものはスキップ
                if (participant == null || participant.IsDead)
                {
                    // Skipped slots must still count as done, or the wait below could never reach
                    // participants.Length.
                    ++doneCount;
                    continue;
                }

                // スポーンさせる
                SpawnRobot(team, participant, fxPreset, e =>
                    {
                        if (e != null)
                        {
                            // エラーが発生した場合、エラー件数をカウント(どうせ完了チェックのために処理終了のカウントが必要なので、終了もここでカウントをプラス１する)
                            ++errorCount;
                        }
                        ++doneCount;
                    });
            }

            // 全ての完了を待機
            while (doneCount < participants.Length)
            {
                // Polls once per frame. An empty team never yields, so its callback runs
                // immediately. If a spawn never reports back, this wait does not end.
                yield return null;
            }

            // 完了時のコールバックが渡されている場合
            if (callback != null)
            {
                // Only the number of failures is reported; the individual exceptions are dropped.
                // Example: five slots with one null, one dead and three spawns, one of which
                // fails, give doneCount 5, errorCount 1 and "Failed to load 1 robots!".
                if (errorCount > 0)
                {
                    callback(new Exception(string.Format("Failed to load {0} robots!", errorCount)));
                }
                else
                {
                    callback(null);
                }
            }
        }

        /// <summary>
        /// ロボットのスポーンを開始する
        /// </summary>
        /// <param name="team"> チーム </param>
        /// <param name="participant"> 参加者 </param>
        /// <param name="callback"> 完了後のコールバック </param>
        private void SpawnRobot(Team team, IBattleParticipant participant, RobotFXPreset fxPreset, Action<Exception> callback = null)
        {
            // Runs the spawn coroutine inside Recorder.RecordCoroutine under a label naming the
            // participant, so loading and setup are profiled as one block.
            StartCoroutine(Recorder.RecordCoroutine(string.Format("SpawnRobot({0})", participant), 3, "Battle", SpawnRobotCoroutine(team, participant, fxPreset, callback)));
        }

        /// <summary>
        /// ロボットのスポーン
        /// </summary>
        /// <param name="team"> チーム </param>
        /// <param name="participant"> 参加者 </param>
        /// <param name="callback"> 完了後のコールバック </param>
        private IEnumerator SpawnRobotCoroutine(Team team, IBattleParticipant participant, RobotFXPreset fxPreset, Action<Exception> callback)
        {
            // These three are filled in by the load callback, which may run on a later frame;
            // rootDone is the flag the loop below polls.
            GameObject root = null;
            Exception rootError = null;
            bool rootDone = false;
            
            // ロボットアセットを読み込む(非同期)
            AssetDescriptor descriptor = AssetBundleNameHelper.GetAssetForBattleRobot(participant.Stats);
            // The asset descriptor is derived from the participant's stats, and the load is
            // requested at High priority.
            AssetBundleManager.instance.InstantiateAsset<GameObject>(descriptor, true, AssetBundlePriorityType.High, null, (e, i) =>
            {
                rootError = e;
                root = i;
                rootDone = true;
            });
            while (!rootDone)
            {
                yield return null;
            }

            // On a load error, the callback receives that error, and no GameObject is named, set
            // up or parented.
            if (rootError != null)
            {
                // ロボットアセットの読み込みに失敗している場合はエラーをコールバックに渡す。
                if (callback != null)
                {
                    callback(rootError);
                }
                yield break;
            }

            // The HUD created in SetupRobot is named with the same participant text plus " HUD".
            root.name = participant.ToString();
            // 下記のセットアップで例外が発生しても待ち合わせが解除されるように、例外を捕獲しておく。
            // Coroutineから例外をThrowせず、例外内容を保持してcallbackのパラメータとして渡す。
            Exception setupError = null;
            try
            {
                Recorder.RecordAction(string.Format("SetupRobot({0})", participant), 3, () => SetupRobot(team, participant, fxPreset, root));
            }
            catch (Exception error)
            {
                setupError = error;
            }
            // The root is parented here even when setup failed; with worldPositionStays false, its
            // local position, rotation and scale are kept and become relative to this spawner.
            root.transform.SetParent(transform, false);
            if (callback != null)
            {
                // Null means success, so SpawnTeamCoroutine counts this robot as done without an
                // error.
                callback(setupError);
            }
        }

        /// <summary>
        /// MonoBehaviour parts are added to root and plain objects are created directly; each part
        /// is registered on the participant under the type argument given to AddComponent.
        /// </summary>
        private void SetupRobot(Team team, IBattleParticipant participant, RobotFXPreset fxPreset, GameObject root)
        {
            // ロボットの向きを決定する
            Quaternion direction = Quaternion.LookRotation(_spawnDirection);
            GameObject hud = null;

            // ATBBodyComponentの登録を行う
            ATBBodyComponent body = root.AddComponent<ATBBodyComponent>();
            // Body and locomotion both take the board's CellSize, so _board must be assigned
            // before any spawn.
            body.Initialize(direction, _board.CellSize);
            participant.AddComponent<IBodyComponent>(body);

            // ATBLocomotionComponentの登録を行う
            ATBLocomotionComponent locomotion = root.AddComponent<ATBLocomotionComponent>();
            locomotion.Initialize(_board.CellSize);
            participant.AddComponent<IATBLocomotionComponent>(locomotion);

            // 戦闘本体のコンポーネントを追加する
            var effectManager = new SkillEffectManager(_skillEffectPool);
            // Each robot gets its own SkillEffectManager, and all of them draw on the shared
            // _skillEffectPool.
            effectManager.isVerbose = true;
            participant.AddComponent<ISkillEffectManager>(effectManager);
            // _isAIOn is passed through to the AI component for every robot spawned here; a robot
            // spawned again for a later wave keeps the board's auto mode.
            participant.AddComponent<IATBAIComponent>(new ATBAIComponent(_strategyRepo, _scoringBoardFactory, _isAIOn || _board.AutoModeOn));
            participant.AddComponent<ATBPilotComponent>(new ATBPilotComponent() { isVerbose = true });

            // エフェクト演出の処理を追加する
            FXComponent fx = root.AddComponent<FXComponent>();
            // The same preset feeds both FXComponent and FlyoffQueueComponent.
            fx.fxPreset = fxPreset;
            participant.AddComponent<IFXComponent>(fx);
            FlyoffQueueComponent fxQueue = root.AddComponent<FlyoffQueueComponent>();
            fxQueue.SetFXPreset(fxPreset);
            participant.AddComponent<FlyoffQueueComponent>(fxQueue);

            // HPの変動を表示するテキスト発生器
            participant.AddComponent<DamageTextComponent>(root.AddComponent<DamageTextComponent>());
            participant.AddComponent<HealTextComponent>(root.AddComponent<HealTextComponent>());
            participant.AddComponent<FailTextComponent>(root.AddComponent<FailTextComponent>());
            participant.AddComponent<BuffTextComponent>(root.AddComponent<BuffTextComponent>());
            participant.AddComponent<StatusEffectTextComponent>(root.AddComponent<StatusEffectTextComponent>());
            participant.AddComponent<SpecialEffectTextComponent>(root.AddComponent<SpecialEffectTextComponent>());

            // アニメーター
            participant.AddComponent<IAnimationComponent>(root.AddComponent<RobotAnimation>());

            participant.AddComponent<IAimComponent>(root.AddComponent<RobotAim>());

            // スキル効果のリアクション
            var skillHelper = root.AddComponent<SkillEffectReactionsHelper>();
            participant.AddComponent<SkillEffectReactionsHelper>(skillHelper);

            // Without both _hudPrefab and _hudRoot, the robot is recorded with a null hud.
            if (_hudPrefab != null && _hudRoot != null)
            {
                // HUDのルートを生成する
                hud = Instantiate(_hudPrefab);
                hud.name = string.Format("{0} HUD", participant);
                hud.transform.SetParent(_hudRoot, false);

                // 戦闘用のHUDをアタッチする
                BattleParticipantHud battleHud = hud.GetComponent<BattleParticipantHud>();
                // A prefab lacking BattleParticipantHud is destroyed again, so the record never
                // holds a HUD that was not set up.
                if (battleHud != null)
                {
                    battleHud.Setup(participant);

                    // 相性表示
                    BattleAffinityMatchupHelper affinity = battleHud.GetComponentInChildren<BattleAffinityMatchupHelper>();
                    // Only non-player robots get the board model on their affinity display.
                    if (affinity != null && !participant.IsPlayerRobot)
                    {
                        affinity.SetModel(_board);
                    }

                    // HP 表示用のモデルをセットしておく
                    BattleParticipantHealthMeter healthMeter = battleHud.GetComponentInChildren<BattleParticipantHealthMeter>();
                    if (healthMeter != null)
                    {
                        healthMeter.Model2 = _board;
                    }
                }
                else
                {
                    Destroy(hud);
                    hud = null;
                }
            }

            // 後始末で削除できるように記録しておく
            SpawnedParticipant spawned = new SpawnedParticipant
            {
                root = root,
                hud = hud
            };
            // Reached only if every step above succeeded; if SetupRobot throws partway, this robot
            // and any HUD already made are not recorded, so TearDown does not destroy them.
            _spawnedParticipants.Add(spawned);
        }

        /// <summary>
        /// Unity's null check is also true for objects already destroyed, so entries destroyed
        /// elsewhere are skipped.
        /// </summary>
        private void TeardownRobot(SpawnedParticipant spawned)
        {
            if (spawned.root != null)
            {
                Destroy(spawned.root);
            }
            if (spawned.hud != null)
            {
                Destroy(spawned.hud);
            }
        }
        #endregion

        #region Private

        /// <summary>
        /// Activates only the HUD parent, without a null check, so _hudRoot must be assigned.
        /// </summary>
        public void ShowRobots()
        {
            _hudRoot.gameObject.SetActive(true);
        }

        #endregion

    }
}
