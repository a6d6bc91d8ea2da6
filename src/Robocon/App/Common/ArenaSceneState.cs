/*
 * Singleton recording what the arena scene does after the leaderboard: SetOpponnetTab selects
 * Opponent, and Clear returns to Default, which is also the initial value.
 */
using BridaFen.Common.Singleton;
using UnityEngine;
namespace BridaFen.Robocon.App.Common
{
	public class ArenaSceneState : Singleton<ArenaSceneState>
	{
		public enum PostLeaderBoard
		{
			Default,
			Opponent
		}

		public ArenaSceneState.PostLeaderBoard PostLeaderBoardAction
		{
			get;
			private set;
		}

		public void SetOpponnetTab()
		{
			this.PostLeaderBoardAction = ArenaSceneState.PostLeaderBoard.Opponent;
		}

		public void Clear()
		{
			this.PostLeaderBoardAction = ArenaSceneState.PostLeaderBoard.Default;
		}
	}
}
