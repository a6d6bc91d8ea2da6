/*
 * Forwards performance, navigation, error, deck-edit and movie events to LCDService analytics. On
 * start it subscribes to a listener's produced payloads and to scene-system request and change
 * events. Each scene request switches the Recorder context, with scene-specific details for three
 * known scenes, and times the request from start to finish under a key built from the scene name.
 * The public Generate methods build small dictionaries and catch any exception, so a reporting
 * failure never reaches the calling code.
 */
using BridaFen.Anicca;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.PerfLib.Profiling;
using BridaFen.Robocon.App.Battle;
using BridaFen.Robocon.Domain;
using UniRx;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Model;
using LCDSDK.Values;
using LCD.Service;
using UnityEngine;
using UnityEngine.Assertions;
namespace BridaFen.Robocon.Services{

	public class AnalyticsService : Singleton<AnalyticsService>
	{
		private AnalyticsListener _analyticsListener;

		void Start()
		{
			// The listener is created here and released in OnDestroy, which detaches the handler
			// before disposing it.
			_analyticsListener = new AnalyticsListener();
			_analyticsListener.AnalyticsProduced += HandleAnalyticsProduced;
			SceneSystemController.instance.Events.SubscribeOnSceneChanged(HandleGenerateNavEvent);
			SceneSystemController.instance.Events.SubscribeOnRequestStart(
				HandleStartRecordingSceneRequest);
			SceneSystemController.instance.Events.SubscribeOnRequestFinish(
				HandleEndRecordingSceneRequest);
		}

		void OnDestroy()
		{
			if (_analyticsListener != null)
			{
				_analyticsListener.AnalyticsProduced -= HandleAnalyticsProduced;
				_analyticsListener.Dispose();
				_analyticsListener = null;
			}
		}

		private void HandleAnalyticsProduced(object analytics)
		{
			// Null payloads are dropped rather than sent as empty Performance events.
			if (analytics == null)
			{
				return;
			}
			
			LCDService.instance.SendAnalyticsEvent(
											"Performance",
											"Scene",
											analytics);
		}

        /// <summary>
        /// Maps scene names to the switch cases below; a scene missing from it gets a null context
        /// payload but is still timed.
        /// </summary>
        private static readonly Dictionary<string, int> CONTEXT_DICT = new Dictionary<string, int>(3)
        {
            {"Battle", 0},
            {"RobotDetailScene", 1},
            {"GachaScene", 2}
        };
		
		private void HandleStartRecordingSceneRequest(ISceneRequestModel sceneRequestModel)
		{
			object info = null;

			// The null check is needed because Dictionary.TryGetValue throws on a null key.
			if (sceneRequestModel.SceneName != null && CONTEXT_DICT.TryGetValue(sceneRequestModel.SceneName, out int contextIndex))
			{
				switch (contextIndex)
				{
					case 0:
						var battleModel = sceneRequestModel.Data as BattleModel;
						if (battleModel != null)
						{
							// Participants from all waves are merged into one set, then reduced to
							// distinct robot ids; for example, waves with robots 5 and 7, then 5
							// and 9, give ids 5, 7 and 9, in no set order.
							var allParticipants =
								battleModel.waves.Aggregate(new HashSet<BattleParticipant>(),
									(a, w) =>
									{
										a.UnionWith(w.Participants);
										return a;
									});
							var robotIds = allParticipants.Aggregate(new HashSet<int>(),
								(a, p) =>
								{
									a.Add(p.stats.RobotID);
									return a;
								}).ToList();
							info = battleModel == null
								? null
								: new Dictionary<string, object>()
								{
									{"env", battleModel.environmentId},
									{"robotIds", robotIds},
								};
						}

						break;
					case 1:
						// Data is cast with as, so a payload of another type leaves info null
						// instead of throwing.
						var robotModel = sceneRequestModel.Data as GamerRobot;
						if (robotModel != null)
						{
							info = robotModel == null
								? null
								: new Dictionary<string, object>
								{
									{"bodyId", robotModel.RobotBodyId},
									{"aiId", robotModel.AiId}
								};
						}

						break;
					case 2:
						var serverGachaModel = sceneRequestModel.Data as ServerGacha;
						if (serverGachaModel != null)
						{
							info = new Dictionary<string, object>()
							{
								{"gachaId", serverGachaModel.Id},
								{"gachaType", serverGachaModel.GachaType},
							};
						}

						break;
				}
			}

			Recorder.SwitchContext(sceneRequestModel.SceneName, info);
			// The timer key, for example Battle_Request, must match the one built in
			// HandleEndRecordingSceneRequest, so the start and finish events need the same
			// SceneName.
			Recorder.StartTimer($"{sceneRequestModel.SceneName}_Request", 1);
		}

		private void HandleEndRecordingSceneRequest(ISceneRequestModel sceneRequestModel)
		{
			Recorder.StopTimer($"{sceneRequestModel.SceneName}_Request", 1);
		}
		
		private void HandleGenerateNavEvent(string oldScene, string newScene)
		{
			try
			{
				var content = new Dictionary<string, object>(2)
				{
					{"from", (object)oldScene},
					{"to", (object)newScene}
				};
				LCDService.instance.SendAnalyticsEvent("NAV", "NAV", content);
			}
			catch (Exception e) 
			{
				Debug.LogWarning("Exception in Analytics reporting: " + e);
			}
		}
		
		/// <summary>
		/// Errors go under TECH/ERR, with the code converted to a string.
		/// </summary>
		public void GenerateErrorEvent(int errorCode, string errorMessage)
		{
			try
			{
				var content = new Dictionary<string, object>(3)
				{
					{"code", errorCode.ToString()},
					{"msg", errorMessage}
				};
				LCDService.instance.SendAnalyticsEvent("TECH", "ERR", content);
			}
			catch (Exception e) 
			{
				Debug.LogWarning("Exception in Analytics reporting: " + e);
			}
		}

		public void GenerateDeckEditEvent(Gamer gamer, string deckId, Deck oldDeck, Deck newDeck)
		{
			try
			{
				var content = new Dictionary<string, object>(3)
				{
					{"deck_id", deckId},
					{"old_deck", StringifyDeck(gamer, oldDeck)},
					{"new_deck", StringifyDeck(gamer, newDeck)}
				};
				LCDService.instance.SendAnalyticsEvent("DECK", "DECKEDIT", content);
			}
			catch (Exception e) 
			{
				Debug.LogWarning("Exception in Analytics reporting: " + e);
			}
		}

		public void GenerateMovieEvent(string filename, bool skipped)
		{
			try
			{
				var content = new Dictionary<string, string>(1) { {"movie", filename} };
				// Skipped and completed movies share the FTUE category and differ only in the
				// action name.
				LCDService.instance.SendAnalyticsEvent("FTUE", skipped ? "MOVIESKIP" : "MOVIEEND", content);
			}
			catch (Exception e)
			{
				Debug.LogWarning("Exception in Analytics reporting: " + e);
			}
		}

		/// <summary>
		/// Builds one entry per body id in deck order, joined by bars. A robot the gamer lacks
		/// becomes an empty entry so positions are kept: ids 3 and 9, with only robot 3 owned at
		/// level 2, OS 1 and AI 4, give 3,2,1,4|. A null deck throws inside GenerateDeckEditEvent's
		/// try and is only logged.
		/// </summary>
		private static string StringifyDeck(Gamer gamer, Deck deck)
		{
			var robots = new GamerRobot[deck.RobotBodyIds.Length];
			var robotsDisc = new string[deck.RobotBodyIds.Length];
			for (var i = 0; i < deck.RobotBodyIds.Length; i++)
			{
				robots[i] = gamer.getRobot(deck.RobotBodyIds[i]);
				robotsDisc[i] = StringifyDeckRobot(robots[i]);
			}
			return string.Join("|", robotsDisc);
		}

		private static string StringifyDeckRobot(GamerRobot robot)
		{
			if (robot == null)
			{
				return String.Empty;
			}
			return $"{robot.RobotBodyId},{robot.CurrentLevel},{robot.OSVer},{robot.AiId}";
		}
	}

}
