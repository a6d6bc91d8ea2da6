using BridaFen.ABLib;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.PerfLib.Profiling;
using BridaFen.Robocon.App.AssetBundles;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.ATB.AI;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Presentation.Battle;
using BridaFen.Robocon.Presentation.Battle.ATB;
using System;
using System.Collections;
using System.Collections.Generic;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.Serialization;

namespace BridaFen.Robocon.App.Battle.ATB
{
    /// <summary>
    /// Builds the battle board in two public phases: Setup loads cells, guides, icons and robots,
    /// then DeployBoardCells plays the cell animations. DeployBoardCells only has cells to deploy
    /// after Setup has reported completion.
    /// </summary>
    public class BoardLoader : MonoBehaviour
    {
        /// <summary>
        /// Model of <see cref="Battle"/>-scene, provides data for the 
        /// <see cref="Board"/>-class.
        /// </summary>
        private IBattleSimulation _simulation = null;

        /// <summary>
        /// Repository of scoring-strategies.
        /// </summary>
        private IScoringStrategyRepository _strategyRepo = null;

        /// <summary>
        /// Factory for scoring-boards.
        /// </summary>
        private IScoringBoardFactory _scoringBoardFactory = null;

        /// <summary>
        /// Factory for <see cref="ITurnAction"/>s.
        /// </summary>
        private ITurnActionFactory _turnActionFactory = null;

        /// <summary>
        /// Helper for skills, whose effect is added to the robot as a component
        /// </summary>
        private ISkillEffectPool _skillEffectPool = null;

        /// <summary>
        /// Use to obtain <see cref="CellRepresentationModel"/>-instances.
        /// </summary>
        private CellRepresentationRepository _cellRepo = null;

        /// <summary>
        /// Env-Objects, where <see cref="BattleParticipant"/>s can be spawned.
        /// </summary>
        [SerializeField]
        private TeamSpawn[] _teamSpawns = null;

        /// <summary>
        /// Manipulated with heeding of during a cell update.
        /// </summary>
        [FormerlySerializedAs("_gridRoot3D")]
        [SerializeField]
        private Transform _gridRoot = null;

        /// <summary>
        /// Basic prefab of a cell.
        /// </summary>
        [SerializeField]
        private GameObject _defaultCellPrefab = null;

        /// <summary>
        /// Basic prefab of a cell-highlighting object.
        /// </summary>
        [FormerlySerializedAs("_defaultHighlightCellPrefab")]
        [SerializeField]
        private GameObject _highlightCellPrefab = null;

        /// <summary>
        /// Basic prefab of target-highlighting-object.
        /// </summary>
        [FormerlySerializedAs("_defaultHighlightTargetCellPrefab")]
        [SerializeField]
        private GameObject _highlightTargetCellPrefab = null;

        /// <summary>
        /// Basic-prefab for path-guides.
        /// </summary>
        [FormerlySerializedAs("_defaultPathGuidePrefab3D")]
        [SerializeField]
        private GameObject _pathGuidePrefab3D = null;

        /// <summary>
        /// Prefab of an inner hexagon
        /// </summary>
        [FormerlySerializedAs("_defaultInnerHexagonCellPrefab")]
        [SerializeField]
        private GameObject _innerHexagonCellPrefab = null;

        /// <summary>
        /// Board which displays a set of hexagons.
        /// </summary>
        [FormerlySerializedAs("_board3D")]
        [SerializeField]
        private BoardModel _board = null;


        [FormerlySerializedAs("_defaultBoardActionIconsPrefab")]
        [SerializeField]
        private GameObject _boardActionIconsPrefab = null;

        /// <summary>
        /// Cell objects of this component's battlefield.
        /// </summary>
        private Dictionary<CellRepresentation, GameObject> cellReferences = new Dictionary<CellRepresentation, GameObject>();


        /// <summary>
        /// Player and opponent presets are kept separately so LoadRobotsCoroutine can pick one per
        /// team by comparing team IDs with the simulation's player team.
        /// </summary>
        private RobotFXPreset _playerFXPreset = null;
        private RobotFXPreset _opponentFXPreset = null;

        /// <summary>
        /// Provides 3D <see cref="BoardModel"/> of <see cref="Battle"/>s.
        /// </summary>
        public BoardModel BoardModel => _board;

        /// <summary>
        /// Resets the component, does not proceed lower steps of the set-up.
        /// </summary>
        /// <param name="wave">Provides data for board preparation.</param>
        public void Setup(IBattleSimulation simulation, IScoringStrategyRepository strategyRepo, IScoringBoardFactory scoringBoardFactory, ISkillEffectPool skillEffectPool,  BattleWave wave, RobotFXPreset playerFXPreset, RobotFXPreset opponentFXPreset, ISkillHexIconFactory skillHexFactory, Action<Exception> callback = null)
        {
            // The coroutine runs on this component, so disabling or destroying the GameObject
            // stops it and the callback is never invoked.
            StartCoroutine(Recorder.RecordCoroutine("SetupBoard", 1, "Battle", SetupCoroutine(simulation, strategyRepo, scoringBoardFactory,skillEffectPool, wave, playerFXPreset, opponentFXPreset, skillHexFactory, callback)));
        }
        ISkillHexIconFactory _skillHexFactory;

        /// <summary>
        /// Adds visual representations to all tiles of the battlfield and
        /// slides them into the ground afterwards.
        /// </summary>
        /// <param name="callback">Informs subscribers on completion or about an eventual error.</param>
        public void DeployBoardCells(Action<Exception> callback = null)
        {
            // Deploying before Setup finishes leaves cellReferences partly or wholly empty, so
            // only the cells present at this moment are animated.
            StartCoroutine(Recorder.RecordCoroutine("DeployBoard", 1, "Battle", DeployBoardCoroutine(callback)));
        }

        /// <summary>
        /// Coroutine-version of <see cref="Setup"/>.
        /// </summary>
        private IEnumerator SetupCoroutine(IBattleSimulation simulation, IScoringStrategyRepository strategyRepo, IScoringBoardFactory scoringBoardFactory, ISkillEffectPool skillEffectPool , BattleWave wave, RobotFXPreset playerFXPreset, RobotFXPreset opponentFXPreset,ISkillHexIconFactory skillHexFactory, Action<Exception> callback = null)
        {
            // Fields are assigned before anything else because LoadBoardCoroutine, SetupCell and
            // LoadRobotsCoroutine read them instead of taking parameters.
            _simulation = simulation;
            _strategyRepo = strategyRepo;
            _scoringBoardFactory = scoringBoardFactory;
            _playerFXPreset = playerFXPreset;
            _opponentFXPreset = opponentFXPreset;
            _turnActionFactory = simulation.TurnActionFactory;
            _skillEffectPool = skillEffectPool;
            // The repository is created empty here and filled cell by cell in LoadBoardCoroutine,
            // so it must exist before LoadBoard starts.
            _cellRepo = new CellRepresentationRepository(_simulation.Grid.Cells);
            _skillHexFactory = skillHexFactory;
            bool boardDone = false;
            Exception boardError = null;
            // The board model must be set before the path guide and action icon views below bind
            // to it.
            _board.SetModel(simulation, _turnActionFactory, _strategyRepo, _scoringBoardFactory, _cellRepo);

            GameObject pathGuide3DPrefab = _pathGuidePrefab3D;
            GameObject pathGuideInstance = Instantiate(pathGuide3DPrefab);
            pathGuideInstance.transform.SetParent(_gridRoot, false);
            BoardSelectedActionPath3DView pathModel = pathGuideInstance.GetComponent<BoardSelectedActionPath3DView>();
            pathModel.SetModel(_board);

            // Only a synchronous throw from starting the coroutine is caught here. Errors inside
            // the coroutine arrive through the callback and set boardError.
            try
            {
                // load board
                LoadBoard(wave, (e) => {
                    boardError = e;
                    boardDone = true;
                });
            }
            catch (Exception e)
            {
                callback?.Invoke(e);
                // On this early exit robots are never loaded, and the path guide instance already
                // created stays in the scene.
                yield break;
            }

            GameObject boardActionIconsPrefab = _boardActionIconsPrefab;
            GameObject boardActionIconsPrefabInstance = Instantiate(boardActionIconsPrefab);
            boardActionIconsPrefabInstance.transform.SetParent(_gridRoot, false);
            BoardActionIcons3DView actionIconsView = boardActionIconsPrefabInstance.GetComponent<BoardActionIcons3DView>();
            actionIconsView.SetHexIconFactory(_skillHexFactory);
            actionIconsView.SetModel(_board);

            // Board and robot loading run concurrently. Each one sets its own flag, and this
            // coroutine waits for both flags.
            bool robotsDone = false;
            Exception robotsError = null;
            // load robots
            LoadRobots(wave, (e) => {
                robotsError = e;
                robotsDone = true;
            });

            // wait for robot and board loading
            while (!boardDone || !robotsDone)
                yield return null;

            // handle errors
            if (boardError != null)
            {
                // A board error takes precedence. If both loads fail, only the board error is
                // reported.
                callback?.Invoke(boardError);
                yield break;
            }
            if (robotsError != null)
            {
                callback?.Invoke(robotsError);
                yield break;
            }
            // A null argument signals success to the caller.
            callback?.Invoke(null);
        }

        /// <summary>
        /// Destroy resources which remain in the scene after the battle completes.
        /// </summary>
        public void Teardown()
        {
            foreach (TeamSpawn ts in _teamSpawns)
                ts.TearDown();
        }

        /// <summary>
        /// Loads basic battlefield data such as specific tiles and places it in the scene.
        /// </summary>
        /// <param name="wave">Wave-information, which provides battlefield-data.</param>
        /// <param name="callback">Gets informed of any errors.</param>
        private void LoadBoard(BattleWave wave, Action<Exception> callback = null)
        {
            StartCoroutine(Recorder.RecordCoroutine("LoadBoard", 1, "Battle", LoadBoardCoroutine(wave, callback)));
        }

        /// <summary>
        /// Coroutine version of <see cref="LoadBoard(BattleWave,Action{Exception})"/>.
        /// </summary>
        /// <param name="wave"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        private IEnumerator LoadBoardCoroutine(BattleWave wave, Action<Exception> callback = null)
        {
            // load model
            MasterData master = SuperNovaModelManager.Instance.Get<MasterData>();
            ThriftMasterData.Battlefield battlefield;
            // An unknown battlefield ID ends loading before any cell exists, and the failure is
            // reported through the callback.
            if (!master.Battlefield.TryGetValue(wave.battlefieldId, out battlefield))
            {
                callback?.Invoke(new Exception("Battle field not found!"));
                yield break;
            }

            // load cell-tile
            GameObject cellPrefab = null;
            bool cellPrefabDone = false;
            // The asset callback may run on a later frame, so the loop below polls the flag. A
            // failed load leaves cellPrefab null.
            Singleton<AssetBundleManager>.instance.InstantiateAsset<GameObject>(AssetBundleNameHelper.GetAssetForCellTile(battlefield.Environment), true, AssetBundlePriorityType.High, null, (e, p) => {
                cellPrefab = p;
                cellPrefabDone = true;
            });
            while (!cellPrefabDone)
                yield return null;
            if (cellPrefab == null)
            {
                // The fallback is an instance of the default prefab, not the prefab asset itself.
                // It is used as the template for every cell and destroyed at the end.
                cellPrefab = Instantiate(_defaultCellPrefab);
            }

            // load cells
            foreach (CellCoordinates cell in _simulation.Grid.Cells)
            {
                // A failure for one cell is swallowed and loading continues. That cell may already
                // be in _cellRepo without having an entry in cellReferences.
                try
                {
                    GameObject cellInstance;
                    if (cellPrefab == null)
                        cellInstance = Instantiate(_defaultCellPrefab);
                    else
                        cellInstance = Instantiate(cellPrefab);
                    CellRepresentation cellRepresentation = new CellRepresentation(cell, _simulation.Grid);
                    _cellRepo.Set(cell, cellRepresentation);
                    SetupCell(cellRepresentation, cellInstance);
                    // Dictionary.Add throws on a duplicate key. The catch below turns that into a
                    // skipped cell.
                    cellReferences.Add(cellRepresentation, cellInstance);
                }
                catch (Exception)
                {
                    // skip cells that fail to set up
                }
            }

            // The template instance is destroyed once all cells are cloned from it, so it does not
            // stay on the board as an extra tile.
            if (cellPrefab != null)
                Destroy(cellPrefab);
            // finish procedure
            callback?.Invoke(null);
        }

        /// <summary>
        /// Cleanly support the abomination of coroutines only returning
        /// through callback that is provided by the MonoBehaviour.
        /// </summary>
        /// <param name="callback">The Function to be invoked when the Coroutine completed.</param>
        /// <returns></returns>
        private IEnumerator DeployBoardCoroutine(Action<Exception> callback = null)
        {
            // Each cell's callback increments cellsLoaded. The last error reported wins, and
            // earlier errors are overwritten.
            Exception error = null;
            int cellsToLoad = 0;
            int cellsLoaded = 0;
            try
            {
                foreach (var cellKVP in cellReferences)
                {
                    cellsToLoad++;
                    Action<Exception> cellDeployFinished = (e) =>
                    {
                        cellsLoaded++;
                        if (e != null)
                        {
                            error = e;
                        }
                    };
                    // All cells animate in parallel, each in its own coroutine started on this
                    // component.
                    StartCoroutine(DeployCell(cellKVP.Key, cellKVP.Value, cellDeployFinished));
                }
            }
            catch (Exception e)
            {
                error = e;
            }

            // Wait until all cells loaded to remove clean up interconnectivity issues
            while (cellsLoaded < cellsToLoad)
                yield return null;

            // This callback is to inform that we finished
            callback?.Invoke(error);
        }


        /// <summary>
        /// Parents the cell under the grid root and positions it, then attaches the highlight and
        /// inner-hexagon children. The children must exist before the GetComponentInChildren
        /// lookups below can find their views.
        /// </summary>
        private void SetupCell(CellRepresentation cellRepresentation, GameObject cellInstance)
        {
            cellInstance.transform.SetParent(_gridRoot, false);
            // Position is assigned after SetParent with worldPositionStays false, so it is set in
            // world space regardless of the parent's transform.
            cellInstance.transform.position = _simulation.Grid.GetCellPosition(cellRepresentation.Coordinates, _board.CellSize);
            GameObject highlightCellPrefab = _highlightCellPrefab;
            GameObject highlightCellInstance = Instantiate(highlightCellPrefab);
            highlightCellInstance.transform.SetParent(cellInstance.transform, false);

            //Setup innerHexagon
            GameObject innerHexagonCellInstance = _innerHexagonCellPrefab;
            GameObject innerHexagonCellInstance2 = Instantiate(innerHexagonCellInstance);
            innerHexagonCellInstance2.transform.SetParent(cellInstance.transform, false);

            CellRepresentationModel cellModel = cellInstance.GetComponent<CellRepresentationModel>();
            cellModel.SetModel(cellRepresentation);
            CellRepresentationColorView3D cellColorView = cellInstance.GetComponentInChildren<CellRepresentationColorView3D>();
            cellColorView.SetModel(cellModel);

            CellRepresentationInnerHexagonView innerHexagonView = cellInstance.GetComponentInChildren<CellRepresentationInnerHexagonView>();
            innerHexagonView.SetModel(cellModel);
        }

        /// <summary>
        /// Actually spawns cells in and gives feedback back to the BoardLoader's BoardDeployer via 
        /// its MonoBehaviour which is supplied via the callback
        /// </summary>
        /// <param name="cellRepresentation"> The CellRepresentation-type contains all the data needed for the HexagonCell and its context, tgether with the cellInstance contains all data needed for its spawn (e.g. CellRepresentationModel component, CellAnimationEffectModel component</param>
        /// <param name="cellInstance"> The actual HexagonCell GameObject</param>
        /// <param name="callback"> Callback to inform MonoBehaviour that this Coroutine is done </param>
        /// <returns></returns>
        private IEnumerator DeployCell(CellRepresentation cellRepresentation, GameObject cellInstance, Action<Exception> callback = null)
        {
            // Waits until the tile's animation has been triggered before adding the target
            // highlight.
            CellRepresentationMasterTileTypeView cellMasterTileTypeView = cellInstance.GetComponent<CellRepresentationMasterTileTypeView>();
            cellMasterTileTypeView.PlayAnimation();

            // If the animation never sets AnimationTriggered, this cell never reports back and
            // DeployBoardCoroutine waits forever.
            while (!cellMasterTileTypeView.AnimationTriggered)
            {
                yield return null;
            }

            GameObject participantHighlightPrefab = _highlightTargetCellPrefab;
            GameObject participantHighlightlInstance = Instantiate(participantHighlightPrefab);
            participantHighlightlInstance.transform.SetParent(cellInstance.transform, false);
            CellRepresentationModel cellModel = cellInstance.GetComponent<CellRepresentationModel>();
            CellRepresentationSelectedTargetView participantHighlightModel = participantHighlightlInstance.GetComponent<CellRepresentationSelectedTargetView>();
            participantHighlightModel.SetModel(cellModel);

            callback?.Invoke(null);
            yield break;
        }

        private void LoadRobots(BattleWave wave, Action<Exception> callback = null)
        {
            StartCoroutine(Recorder.RecordCoroutine("LoadRobots", 2, "Battle", LoadRobotsCoroutine(wave, callback)));
        }


        /// <summary>
        /// Loads the necessary data to show a constructed <see cref="BoardModel"/>.
        /// </summary>
        /// <param name="wave">Wave-description to be loaded.</param>
        /// <returns>Meta-Information about the currently constructed wave as well as the <see cref="GameObject"/> containing the maps prefab</returns>
        private IEnumerator LoadRobotsCoroutine(BattleWave wave, Action<Exception> callback)
        {
            // doneCount counts every team callback, whether it failed or succeeded. errorCount
            // counts only the failures.
            int doneCount = 0;
            int errorCount = 0;

            int teamCount = wave.teams.Length;
            for (int i = 0; i < teamCount; i++)
            {
                Team waveTeam = wave.teams[i];
                // Spawn points are indexed by teamID, not by loop index, so every teamID must be a
                // valid index into _teamSpawns.
                TeamSpawn teamSpawn = _teamSpawns[waveTeam.teamID];
                
                teamSpawn.Setup(_strategyRepo, _scoringBoardFactory, _skillEffectPool);
                // Any team whose ID differs from the player team gets the opponent preset.
                RobotFXPreset fxPreset =  waveTeam.teamID != _simulation.PlayerTeamID  ? _opponentFXPreset : _playerFXPreset;
                teamSpawn.SpawnTeam(waveTeam, fxPreset, e => {
                    if (e != null) 
                    {
                        errorCount++;
                    }
                    doneCount++;
                });

                // This writes back at index teamID, the same index the spawn point was read from.
                _teamSpawns[waveTeam.teamID] = teamSpawn;
            }

            // wait until all done
            while (doneCount < wave.teams.Length)
                yield return null;

            // inform subscribers
            if (callback != null)
            {
                if (errorCount > 0)
                    callback.Invoke(new Exception($"Failed to spawn {errorCount} teams!"));
                else
                    callback.Invoke(null);
            }
        }

        /// <summary>
        /// Let the spawn-points show their participants
        /// </summary>
        public void ShowParticipants()
        {
            foreach (var ts in _teamSpawns)
                ts.ShowRobots();
        }
    }
}
