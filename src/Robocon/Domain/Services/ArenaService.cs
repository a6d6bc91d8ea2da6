/*
 * Sends arena requests, covering registration, defense deck, matchmaking, battle start and end,
 * leaderboards, history and status renewal, as POSTs through the inherited Supernova service. Each
 * request pairs a typed reply with a callback. Plain success handlers are combined into the
 * inherited onSuccess delegate, while battle end, leaderboard and history handlers each sit in one
 * field that a later call replaces. Reply callbacks store results in the shared
 * SuperNovaModelManager before invoking handlers, so callers can read the match or leaderboard
 * from there.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Supernova.Client;
using Newtonsoft.Json;
using UnityEngine;
using ThriftMasterData;
using C5;

namespace BridaFen.Robocon.Domain.Services
{
    public class ArenaService : BaseService<ArenaService>
    {
        public ArenaService()
            : base()
        { }

        public ArenaService(ISupernovaService superService)
            : base(superService)
        { }

        /// <summary>
        /// These events have no explicit add or remove accessors, so inside the class they are
        /// plain delegate fields that can be assigned, tested for null and invoked.
        /// </summary>
        event System.Action<ArenaBattleEndResponse> battleComplete;
        event System.Action<Leaderboard> leaderboardSuccess;
        event System.Action<History> historySuccess;

        public void Register(int eventId, int leagueId, System.Action onSuccess = null, System.Action<int, string> onError = null)
        {
            ArenaRegisterRequest req = new ArenaRegisterRequest();
            req.EventId = eventId;
            req.LeagueId = leagueId;
            // Uses += so this handler joins any already attached rather than replacing them; the
            // same pattern applies to every onError here.
            this.onSuccess += onSuccess;
            this.onError += onError;
            // The reply is read only as a SyncResponse, so its gamer sync data updates the shared
            // model and nothing arena-specific is kept.
            _supernovaService.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(req.path, req, OnSuccess, OnError);
        }

        public void SetDeck(int eventId, Deck deck, System.Action onSuccess = null, System.Action<int, string> onError = null)
        {
            ArenaSetDefenseDeckRequest req = new ArenaSetDefenseDeckRequest();
            req.Deck = deck;
            this.onSuccess += onSuccess;
            this.onError += onError;
            _supernovaService.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(req.path, req, OnSuccess, OnError);
        }

        public void MatchMake(int eventId, System.Action onSuccess = null, System.Action<int, string> onError = null)
        {
            ArenaMakeMatchRequest req = new ArenaMakeMatchRequest();
            req.EventId = eventId;
            this.onSuccess += onSuccess;
            this.onError += onError;
            // Routed to OnMatchSuccess instead of OnSuccess so the match data is stored first.
            _supernovaService.SupernovaPostRequest<SupernovaResponseData<ArenaMatchResponse>>(req.path, req, OnMatchSuccess, OnError);
        }

        public void OnMatchSuccess(SupernovaResponseData<ArenaMatchResponse> res)
        {
            // A reply without a result returns at once, so no success handler runs and the stored
            // ArenaMatch is left unchanged.
            var obj = res.Result;
            if (obj == null)
                return;
            if (obj != null)
            {
                // Any earlier match is overwritten, so after success the model manager holds the
                // latest opponents.
                SuperNovaModelManager.Instance.Set<ArenaMatch>(new ArenaMatch(obj));
                OnSuccess();
            }
        }

        public void BattleStart(int eventId, int energy, Deck deck, long opponentIndex, System.Action onSuccess = null, System.Action<int, string> onError = null)
        {
            ArenaBattleStartRequest req = new ArenaBattleStartRequest();
            req.Deck = deck;
            req.OpponentIndex = opponentIndex;
            req.EventId = eventId;
            req.ArenaEnergy = energy;
            this.onSuccess += onSuccess;
            this.onError += onError;
            _supernovaService.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(req.path, req, OnSuccess, OnError);
        }

        public void BattleEnd(int eventId, BattleResult battleResult, System.Action<ArenaBattleEndResponse> onSuccess = null, System.Action<int, string> onError = null)
        {
            // Each side's damage is copied into an array in robot list order; e.g. player robots
            // dealing 120 and 80 give [120, 80].
            var playerDamageList = battleResult.playerRobots;
            int[] playerDamage = new int[playerDamageList.Count];
            for (int i = 0; i < playerDamageList.Count; i++)
            {
                playerDamage[i] = playerDamageList[i].DamageDealt;
            }
            var enemyDamageList = battleResult.enemyRobots;
            int[] enemyDamage = new int[enemyDamageList.Count];
            for (int i = 0; i < enemyDamageList.Count; i++)
            {
                enemyDamage[i] = enemyDamageList[i].DamageDealt;
            }
            // Only Victory counts as a win, so every other result type, draws included, sends 0.
            int win = battleResult.type == BattleResultType.Victory ? 1 : 0;
            ArenaBattleEndRequest req = new ArenaBattleEndRequest();
            req.EventId = eventId;
            req.Win = win;
            req.PlayerDamageDealt = playerDamage;
            req.OpponentDamageDealt = enemyDamage;
            // The raw enum value goes alongside Win, so the server receives the exact result type
            // and not just the win flag.
            req.BattleStatus = (int)battleResult.type;
            req.PlayerUsedSkills = battleResult.PlayerUsedSkills;
            // Success goes to battleComplete rather than onSuccess, in place of an earlier request's
            // handler, and is cleared after the reply, so each handler runs at most once.
            battleComplete = onSuccess;
            this.onError += onError;
            _supernovaService.SupernovaPostRequest<SupernovaResponseData<ArenaBattleEndResponse>>(req.path, req, OnBattleEndSuccess, OnError);
        }

        void OnBattleEndSuccess(SupernovaResponseData<ArenaBattleEndResponse> res)
        {
            // The wallet balance is re-synced before the handler runs, even if the reply is null.
            Singleton<LCDService>.instance.SyncWalletBalance();
            // The handler gets res.Result as is, which may be null when the reply carried no
            // result.
            if (battleComplete != null && res != null)
            {
                battleComplete(res.Result);
            }
            battleComplete = null;
        }

        public void LeaderboardTop(int eventId, int count, System.Action onSuccess = null, System.Action<int, string> onError = null)
        {
            ArenaLeaderboardTopRequest req = new ArenaLeaderboardTopRequest();
            req.EventId = eventId;
            req.Count = count;
            this.onSuccess += onSuccess;
            this.onError += onError;
            _supernovaService.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(req.path, req, OnSuccess, OnError);
        }

        public void LeaderboardNeighbors(int eventId, int leagueId, int count, System.Action<Leaderboard> onSuccess = null, System.Action<int, string> onError = null)
        {
            ArenaLeaderboardNeighborsRequest req = new ArenaLeaderboardNeighborsRequest();
            req.EventId = eventId;
            req.Count = count;
            req.LeagueId = leagueId;
            // Assigned rather than added, so a second leaderboard call before the first reply
            // redirects both replies to the newer handler; LeaderboardAll shares this same field.
            this.leaderboardSuccess = onSuccess;
            this.onError += onError;
            _supernovaService.SupernovaPostRequest<SupernovaResponseData<LeaderboardResponse>>(req.path, req, OnLeaderboardSuccess, OnError);
        }

        public void LeaderboardAll(int eventId, System.Action<Leaderboard> onSuccess = null, System.Action<int, string> onError = null)
        {
            ArenaLeaderboardAllRequest req = new ArenaLeaderboardAllRequest();
            req.EventId = eventId;
            this.leaderboardSuccess = onSuccess;
            this.onError += onError;
            _supernovaService.SupernovaPostRequest<SupernovaResponseData<LeaderboardResponse>>(req.path, req, OnLeaderboardSuccess, OnError);
        }

        public void OnLeaderboardSuccess(SupernovaResponseData<LeaderboardResponse> res)
        {
            var obj = res.Result;
            if (obj == null)
                return;
            // The stored model and the handler each receive their own Leaderboard built from the
            // same data. The handler field is never cleared, so later replies still reach it.
            if (obj.Leaderboard != null)
            {
                SuperNovaModelManager.Instance.Set<Leaderboard>(new Leaderboard(obj.Leaderboard));
                if (this.leaderboardSuccess != null)
                {
                    this.leaderboardSuccess(new Leaderboard(obj.Leaderboard));
                }
            }
            // Runs even when the reply has no leaderboard, but not when the result itself is null.
            OnSuccess();
        }

        /// <summary>
        /// Like the leaderboard handler, historySuccess is assigned rather than added, so only the
        /// most recent caller's handler is kept.
        /// </summary>
        public void History(int eventId, System.Action<History> onSuccess = null, System.Action<int, string> onError = null)
        {
            ArenaHistoryRequest req = new ArenaHistoryRequest();
            req.EventId = eventId;
            historySuccess = onSuccess;
            this.onError += onError;
            _supernovaService.SupernovaPostRequest<SupernovaResponseData<BattleHistoryResponse>>(req.path, req, OnHistorySuccess, OnError);
        }

        void OnHistorySuccess(SupernovaResponseData<BattleHistoryResponse> response)
        {
            // A null result skips OnSuccess; a result without battle history still reaches
            // OnSuccess but calls no history handler.
            var battleHistoryResponse = response.Result;
            if (battleHistoryResponse == null)
            {
                return;
            }
            if (battleHistoryResponse.BattleHistory != null)
            {
                if (this.historySuccess != null)
                {
                    this.historySuccess(new History(battleHistoryResponse.BattleHistory));
                }
            }
            OnSuccess();
        }

        public void RenewStatus(int eventId, System.Action onSuccess = null, System.Action<int, string> onError = null)
        {
            // Follows the same pattern as Register, where success only means the reply's gamer
            // sync data has been merged.
            RenewStatusRequest req = new RenewStatusRequest();
            req.EventId = eventId;
            this.onSuccess += onSuccess;
            this.onError += onError;
            _supernovaService.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(req.path, req, OnSuccess, OnError);
        }
    }
}
