// Stand-in for the game server: the arena (events of master data, rivals made by the server).
using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Model;
using Newtonsoft.Json.Linq;
using ThriftMasterData;

namespace GameServer
{
    public partial class Api
    {
        const int ArenaRivals = 3;
        /// <summary>The players on a league's board: the player and six rivals, each ahead of a new player.</summary>
        const int LeagueBoard = 7;

        void RegisterArena()
        {
            var r = _server;
            r.Route("arena/register", Shape.Sync, ArenaRegister);
            r.Route("arena/deck/setDefense", Shape.Sync, ArenaSetDefense);
            r.Route("arena/setDeck", Shape.Sync, ArenaSetDeck);
            r.Route("arena/makeMatch", Shape.Sync, ArenaMakeMatch);
            r.Route("arena/battleStart", Shape.Sync, ArenaBattleStart);
            r.Route("arena/battleEnd", Shape.Sync, ArenaBattleEnd);
            r.Route("arena/leaderboard/getLeaderboardTop", Shape.Sync, req => ArenaLeaderboard(req, req.IntOr("count", 10)));
            r.Route("arena/leaderboard/getNeighbors", Shape.Sync, req => ArenaLeaderboard(req, req.IntOr("count", 10), true));
            r.Route("arena/leaderboard/getall", Shape.Sync, req => ArenaLeaderboard(req, int.MaxValue));
            r.Route("arena/history", Shape.Sync, ArenaHistory);
            r.Route("arena/renewStatus", Shape.Sync, ArenaRenewStatus);
        }

        /// <summary>The event, which must be running.</summary>
        Event ArenaEvent(int id)
        {
            Event e;
            if (!Md.Event.TryGetValue(id, out e))
                throw ApiException.NotFound("No arena event " + id);
            long now = Player.Now;
            if (!e.IsActive || (e.StartAt != 0 && e.StartAt > now) || (e.EndAt != 0 && e.EndAt <= now))
                throw ApiException.NotAllowed("Arena event " + id + " is not running");
            return e;
        }

        GamerEventProgressEvent ArenaProgress(int eventId)
        {
            ArenaEvent(eventId);
            GamerEventProgressEvent progress;
            if (!P.Arena.Events.ContainsKey(eventId.ToString()) || !P.EventProgress.Events.TryGetValue(eventId.ToString(), out progress))
                throw ApiException.NotAllowed("Not registered for arena event " + eventId);
            return progress;
        }

        JToken ArenaRegister(Request req)
        {
            int eventId = req.Int("eventId");
            int leagueId = req.Int("leagueId");
            ArenaEvent(eventId);
            int arenaLevel = P.KeyInt("arena_unlock_lvl", Const.DEFAULTARENAUNLOCKLEVEL);
            if (P.Level < arenaLevel)
                throw ApiException.NotAllowed("The arena needs level " + arenaLevel);
            var league = Md.ArenaLeague.Values.FirstOrDefault(l => l.EventId == eventId && l.LeagueId == leagueId);
            if (league == null)
                throw ApiException.NotFound(string.Format("No league {0} in event {1}", leagueId, eventId));
            if ((league.MinPlayerLevel != 0 && P.Level < league.MinPlayerLevel) || (league.MaxPlayerLevel != 0 && P.Level > league.MaxPlayerLevel))
                throw ApiException.NotAllowed("The player's level is outside league " + leagueId);
            P.RegisterArena(eventId, leagueId, LeagueBoard);
            return new JObject();
        }

        JToken ArenaSetDefense(Request req)
        {
            var deck = CheckDeck(req.Obj<Deck>("deck"));
            deck.Id = Const.DeckTypeID[Const.DeckType.ARENA_DEFENSE];
            G.Decks[deck.Id] = deck;
            return new JObject();
        }

        JToken ArenaSetDeck(Request req)
        {
            var families = req.Obj<int[]>("deck") ?? new int[0];
            var deck = new Deck(Const.DeckTypeID[Const.DeckType.ARENA_OFFENSE]);
            for (int i = 0; i < Math.Min(families.Length, Const.DECK_SIZE); i++)
                deck.RobotFamilyIds[i] = families[i];
            CheckDeck(deck);
            G.Decks[deck.Id] = deck;
            return new JObject();
        }

        Opponent Rival(int index, long points)
        {
            var enemy = NewSurvivalEnemy(1, index);
            var decks = new Dictionary<string, Deck>();
            enemy.Deck.Id = Const.DeckTypeID[Const.DeckType.ARENA_DEFENSE];
            decks[enemy.Deck.Id] = enemy.Deck;
            return new Opponent
            {
                Id = 800000 + index, Nickname = "Challenger " + (index + 1), Level = Math.Max(1, P.Level - 1 + index),
                EventPoints = Math.Max(0, points + 10 * (index - 1)), Rank = index + 1, Robots = enemy.Robots, Pilots = enemy.Pilots, Decks = decks,
            };
        }

        JToken ArenaMakeMatch(Request req)
        {
            int eventId = req.Int("eventId");
            var progress = ArenaProgress(eventId);
            var rivals = Enumerable.Range(0, ArenaRivals).Select(i => Rival(i, progress.EventPoints)).ToArray();
            long expiresAt = Player.Now + 3600;
            progress.NextOpponents = new OpponentsList { ExpiredAt = expiresAt, Opponents = rivals };
            return new JObject { { "resetTime", (int)expiresAt }, { "opponents", new JArray(rivals.Select(o => Wire.ToJson(o))) } };
        }

        JToken ArenaBattleStart(Request req)
        {
            int eventId = req.Int("eventId");
            var progress = ArenaProgress(eventId);
            var deck = CheckDeck(req.Obj<Deck>("deck"));
            // The game sends the chosen opponent's id under "opponentIndex".
            int id = req.IntOr("opponentIndex", 0);
            int energy = Math.Max(1, req.IntOr("arenaEnergy", 1));
            var rivals = progress.NextOpponents == null ? null : progress.NextOpponents.Opponents;
            if (rivals == null || progress.NextOpponents.ExpiredAt <= Player.Now)
                throw ApiException.NotAllowed("No match made, or it has expired");
            var rival = rivals.FirstOrDefault(o => o.Id == id);
            if (rival == null)
                throw ApiException.BadRequest("No opponent " + id);
            P.SpendArenaEnergy(energy);
            progress.CurrentOpponent = rival;
            deck.Id = Const.DeckTypeID[Const.DeckType.ARENA_OFFENSE];
            G.Decks[deck.Id] = deck;
            return new JObject();
        }

        /// <summary>
        /// Ends the arena battle: a win gives event points (more on a streak), cash and XP, and the
        /// event point rewards reached; the battle goes in the history.
        /// </summary>
        JToken ArenaBattleEnd(Request req)
        {
            int eventId = req.Int("eventId");
            var progress = ArenaProgress(eventId);
            var opponent = progress.CurrentOpponent;
            if (opponent == null)
                throw ApiException.NotAllowed("No arena battle is being played");
            bool win = req.IntOr("win", 0) == 1;
            int ep = 0;
            int cashBefore = P.ItemCount(Ids.Cash);
            var epRewards = new JArray();
            long xp = 0;
            bool levelUp = false;
            if (win)
            {
                progress.WinStreak++;
                progress.HighestWinStreak = (int)Math.Max(progress.HighestWinStreak, progress.WinStreak);
                progress.WinStreakExpiredAt = P.NextDayAt;
                ep = 10 + 2 * (int)Math.Min(progress.WinStreak - 1, 10);
                long before = progress.EventPoints;
                progress.EventPoints += ep;
                progress.DailyEventPoints += ep;
                P.AddItem(Ids.Cash, 100);
                xp = 20;
                levelUp = P.AddPlayerXp(xp);
                var reached = Md.EpRewards.Values.Where(r => r.EventId == eventId && r.LeagueId == progress.LeagueId && r.EpThreshold > before && r.EpThreshold <= progress.EventPoints && !(progress.EpRewards ?? new int[0]).Contains(r.Id));
                foreach (var reward in reached.OrderBy(r => r.EpThreshold))
                {
                    foreach (var given in P.GrantReward(reward.RewardId, true))
                        epRewards.Add(Wire.ToJson(given));
                    progress.EpRewards = (progress.EpRewards ?? new int[0]).Concat(new[] { reward.Id }).ToArray();
                }
            }
            else
                progress.WinStreak = 0;
            GamerEventProgressEvent unused;
            Deck deck;
            G.Decks.TryGetValue(Const.DeckTypeID[Const.DeckType.ARENA_OFFENSE], out deck);
            var history = new BattleHistory
            {
                Opponent = opponent, Win = win, Deck = deck, DamageDealt = req.Obj<int[]>("playerDamageDealt") ?? new int[0],
                OpponentsDamageDealt = req.Obj<int[]>("opponentDamageDealt") ?? new int[0], isAttacker = true, EPGain = ep, BattleTime = Player.Now,
            };
            progress.BattleHistory = new[] { history }.Concat(progress.BattleHistory ?? new BattleHistory[0]).Take(20).ToArray();
            progress.CurrentOpponent = null;
            progress.CurrentRank = 1 + BoardRivals().Count(o => o.EventPoints > progress.EventPoints);
            return new JObject
            {
                { "gold", CashContents(cashBefore) }, { "xp", xp }, { "is_levelup", levelUp },
                { "units", new JObject { { "robots", new JArray() } } }, { "ep", ep }, { "win_streak", progress.WinStreak },
                { "loot", new JArray() }, { "rewards", new JArray() }, { "epReward", epRewards },
            };
        }

        /// <summary>The rivals on a league's board.</summary>
        IEnumerable<Opponent> BoardRivals()
        {
            return Enumerable.Range(0, LeagueBoard - 1).Select(i => Rival(i, 50 * (i + 1)));
        }

        /// <summary>
        /// The event's boards, one a league: its rivals, and the player in the player's league, by
        /// event points; the top count of each, or (around the player) the count of entries
        /// centred on the player's.
        /// </summary>
        JToken ArenaLeaderboard(Request req, int count, bool aroundPlayer = false)
        {
            int eventId = req.Int("eventId");
            var progress = ArenaProgress(eventId);
            var boards = new JObject();
            foreach (var league in Md.ArenaLeague.Values.Where(l => l.EventId == eventId))
            {
                var entries = BoardRivals().Select(o => new { id = o.Id, name = o.Nickname, level = (int)o.Level, ep = o.EventPoints }).ToList();
                if (league.LeagueId == progress.LeagueId)
                    entries.Add(new { id = Player.GamerId, name = G.Nickname, level = P.Level, ep = progress.EventPoints });
                entries = entries.OrderByDescending(e => e.ep).ThenBy(e => e.id).ToList();
                int first = aroundPlayer ? Math.Max(0, entries.FindIndex(e => e.id == Player.GamerId) - count / 2) : 0;
                var list = new JArray();
                for (int i = first; i < entries.Count && i < first + count; i++)
                {
                    var e = entries[i];
                    list.Add(new JObject
                    {
                        { "name", e.id }, { "score", (int)e.ep }, { "rank", i + 1 },
                        { "data", new JObject { { "playerName", e.name }, { "playerLevel", e.level }, { "playerIcon", 0 }, { "playerEp", (int)e.ep } } },
                    });
                }
                boards[league.LeagueId.ToString()] = list;
            }
            return new JObject { { "leaderboard", boards } };
        }

        JToken ArenaHistory(Request req)
        {
            var progress = ArenaProgress(req.Int("eventId"));
            return new JObject { { "battle_history", new JArray((progress.BattleHistory ?? new BattleHistory[0]).Select(h => Wire.ToJson(h))) } };
        }

        /// <summary>Starts a new day of the event for the player: the daily points and an expired streak go.</summary>
        JToken ArenaRenewStatus(Request req)
        {
            var progress = ArenaProgress(req.Int("eventId"));
            if (progress.WinStreakExpiredAt != 0 && progress.WinStreakExpiredAt <= Player.Now)
                progress.WinStreak = 0;
            return new JObject();
        }
    }
}
