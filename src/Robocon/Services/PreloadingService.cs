/*
 * Warms the asset bundle cache in the background once login, master data and asset bundles are all
 * ready. Start registers with StartupService, which later calls PreloadAssets, and that starts a
 * coroutine issuing background-priority preloads in batches. The first batches are the player's
 * robot portraits, 3D UI robot models and AI chip icons; then come the world map, environment
 * scene, battlefield scenes and enemy robots of one stage. Each batch but the last is followed by
 * a half-second wait, spreading the requests over time.
 */
using BridaFen.ABLib;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.AssetBundles;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Responses;
using System.Collections;
using System.Linq;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Services
{
	public class PreloadingService : Singleton<PreloadingService>
	{
		public PreloadingService()
		{
		}

		private void Start()
		{
			StartupService.instance.WhenReady(StartupState.Login | StartupState.MasterData | StartupState.AssetBundles, PreloadAssets);
		}

		private void PreloadAssets()
		{
			StartCoroutine(PreloadAssetsCoroutine());
		}

		private IEnumerator PreloadAssetsCoroutine()
		{
			Gamer gamer = ModelManager.Instance.Get<Gamer>();
			CampaignProgress campaignProgress = ModelManager.Instance.Get<CampaignProgress>();
			MasterData master = ModelManager.Instance.Get<MasterData>();
			// This is a lazy LINQ query, so each ToArray below re-runs master.GetRobot for every
			// owned robot body.
			var robots = gamer.RobotBodys.Values.Select(r => master.GetRobot(r.RobotBodyId));

			AssetDescriptor[] robotPortraits = robots
				.Select(r => AssetBundleNameHelper.GetAssetForRobotPortrait(r))
				.ToArray();
			AssetBundleManager.instance.PreloadAssets<Sprite>(robotPortraits, AssetBundlePriorityType.Background);
			yield return new WaitForSeconds(0.5f);

			AssetDescriptor[] robotBodies = robots
				.Select(r => AssetBundleNameHelper.GetAssetFor3DUIRobot(r))
				.ToArray();
			AssetBundleManager.instance.PreloadAssets<GameObject>(robotBodies, AssetBundlePriorityType.Background);
			yield return new WaitForSeconds(0.5f);

			AssetDescriptor[] ais = gamer.AiChipModules.Values
				.Select(id => master.GetAIChip(id))
				.Where(c => c != null)
				.Select(c => AssetBundleNameHelper.GetAssetForAIChipIcon(c))
				.ToArray();
			AssetBundleManager.instance.PreloadAssets<Sprite>(ais, AssetBundlePriorityType.Background);
			yield return new WaitForSeconds(0.5f);

			//ステージ前の準備
			var lastStage = campaignProgress.LastClearedStage;
			// With no cleared stage yet, falls back to the Value of the first entry of
			// master.Stage; First throws if that collection is empty.
			if (lastStage == null)
				lastStage = master.Stage.First().Value;
			var stage = lastStage;
			AssetBundleManager.instance.PreloadAsset<GameObject>(AssetBundleNameHelper.GetAssetForWorldMap(stage.WorldId));
			yield return new WaitForSeconds(0.5f);
			AssetBundleManager.instance.PreloadScene(AssetBundleNameHelper.GetAssetForEnvironment(stage.EnvironmentId));
			yield return new WaitForSeconds(0.5f);
			// One battlefield scene descriptor per wave, so a battlefield used by several waves
			// appears several times in the array.
			AssetBundleManager.instance.PreloadScenes(stage.Waves.Select(w => AssetBundleNameHelper.GetAssetForBattlefield(w.Battlefield)).ToArray());
			yield return new WaitForSeconds(0.5f);
			// Enemies whose robot body is not found in master data are dropped rather than
			// producing a descriptor.
			AssetDescriptor[] enemyBundles = stage.Enemies
				.Select(e => master.GetRobot(e.RobotBody))
				.Where(r => r != null)
				.Select(r => AssetBundleNameHelper.GetAssetForBattleRobot(r))
				.ToArray();
			AssetBundleManager.instance.PreloadAssets<GameObject>(enemyBundles, AssetBundlePriorityType.Background);
		}
	}
}
