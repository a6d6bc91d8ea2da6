/*
 * Wraps arena server calls: registration, deck setup, matchmaking, battle start and end,
 * leaderboard queries and history. Each method fills a request object, adds the caller's handlers
 * to the inherited one-shot lists, and posts through SupernovaService.instance with the base
 * OnSuccess and OnError. One response therefore clears the error handlers and runs every queued
 * success handler. No response data is read here; success only signals completion to the callers.
 */
using System;
using System.Resources;
using System.Runtime;
using BridaFen.EvreRix;
using BridaFen.Perga.Runtime.API;
using LCDNet.Defines;
using BridaFen.Supernova.Client;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Messages;
using LCDSDK.Values;
using LCD.Service;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Common.Singleton;
namespace BridaFen.Robocon.Services{
	public class ArenaService : BaseService<ArenaService>
	{
		protected ArenaService()
		{}
		
		/// <summary>
		/// Handlers are added, never replaced, so handlers from earlier calls still waiting on a
		/// response run together with these ones.
		/// </summary>
		public void Register(int eventId, System.Action onSuccess = null, System.Action<int, string> onError = null)
		{
			var request = new ArenaRegisterRequest();
			request.EventId = eventId;
			this.onSuccess += onSuccess;
			this.onError += onError;
			SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, null, OnSuccess, OnError);
		}
		
		public void SetDeck(int[] deck, System.Action onSuccess = null, System.Action<int, string> onError = null)
		{
			var request = new ArenaSetDeckRequest();
			request.RobotFamilyIds = deck;
			this.onSuccess += onSuccess;
			this.onError += onError;
			SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}
		
		/// <summary>
		/// Takes no parameters; the request object supplies only the path and the body.
		/// </summary>
		public void MatchMake(System.Action onSuccess = null, System.Action<int, string> onError = null)
		{
			var request = new ArenaMakeMatchRequest();
			this.onSuccess += onSuccess;
			this.onError += onError;
			SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}
		
		/// <summary>
		/// opponentIndex is sent as given; no range check is made here.
		/// </summary>
		public void BattleStart(int[] deck, int opponentIndex, System.Action onSuccess = null, System.Action<int, string> onError = null)
		{
			var request = new ArenaBattleStartRequest();
			request.RobotFamilyIds = deck;
			request.OpponentIndex = opponentIndex;
			this.onSuccess += onSuccess;
			this.onError += onError;
			SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}
		
		/// <summary>
		/// Both damage arrays are passed through unchecked, so null arrays or arrays of differing
		/// length reach the request as they are.
		/// </summary>
		public void BattleEnd(int win, int[] playerDamageDealt, int[] opponentDamageDealt, System.Action onSuccess = null, System.Action<int, string> onError = null)
		{
			var request = new ArenaBattleEndRequest();
			request.Win = win;
			request.PlayerDamageDealt = playerDamageDealt;
			request.OpponentDamageDealt = opponentDamageDealt;
			this.onSuccess += onSuccess;
			this.onError += onError;
			SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}
		
		/// <summary>
		/// LeaderboardTop and LeaderboardNeighbors fill the same fields and differ only in the
		/// request type they build.
		/// </summary>
		public void LeaderboardTop(int eventId, int count,System.Action onSuccess = null, System.Action<int, string> onError = null)
		{
			var request = new ArenaLeaderboardTopRequest();
			request.EventId = eventId;
			request.Count = count;
			this.onSuccess += onSuccess;
			this.onError += onError;
			SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}
		
		public void LeaderboardNeighbors(int eventId, int count, System.Action onSuccess = null, System.Action<int, string> onError = null)
		{
			var request = new ArenaLeaderboardNeighborsRequest();
			request.EventId = eventId;
			request.Count = count;
			this.onSuccess += onSuccess;
			this.onError += onError;
			SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}

		/// <summary>
		/// An error on any of these calls goes to ServerErrorHandler with a retry action, and then
		/// the queued error handlers are dropped.
		/// </summary>
		public void History(int eventId, System.Action onSuccess = null, System.Action<int, string> onError = null)
		{
			var request = new ArenaHistoryRequest();
			request.EventId = eventId;
			this.onSuccess += onSuccess;
			this.onError += onError;
			SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}
	}

}
