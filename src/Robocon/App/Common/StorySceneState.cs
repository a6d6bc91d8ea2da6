/*
 * Records where the player should go once a battle ends, and switches scenes when it does. Before
 * a battle, one of the four Set methods picks a PostBattle destination. Each Set method also
 * clears the daily mode and robot fields unless that destination uses them. OnBattleFinish later
 * reads PostBattleAction and pops back or pushes a fresh scene, using the fields kept for that
 * case.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.StoryMode;

namespace BridaFen.Robocon.App.Common
{
	/// <summary>
	/// Stores the state of the StoryMode scene for UI navigation
	/// </summary>
	public class StorySceneState : Singleton<StorySceneState>
	{
		public enum PostBattle
		{
			Campaign,
			RobotDetail,
			DailyMode,
			Survival
		}

		public GamerRobot GamerRobot;

		private GamerProgressDailyMode _dailyMode;
		
		
		public void SetSurvival()
		{
			PostBattleAction = PostBattle.Survival;
			_dailyMode = null;
			GamerRobot = null;
		}
		
		public void SetDailyMode(GamerProgressDailyMode mode)
		{
			PostBattleAction = PostBattle.DailyMode;
			_dailyMode = mode;
			GamerRobot = null;
		}
		
		public void SetCampaign()
		{
			PostBattleAction = PostBattle.Campaign;
			_dailyMode = null;
			GamerRobot = null;
		}
		
		public void SetRobotDetail(GamerRobot detail)
		{
			PostBattleAction = PostBattle.RobotDetail;
			_dailyMode = null;
			GamerRobot = detail;
		}
		
		public PostBattle PostBattleAction { get; private set; }
		
		public GamerProgressDailyMode CurrentMode
		{
			get { return _dailyMode; }
		}
		
		public void OnBattleFinish()
		{
			switch(PostBattleAction)
			{
				case PostBattle.RobotDetail:
					// Returns to the robot detail scene already on the stack instead of pushing a
					// new one.
					SceneSystemController.instance.PopUntil("RobotDetailScene");
					break;
				case PostBattle.DailyMode:
					var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
					// The stored daily mode must be non-null here. Its ModeId is used to reload
					// that mode's state from the Gamer model.
					_dailyMode = gamer.GetDailyModeState(_dailyMode.ModeId);
					SceneSystemController.instance.Push(new SceneRequestModel<StoryModeSceneDataModel>(
						"StoryModeScene",
						SceneRequestType.PushAndClearStack,
						new StoryModeSceneDataModel(_dailyMode)
					));
					break;
				case PostBattle.Survival:
					SceneSystemController.instance.Push(new SceneRequestModel<SurvivalSceneState>(
						"SurvivalModeScene",
						SceneRequestType.PushAndClearStack,
						new SurvivalSceneState()
					));
					break;
				// Campaign has enum value 0, so this default case also covers PostBattleAction
				// when no Set method has been called.
				default:
					// campaign is the default
					SceneSystemController.instance.Push(new SceneRequestModel<StoryModeSceneDataModel>(
						"StoryModeScene",
						SceneRequestType.PushAndClearStack,
						new StoryModeSceneDataModel()
					));
					break;
			}
		}
	}
}
