using System;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Battle;

namespace BridaFen.Robocon.App.Scenes.Controllers
{
	/// <summary>
	/// The battle scene as BattleService drives it: Setup once the scene is initialized, then Run
	/// until the battle ends. Each callback gets the error, or null on success.
	/// </summary>
	public interface IBattleSceneController
	{
		Domain.Battle.Battle Battle { get; }

		WaveState WaveState { get; }

		void Setup(Action<Exception> callback = null);

		void Run(Action<Exception, BattleResult> callback = null);
	}
}
