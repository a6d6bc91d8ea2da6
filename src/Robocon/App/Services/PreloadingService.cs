/*
 * Warms up asset bundles at Background priority once login, master data and asset bundles are
 * ready. At that point it preloads cut-in character sprites, portraits of robots and pilots used
 * in default and campaign decks, and the world map of the latest campaign stage. The gamer and
 * campaign handlers are also started as OnChange coroutines. Scene requests are watched too: an
 * edit-deck request with a stage preloads that stage's environment, battlefields and enemy robots,
 * and a collection request preloads robots and pilots the gamer can unlock.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ThriftMasterData;
using BridaFen.ABLib;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.Robocon.App.AssetBundles;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Model.Const;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Presentation.EditDeck;

namespace BridaFen.Robocon.App.Services
{
    public class PreloadingService : Singleton<PreloadingService>
    {
        /// <summary>
        /// Only decks of these two types decide which robot and pilot portraits PreloadGamer loads.
        /// </summary>
        private static readonly HashSet<DeckType> _preloadedDecks = new HashSet<DeckType>
        {
            DeckType.DEFAULT,
            DeckType.CAMPAIGN,
        };

        void Start()
        {
            // PreloadAssets reads MasterData, Gamer and asset bundles, so it is handed to
            // WhenReady with these three states instead of running directly in Start.
            StartupService.instance.WhenReady( StartupState.Login | StartupState.MasterData | StartupState.AssetBundles, PreloadAssets );
        }

        private void PreloadAssets()
        {
            // Loads at most 15 distinct cut-in characters.
            PreloadCutins(15);

            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            // The handler is run once now and then given to OnChange, and its null guard covers a
            // gamer that is not loaded yet.
            PreloadGamer(gamer);
            StartCoroutine(SuperNovaModelManager.Instance.OnChange<Gamer>(1f, PreloadGamer));

            var campaignProgress = SuperNovaModelManager.Instance.Get<CampaignProgress>();
            PreloadCampainProgress(campaignProgress);
            StartCoroutine(SuperNovaModelManager.Instance.OnChange<CampaignProgress>(1f, PreloadCampainProgress));

            SceneSystemController.instance.Events.SubscribeOnRequestStart(HandleStartRecordingSceneRequest);
        }

        private void PreloadGamer(Gamer gamer)
        {
            if (gamer == null)
            {
                return;
            }

            // This is a lazy query that is enumerated twice below, once for robot families and
            // once for pilot ids.
            var decks = gamer.Decks.Values.Where(d => _preloadedDecks.Contains(d.Type));

            // Robots are matched by family. For example, a deck that lists family 7 selects every
            // owned robot whose master FamilyId is 7, and the set removes families repeated across
            // decks.
            var deckRobotFamilies = new HashSet<int>(decks.SelectMany(d => d.RobotFamilyIds));
            var robots = gamer.RobotBodys.Values.Select(r => r.Master).ToArray();
            var preferableRobots = robots.Where(r => deckRobotFamilies.Contains(r.FamilyId));
            PreloadRobots(preferableRobots);

            var deckPilottIds = new HashSet<int>(decks.SelectMany(d => d.PilotIds));
            // The deck PilotIds are compared with each owned pilot's master FamilyId.
            var pilots = gamer.Pilots.Values.Select(p => p.MasterPilot).Where(p => deckPilottIds.Contains(p.FamilyId));
            PreloadPilots(pilots);
        }

        private void PreloadCampainProgress(CampaignProgress campaignProgress)
        {
            if (campaignProgress == null)
            {
                return;
            }

            var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            if (masterData == null)
            {
                return;
            }

            // When LastCampaignStage is null, the first entry of the master Stage table is used
            // instead.
            var stage = campaignProgress.LastCampaignStage ?? masterData.Stage.First().Value;
            if (stage == null)
            {
                return;
            }

            // Only the world map for the stage's world is loaded here, not the stage environment.
            AssetBundleManager.instance.PreloadAsset<GameObject>(AssetBundleNameHelper.GetAssetForWorldMap(stage.WorldId), AssetBundlePriorityType.Background);
        }

        /// <summary>
        /// preloadRobotBodies only has an effect when preloadRobots is true, because bodies are
        /// loaded inside that branch.
        /// </summary>
        private void PreloadStage(Stage stage, bool preloadRobots = false, bool preloadRobotBodies = false)
        {
            if (stage == null)
            {
                return;
            }

            AssetBundleManager.instance.PreloadScene(AssetBundleNameHelper.GetAssetForEnvironment(stage.EnvironmentId), AssetBundlePriorityType.Background);
            // Produces one GridDefinition descriptor per wave, so three waves give three
            // descriptors even if they name the same battlefield.
            AssetBundleManager.instance.PreloadAssets<GridDefinition>(stage.Waves.Select(w => AssetBundleNameHelper.GetAssetForBattlefield(w.Battlefield)).ToArray(), AssetBundlePriorityType.Background);

            if (preloadRobots)
            {
                PreloadRobots(stage.Enemies.Select(e => e.Master), preloadRobotBodies);
            }
        }

        private void PreloadRobots(IEnumerable<Robot> robots, bool preloadBodies = false)
        {
            if (robots == null)
            {
                return;
            }

            // Portraits are always loaded, and battle bodies only when preloadBodies is set. The
            // robots sequence is enumerated once for each.
            var portraitAssetDescriptors = robots.Select(r => AssetBundleNameHelper.GetAssetForRobotPortrait(r)).ToArray();
            AssetBundleManager.instance.PreloadAssets<Sprite>(portraitAssetDescriptors, AssetBundlePriorityType.Background);
            if (preloadBodies)
            {
                var robotAssetDescriptors = robots.Select(r => AssetBundleNameHelper.GetAssetForBattleRobot(r)).ToArray();
                AssetBundleManager.instance.PreloadAssets<GameObject>(robotAssetDescriptors, AssetBundlePriorityType.Background);
            }
        }

        private void PreloadPilots(IEnumerable<Pilot> pilots)
        {
            if (pilots == null)
            {
                return;
            }

            var assetDescriptors = pilots.Select(p => AssetBundleNameHelper.GetAssetForPilotPortrait(p)).ToArray();
            AssetBundleManager.instance.PreloadAssets<Sprite>(assetDescriptors, AssetBundlePriorityType.Background);
        }

        private void PreloadCutins(int limit = 15)
        {
            var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            // Distinct runs before Take, so the limit counts unique characters in the enumeration
            // order of CutinText.
            var characters = masterData.CutinText.Values.Select(t => t.Character).Distinct().Take(limit);
            var assetDescriptors = characters.Select(c => AssetBundleNameHelper.GetAssetCharacter(c)).ToArray();
            AssetBundleManager.instance.PreloadAssets<Sprite>(assetDescriptors, AssetBundlePriorityType.Background);
        }

        private void HandleStartRecordingSceneRequest(ISceneRequestModel sceneRequestModel)
        {
            if (sceneRequestModel == null)
            {
                return;
            }

            // Only these two scene names trigger preloading, and other requests are ignored.
            switch (sceneRequestModel.SceneName)
            {
                case "EditDeckScene":
                    // The as cast yields null when Data is not an EditDeckSceneModel, and that
                    // case just breaks.
                    var editDeckSceneModel = sceneRequestModel.Data as EditDeckSceneModel;
                    if (editDeckSceneModel == null)
                    {
                        break;
                    }

                    if (editDeckSceneModel.Stage != null)
                    {
                        // Both flags are true, so enemy portraits and battle bodies load along
                        // with the stage environment and battlefields.
                        PreloadStage(editDeckSceneModel.Stage, true, true);
                    }
                    break;
                case "CollectionScene":
                    var gamer = SuperNovaModelManager.Instance.Get<Gamer>();

                    if (gamer == null)
                    {
                        break;
                    }

                    var robots = gamer.RobotBodys.Values.Select(r => r.Master).ToArray();
                    // Keeps robots the gamer can unlock according to
                    // CanUnlockRobot.
                    var unlockableRobots = robots.Where(r => gamer.CanUnlockRobot(r));
                    // Bodies are loaded here as well, whereas the deck path in PreloadGamer loads
                    // only portraits.
                    PreloadRobots(unlockableRobots, true);

                    // Pilots are kept when gamer.CanUnlock returns true for their master pilot,
                    // and only their portraits are preloaded.
                    var unlockedPilots = gamer.Pilots.Values.Select(p => p.MasterPilot).Where(p => gamer.CanUnlock(p));
                    PreloadPilots(unlockedPilots);
                    break;
            }
        }
    }
}
