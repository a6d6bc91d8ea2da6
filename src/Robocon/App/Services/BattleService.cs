/*
 * Builds and runs battles for campaign stages, arena PvP matches and survival stages, then reports
 * each result to the server and shows a result popup. Each entry point turns decks into teams and
 * waves, opens a loading popup through StartPreloading, and starts StartBattleCoroutine. That
 * coroutine waits for preloading, loads the grid, pushes the battle scene, sets up and runs its
 * controller, and finally calls the mode's end callback. Campaign and arena start the coroutine
 * only after a server start call succeeds, while survival starts it right away. The fields hold
 * the battle in progress, shared between the coroutine, the loading popup callback and the public
 * properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;

using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.PerfLib.Profiling;
using BridaFen.ABLib;

using BridaFen.Robocon.App.AssetBundles;
using BridaFen.Robocon.App.Battle;
using BridaFen.Robocon.App.PopupControllers;
using BridaFen.Robocon.App.Scenes;
using BridaFen.Robocon.App.Scenes.Controllers;
using BridaFen.Robocon.App.Tutorial;
using BridaFen.Robocon.Domain;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;

using Thrift.Protocol;
using ThriftMasterData;

namespace BridaFen.Robocon.App.Services
{
    /// <summary>
    /// Singleton whose private fields describe a single battle at a time: the preload flag, the
    /// loading popup, the running scene controller and the battle state.
    /// </summary>
    public class BattleService : Singleton<BattleService>
    {
        #region Public Properties

        public BattleState  CurrentState { get { return this._state; } }
        /// <summary>
        /// Returns None whenever no controller is held, which is before the battle scene has
        /// initialized and again after the end callback has run.
        /// </summary>
        public WaveState    WaveState    { get { return (this._currentController != null) ? this._currentController.WaveState : WaveState.None; } }
        /// <summary>
        /// False whenever there is no controller or it has no Battle, so it only reflects the flag
        /// while a battle scene is loaded.
        /// </summary>
        public bool         IsCurrentBattlePvP {
            get {
                return ((this._currentController != null) && (this._currentController.Battle != null) && (this._currentController.Battle.isPvP));
            }
        }
        #endregion

        #region MonoBehaviour Method

        /// <summary>
        /// Loads the fallback grid used by GetGrid. If the resource is missing, _defaultGrid stays
        /// null, and a failed bundle load then makes the battle coroutine call its error callback.
        /// </summary>
        private void                   Awake() {
            var asset = Resources.Load<TextAsset>("DefaultGrid");
            if (asset == null) return;
            this._defaultGrid	= JsonConvert.DeserializeObject<GridDefinition>(asset.text);
        }
        #endregion

        
        #region Grid Method

        /// <summary>
        /// Asynchronous and calls the callback exactly once: with the grid parsed from the
        /// battlefield's bundle asset, or with the default grid when loading fails or the JSON
        /// cannot be parsed.
        /// </summary>
        public void GetGrid(int battlefieldId, Action<GridDefinition> callback) {
            AssetBundleManager.instance.InstantiateAsset<TextAsset>(AssetBundleNameHelper.GetAssetForBattlefield(battlefieldId), AssetBundlePriorityType.High, null, (error, asset) => 	{
                if (error != null) {
                    callback(this._defaultGrid);
                    return;
                }
                try {
                    var grid = JsonConvert.DeserializeObject<GridDefinition>(asset.text);
                    callback(grid);
                }
                catch (Exception) {
                    // Either not found (not downloaded) or corrupted file, use default grid instead.
                    callback(this._defaultGrid);
                }
            });
        }
        #endregion


        #region Deck Method
        /// <summary>
        /// Returns one slot per deck position, so slot index i is kept as the participant's
        /// position. A family id of 0 leaves that slot null; for example, ids {5, 0, 7} give an
        /// array of length 3 with a null at index 1.
        /// </summary>
        private RobotParticipant[] BuildParticipants(int teamId, int startingGauge, Deck deck, Dictionary<int, GamerRobot> robots, Dictionary<int, GamerPilot> pilots, Dictionary<int, RobotInfo> status = null)
        {
            var result = new RobotParticipant[deck.RobotFamilyIds.Length];
            for (int i = 0; i < deck.RobotFamilyIds.Length; i++)
            {
                int robotFamilyId = deck.RobotFamilyIds[i];
                if (robotFamilyId == 0) continue;

                // The robot must be present in the dictionary; the Dictionary indexer throws
                // KeyNotFoundException otherwise. Pilot ids are read at the same index, so
                // PilotIds must be at least as long as RobotFamilyIds.
                var robot = robots[robotFamilyId];
                var pilotId = deck.PilotIds[i];

                CompletePilot pilot = null;

                // A pilot is optional: with a null dictionary or an unknown id, the participant is
                // built with a null pilot.
                if(pilots != null && pilots.ContainsKey(pilotId))
                {
                    pilot = new CompletePilot(pilots[pilotId]);
                }

                var participant = new RobotParticipant(teamId, i, robot, pilot, startingGauge);
                // Applies a stored summary (used by survival to carry robot status) only when one
                // exists for this family id.
                if (status != null && status.ContainsKey(robotFamilyId)) participant.Summary = status[robotFamilyId];
                result[i] = participant;
            }
            return result;
        }
        #endregion

        #region Battle Method
        /// <summary>
        /// Builds the player team and one enemy team per stage wave from master data. It starts
        /// preloading, then asks the server to start the stage, and only on success starts the
        /// battle coroutine.
        /// </summary>
        public void StartCampaignBattle(int stageId, Deck deck, int rows = 11, int cols = 7)
        {
            Recorder.RecordEvent("StarCampaignBattle", PerfLevel.Mandatory, "Battle");
            Recorder.StartTimer("Init", PerfLevel.Mandatory, "Battle");
            // Heartbeat is enabled only for stage ids 101101 through 101108 inclusive, so 101105
            // enables it and 101109 does not.
            AnalyticsService.instance.EnableHeartbeat(stageId >= 101101 && stageId <= 101108);

            var masterData		= SuperNovaModelManager.Instance.Get<MasterData>();
            var stage			= masterData.Stage[stageId];
            var wave0			= stage.Waves[0];
            // The battlefield of the first wave decides which grid is loaded for the whole battle.
            int battlefieldId	= wave0.Battlefield;

            var gamer		= SuperNovaModelManager.Instance.Get<Gamer>();
            gamer.CheckStageId 	= stage.IsCampaign();

            // The player team is team 0 with a starting gauge of 0 and no stored status.
            var participants    = this.BuildParticipants(0, 0, deck, gamer.RobotBodys, gamer.Pilots);
            // The same Team object is placed in every wave's team pair, while each wave gets its
            // own enemy team.
            var playerTeam      = new Team(0, participants);

            var waves = new BattleWave[stage.Waves.Length];
            for (int i = 0; i < waves.Length; i++)
            {
                var m = stage.Waves[i];
                // A wave is marked as a boss wave if any one of its enemies has the boss flag.
                var hasBoss = m.Enemies.Any(e => e.IsBoss);

                Team t;
                {
                    var p = new IBattleParticipant[m.Enemies.Length];
                    for (int j = 0; j < p.Length; j++)
                    {
                        var e = m.Enemies[j];
                        p[j] = new RobotParticipant(1, e);
                    }
                    t = new Team(1, p);
                }

                // Wave numbers are 1-based out of the total, so a 3-wave stage produces waves 1/3,
                // 2/3 and 3/3.
                waves[i] = new BattleWave(m, i + 1, waves.Length, new[] { playerTeam, t }, hasBoss);
            }

            Recorder.StopTimer("Init", PerfLevel.Mandatory, "Battle");
            // Preloading starts before the server call, so assets load while CampaignStart is
            // pending.
            this.StartPreloading(stage.EnvironmentId, playerTeam, waves);

            Recorder.StartTimer("CampaignStart", PerfLevel.Mandatory, "Battle");
            StageService.instance.CampaignStart(stageId, deck, (progress) => {
                Recorder.StopTimer("CampaignStart", PerfLevel.Mandatory, "Battle");
                // CampaignStart Success
                var seed = AppConfig.DeterministicBattle ? AppConfig.DeterministicSeed : gamer.seed;
                // The grid is passed as null, so the coroutine loads it from the battlefield id
                // taken from the first wave.
                StartCoroutine(Recorder.RecordCoroutine("Battle", PerfLevel.Mandatory, "Battle", this.StartBattleCoroutine(stage.Id.ToString(), false, stage.EnvironmentId, battlefieldId, null, playerTeam, waves, seed, this.OnEndCampaignBattle, this.OnCampaignBattleError)));
            }, (errorId, errorMessage) => {
                Recorder.StopTimer("CampaignStart", PerfLevel.Mandatory, "Battle");
                // CampaignStart Failed
                var message = string.Format("Failed to start campaign battle error #{0}: {1}", errorId, errorMessage);
                // On a failed start the coroutine is never started; only the server error handler
                // runs.
                ServerErrorHandler.HandleAny(message);
            });
        }

        /// <summary>
        /// A forfeit is sent to the server with no callbacks and the scene is popped at once. Every
        /// other result waits for CampaignComplete before any popup is shown.
        /// </summary>
        private void OnEndCampaignBattle(BattleResult battleResult)
        {
            if (battleResult.type == BattleResultType.Forfeit)
            {
                StageService.instance.CampaignComplete(battleResult, null, null);
                SceneSystemController.instance.Pop();
                return;
            }

            Recorder.StartTimer("CampaignComplete", PerfLevel.Mandatory, "Battle");
           // communicate with server
            StageService.instance.CampaignComplete(battleResult, (StageResultResponse stageResult) =>
            {
                Recorder.StopTimer("CampaignComplete", PerfLevel.Mandatory, "Battle");
                // CampaignComplete Success
                battleResult.stageResult = stageResult;
                // Copies the local outcome onto the server response, so the popup receives both
                // the server data and the result type.
                stageResult.Outcome = battleResult.type;
                PopupRequestModel rm;
                // The victory or failure popup is chosen by the server's StageCleared flag, not by
                // the local result type.
                if (battleResult.stageResult.StageCleared)
                {
                    rm = new PopupRequestModel<BattleResult>("Popups/StageResultVictoryPopup", battleResult);
                }
                else
                {
                    rm = new PopupRequestModel<BattleResult>("Popups/StageResultFailurePopup", battleResult);
                }
                PopupSystemController.instance.Push(rm);
            }, (errorId, errorMessage) => {
                Recorder.StopTimer("CampaignComplete", PerfLevel.Mandatory, "Battle");
                // Failed to CampaignComplete
                var messageData = new MessagePopupRequestData(MessageType.Error);
                messageData.Message = "There was an error on the battle.";
                // The only button pops scenes back down to HomeScene.
                messageData.AddButton("GO TO HOME", () => {
                    SceneSystemController.instance.Push(new SceneRequestModel("HomeScene", SceneRequestType.PopUntil));
                });
                PopupSystemController.instance.Push(new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", messageData));
            });
        }

        private void OnCampaignBattleError()
        {
        }

        /// <summary>
        /// The battlefield, environment, music and base skill gauge come from the gamer's current
        /// league, not from stageId, which is only passed through to the battle model.
        /// </summary>
        public void StartArenaBattle(string stageId, int eventId, int energy, Deck playerDeck,  Opponent opponent)
        {
            Recorder.RecordEvent("StarArenaBattle", PerfLevel.Mandatory, "Battle");
            Recorder.StartTimer("Init", PerfLevel.Mandatory, "Battle");
            AnalyticsService.instance.EnableHeartbeat(false);
            var masterData				= SuperNovaModelManager.Instance.Get<MasterData>();
            var gamer                   = SuperNovaModelManager.Instance.Get<Gamer>();
            var league				    = gamer.GetCurrentLeague();
			int battlefieldId		    = league.Battlefield;
            var battlefield             = masterData.Battlefield[battlefieldId];
            int environmentId           = battlefield.Environment;
            // Music is set only when the league flags it as set; otherwise it stays null.
            string music                = (league.__isset.music) ? league.Music : null;
            int initialSkillGauge       = league.SkillGauge;
            int rank                    = -1;
            // Only the player's starting gauge gets the
            // "initial_skill_gauge_3" bonus, and only when the spent energy equals the
            // "arena_energy_boost" value. For example, a gauge of 20 and a bonus of 10 give the
            // player 30 and the opponent 20.
            int initialSkillGaugePlayer = initialSkillGauge;
            // Both keys default to 0. If neither is configured, an energy of 0 matches the step
            // but the bonus added is still 0.
            var currentEnergyStep = KeyValue.GetIntValue("arena_energy_boost", 0);
            if (energy == currentEnergyStep)
            {
                initialSkillGaugePlayer += KeyValue.GetIntValue("initial_skill_gauge_3", 0);
            }
            var playerParticipants		= BuildParticipants(0, initialSkillGaugePlayer , playerDeck, gamer.RobotBodys, gamer.Pilots);
            var playerTeam				= new Team(0, playerParticipants);
            // The opponent's defense deck, robots and pilots form team 1, which gets the league
            // gauge without the energy bonus.
            var enemyParticipants		= BuildParticipants(1, initialSkillGauge , opponent.DefDeck, opponent.Robots, opponent.Pilots);
            var enemyTeam				= new Team(1, enemyParticipants);
            // There is a single wave numbered 1 of 1 with rank -1. Each ToArray call below creates
            // a new array holding this same wave.
            var waves					= new List<BattleWave> {
                new BattleWave(1, 1, new [] { playerTeam, enemyTeam}, battlefieldId, false, music, 0, 0, rank)
            };
           
            Recorder.StopTimer("Init", PerfLevel.Mandatory, "Battle");
            this.StartPreloading(environmentId, playerTeam, waves.ToArray());

            Recorder.StartTimer("ArenaStart", PerfLevel.Mandatory, "Battle");
            // The battle coroutine starts only after the server accepts the arena start; on
            // failure only the error handler runs.
            ArenaService.instance.BattleStart(eventId, energy, playerDeck, opponent.Id, () => {
                Recorder.StopTimer("ArenaStart", PerfLevel.Mandatory, "Battle");
                // Arena Start Success
                var seed = AppConfig.DeterministicBattle ? AppConfig.DeterministicSeed : gamer.seed;
                StartCoroutine(Recorder.RecordCoroutine("Battle", PerfLevel.Mandatory, "Battle", this.StartBattleCoroutine(stageId, true, environmentId, battlefieldId, null, playerTeam, waves.ToArray(), seed, this.OnEndArenaBattle, this.OnArenaBattleError)));
            }, (errorId, errorMessage) => {
                Recorder.StopTimer("ArenaStart", PerfLevel.Mandatory, "Battle");
                // Arena Start Failed
                var message = string.Format("Failed to start arena battle error #{0}: {1}", errorId, errorMessage);
                ServerErrorHandler.HandleAny(message);
            });
        }

        /// <summary>
        /// The event id is read again at the end from the stored arena registration rather than
        /// from the eventId given at start.
        /// </summary>
        private void OnEndArenaBattle(BattleResult battleResult) 
		{
            Recorder.StartTimer("ArenaComplete", PerfLevel.Mandatory, "Battle");
            var arenaRegistration       = SuperNovaModelManager.Instance.Get<ArenaRegistration>();
            var currentEvent            = arenaRegistration.CurrentRegistrationEvent;
            var arena                   = currentEvent.League;
            int arenaEventId            = arena.EventId;

            ArenaService.instance.BattleEnd(arenaEventId, battleResult, (response) => {
                Recorder.StopTimer("ArenaComplete", PerfLevel.Mandatory, "Battle");
                // Arena Complete Success
                battleResult.arenaResult = response;
                // The same popup path is pushed for every outcome, with the server's arena
                // response attached to battleResult.
                var rm = new PopupRequestModel<BattleResult>("Popups/PVPResultVictoryPopup", battleResult);
                PopupSystemController.instance.Push(rm);
            }, (errorId, errorMessage) => {
                Recorder.StopTimer("ArenaComplete", PerfLevel.Mandatory, "Battle");
                // Failed to Arena Complete
                var messageData = new MessagePopupRequestData(MessageType.Warning);
                messageData.Message = "The current event has ended.";
                messageData.AddButton("GO TO HOME", () => {
                    SceneSystemController.instance.Push(new SceneRequestModel("HomeScene", SceneRequestType.PopUntil));
                });
                PopupSystemController.instance.Push(new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", messageData));
            });
        }
        private void OnArenaBattleError() {
        }

        /// <summary>
        /// Makes no server start call. It records the stage with SurvivalService and then goes
        /// through StartBattle, which preloads and starts the coroutine immediately.
        /// </summary>
        public void StartSurvivalBattle(GamerProgressSurvival survival, ThriftMasterData.SurvivalStage stage, Deck playerDeck) {
            var gamer           = SuperNovaModelManager.Instance.Get<Gamer>();
            AnalyticsService.instance.EnableHeartbeat(false);
            // The player's robots keep their stored survival status through the status argument;
            // the enemy's status is applied the same way below.
            var playerParticipants = this.BuildParticipants(0, 0, playerDeck, gamer.RobotBodys, gamer.Pilots, status: survival.RobotsStatus);
            var playerTeam      = new Team(0, playerParticipants);

            var enemy           = survival.CurrentEnemy;
            var enemyParticipants = this.BuildParticipants(1, 0, enemy.Deck, enemy.Robots, enemy.Pilots, enemy.RobotsStatus);
            var enemyTeam       = new Team(1, enemyParticipants);

            var wave            = new BattleWave(1, 1, new [] { playerTeam, enemyTeam }, stage.BattlefieldId, false, "survivalBattle", 0, 0, -1);
            var waves           = new [] { wave };
            var seed             = AppConfig.DeterministicBattle ? AppConfig.DeterministicSeed : gamer.seed;

            // StartStage is called before the battle starts, so the stage is recorded even if
            // loading later fails.
            SurvivalService.instance.StartStage(playerDeck);

            this.StartBattle("Survival", true, stage.EnvironmentId, stage.BattlefieldId, null, playerTeam, waves, this.OnSurvivalBattleEnd, this.OnSurvivalBattleError, seed);
        }
        private void OnSurvivalBattleError() {
        }

        /// <summary>
        /// Reads the daily progress model, not the survival object given at start. When the number
        /// of beaten enemies equals the number of stages in the region, it pushes the world-clear
        /// popup with the region; for example, 5 stage ids and 5 beaten enemies push it.
        /// </summary>
        private void CheckSurvivalComplete() {
            var progress    = SuperNovaModelManager.Instance.Get<GamerProgressDaily>();
            var survival    = progress.Survival;
            {
                // Do we have all the enemies?
                var region  = survival.Region;
                var stageIds = region.StageIds;
                var numStages = stageIds.Count;
                var beaten  = survival.EnemiesBeaten;
                if (beaten.Length == numStages) {
                    // Stage complete
                    {
                        var rm = new PopupRequestModel<TBase>("Popups/StageResultWorldClearVictoryPopup", region);
                        PopupSystemController.instance.Push(rm);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the campaign, a forfeit here still waits for the server's EndStage response
        /// before the scene is popped.
        /// </summary>
        public void OnSurvivalBattleEnd(BattleResult battleResult)
        {
            // communicate with server
            SurvivalService.instance.EndStage(battleResult, (StageResultResponse stageResult) => {
                battleResult.stageResult = stageResult;
                string popupName;
                switch (battleResult.type) {
                    case BattleResultType.Victory:
                        popupName = "Popups/StageResultVictoryPopup";
                        // Runs before the victory popup is pushed, so the world-clear popup, when
                        // due, is pushed first.
                        this.CheckSurvivalComplete();
                        break;

                    case BattleResultType.Forfeit: {
                        SceneSystemController.instance.Pop();
                        return;
                    }

                    default:
                    // Timeout and every other non-victory, non-forfeit result share the failure
                    // popup.
                    case BattleResultType.Timeout:
                        popupName = "Popups/StageResultFailurePopup";
                        break;
                }
                PopupRequestModel rm = new PopupRequestModel<BattleResult>(popupName, battleResult);
                PopupSystemController.instance.Push(rm);
            }, (errorId, errorMessage) => {
                var messageData = new MessagePopupRequestData(MessageType.Error);
                messageData.Message = "There was an error on the battle.";
                messageData.AddButton("GO TO HOME", () => {
                    SceneSystemController.instance.Push(new SceneRequestModel("HomeScene", SceneRequestType.PopUntil));
                });
                PopupSystemController.instance.Push(new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", messageData));

            });
        }
            
        /// <summary>
        /// Starts preloading and the coroutine at once. The callbacks are wrapped so that null
        /// callbacks are tolerated.
        /// </summary>
        public void StartBattle(string stageId, bool isPvP, int environmentId, int battlefieldId, GridDefinition grid, Team playerTeam, BattleWave[] waves, Action<BattleResult> battleFinishedCallback, Action errorCallback, int seed)
		{
			Recorder.RecordEvent("StartBattle", PerfLevel.Mandatory, "Battle");

			this.StartPreloading(environmentId, playerTeam, waves);

            // Start coroutine
			StartCoroutine(Recorder.RecordCoroutine("Battle", PerfLevel.Mandatory, "Battle", this.StartBattleCoroutine(stageId, isPvP, environmentId, battlefieldId, grid, playerTeam, waves, seed, (r) => {
				if (battleFinishedCallback != null) battleFinishedCallback(r);
			}, () => {
				if (errorCallback != null) errorCallback();
			})));
        }
        /// <summary>
        /// Resets the flag and opens the loading popup, which sets the flag once its preloading
        /// finishes. If the push returns null, the flag is set immediately so that the coroutine
        /// does not wait forever.
        /// </summary>
        private void StartPreloading(int environmentId, Team playerTeam, BattleWave[] waves) {
            this._preloaded = false;
			this._loadingPopup = PopupSystemController.instance.Push(new PopupRequestModel<BattleLoadingPopupData>("Popups/BattleLoadingPopup", new BattleLoadingPopupData() {
				environmentId = environmentId,
				playerTeam    = playerTeam,
				waves         = waves,
				preloadedAction = () => {
                    this._preloaded = true;
                }
            }));

			if (this._loadingPopup == null) this._preloaded = true;
		}

		private IEnumerator StartBattleCoroutine(string stageId, bool isPvP, int environmentId, int battlefieldId, GridDefinition grid, Team playerTeam, BattleWave[] waves, int seed, Action<BattleResult> endCallback, Action errorCallback) {
			Recorder.StartTimer("Loading", PerfLevel.Necessary, "Battle");
			// State stays None until Run has been called on the controller.
			this._state = BattleState.None;

			Recorder.RecordAction("LoadEmptyScene", PerfLevel.Important, "Battle", () => {
				// Replaces the current scene with the empty scene before waiting on preloading.
				SceneManager.LoadScene("Empty");
			});

			// Wait for RP to complete
			while (!this._preloaded)
			{
				// Yields one frame per check until the loading popup reports that preloading is
				// done.
				yield return null;
			}

			Recorder.StartTimer("LoadGrid", PerfLevel.Important, "Battle");
			// Load Grid
			var gridDone = false;
			if (grid == null) {
				// GetGrid may call back in the same frame or later; the loop below handles both.
				BattleService.instance.GetGrid(battlefieldId, (loadedGrid) => {
					grid = loadedGrid;
					gridDone = true;
				});
			}
			else gridDone = true;

			while (!gridDone) {
				yield return null;
			}

			Recorder.StopTimer("LoadGrid", PerfLevel.Important, "Battle");
			// A null grid at this point ends the coroutine without pushing the battle scene.
			if (grid == null) {
				if (errorCallback != null) errorCallback();
				yield break;
			}

            // Load Battle Scene
			var battleModel					= new BattleModel();
			battleModel.stageId		        = stageId;
			battleModel.isPvP				= isPvP;
			battleModel.environmentId		= environmentId;
			battleModel.grid				= grid;
			battleModel.playerTeam			= playerTeam;
			battleModel.waves				= waves;
			battleModel.seed				= seed;

			Recorder.StartTimer("LoadBattleScene", PerfLevel.Important, "Battle");
			// ForceDestroyAll is applied to the current scene, and the loop waits for the response
			// to reach Initialized before the controller is used.
			var pushResponse = SceneSystemController.instance.Push(new SceneRequestModel<BattleModel>("Battle", SceneRequestType.Push, ActionOnCurrentScene.ForceDestroyAll, battleModel));
			// Wait for its initialization
			while (pushResponse.CurrentState != SceneResponseState.Initialized) {
				yield return null;
			}
			Recorder.StopTimer("LoadBattleScene", PerfLevel.Important, "Battle");

			// Run battle
			_currentController = pushResponse.Controller as IBattleSceneController;
            // errorCallback is invoked without a null check here; every caller in this class
            // passes a non-null one.
            if (_currentController == null) 
            {
                errorCallback();
                yield break;
            }  
            bool battleSetupDone = false;
            Exception battleSetupError = null;
            // Setup reports completion through its callback, passing an exception or null.
            this._currentController.Setup((e) => 
            {
                battleSetupError = e;
                battleSetupDone = true;
            });
            while(!battleSetupDone) 
            {
                yield return null;
            }
			// The Loading timer stops here whether or not setup failed.
			Recorder.StopTimer("Loading", PerfLevel.Necessary, "Battle");

			// On a setup failure endCallback never runs, and _state stays None.
			if (battleSetupError != null) 
            {
				string error = string.Format("Unable to setup battle: {0}", battleSetupError);
				ServerErrorHandler.HandleAny(error);
				yield break;
			}

			// Remove loading popup just before starting battle
			if (this._loadingPopup != null) {
				// The loading popup stays up through scene load and setup and is closed only when
				// the battle is about to run.
				this._loadingPopup.Controller.Close();
			}

			BattleResult    battleResult    = null;
			bool			battleDone		= false;
			Exception       battleError		= null;
            // The tutorial system is captured only if it already exists, so its refresh is paused
            // and resumed only in that case.
            var tutorialSystem              = (!SingletonUnit<TutorialSystem>.IsInstantiated()) ? null : SingletonUnit<TutorialSystem>.instance;
			// The completion callback resumes bundle caching and tutorial refresh before storing
			// the error and result that end the wait loop.
			_currentController.Run((e,r) => 
            {
                AssetBundleManager.instance.IsCachePaused = false;
                // Refresh system
                if (tutorialSystem != null) {
                    tutorialSystem.StartRefresh();
                }
				battleError     = e;
				battleResult	= r;
				battleDone		= true;
			});
            // Disable bundle caching during battle
            AssetBundleManager.instance.IsCachePaused = true;
            // Disable tutorial system during battle
            if (tutorialSystem != null) {
                tutorialSystem.StopRefresh();
            }
			_state = BattleState.Started;
			while (!battleDone) {
				yield return null;
			}
			// Unloads the battle scene into the empty scene before the result is handled.
			Recorder.RecordAction("LoadEmptyScene", PerfLevel.Important, "Battle", () => {
				SceneManager.LoadScene("Empty");
			});

			// Battle completed
			if (battleError != null) {
				string error = string.Format("Failed to run battle: {0}", battleError);
				ServerErrorHandler.HandleAny(error);
				yield break;
			}

			// endCallback runs before the controller is cleared, so WaveState and
			// IsCurrentBattlePvP still read the finished battle during it.
			endCallback(battleResult);
			_state				= BattleState.Finished;
			_currentController	= null;
		}

		#endregion

        #region Private Fields
		/// <summary>
		/// Set by the loading popup's preloaded action and polled each frame by the coroutine.
		/// </summary>
		private bool					            	_preloaded;
		/// <summary>
		/// Null when the popup push returned null; otherwise closed just before the battle runs.
		/// </summary>
		private PopupResponseModel		            	_loadingPopup;
        /// <summary>
        /// Assigned after the battle scene initializes and cleared to null after endCallback.
        /// </summary>
        private IBattleSceneController                  _currentController;

        /// <summary>
        /// None while loading, Started once Run is called, and Finished after the end callback.
        /// </summary>
        private BattleState				            	_state;
        /// <summary>
        /// Null if the resource did not load in Awake.
        /// </summary>
        private GridDefinition                         	_defaultGrid;
        #endregion
    }
}
