/*
 * Holds the arena registration event on show and works out the player's arena standings from it.
 * SetModel stores the event, passes its league into the serialized league model and raises the
 * change event so subscribed views redraw. Passing null clears the stored event but leaves the
 * league model as it was. Awake subscribes RefreshModel to the arena service's success callback
 * and OnDestroy removes it, so each successful arena call raises the event again with the same
 * data. The progress properties look up the player's event progress by the league's event id, as a
 * string, and fall back to a default when the league or the entry is missing.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.App.Common.Clock;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Services;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Arenaフォーラム表示に必要なデータを格納する
    /// </summary>
    public class ArenaRegistrationEventModel : MonoEventModel<ArenaRegistrationEventModel>
    {
        /// <summary>
        /// League model that receives the league of each non-null event; the progress properties
        /// read the event id and the streak cap from here, not from the stored event.
        /// </summary>
        [SerializeField]
        private ArenaLeagueModel _league;

        /// <summary>
        /// Null means no event is set; IsEmpty reports this.
        /// </summary>
        private ArenaRegistrationEvent _model = null;

        public ArenaRegistrationEvent ArenaRegistrationEvent
        {
            get
            {
                return _model;
            }
        }

        public override bool IsEmpty
        {
            get
            {
                return _model == null;
            }
        }

        /// <summary>
        /// The subscription lasts for the component's lifetime; the matching unsubscribe in
        /// OnDestroy stops the service from calling back into a destroyed object.
        /// </summary>
        private void Awake()
        {
            var service = ArenaService.instance;
            service.SubscribePermanentOnSuccess(RefreshModel);
        }

        private void OnDestroy()
        {
            var service = ArenaService.instance;
            service.UnsubscribePermanentOnSuccess(RefreshModel);
        }

        /// <summary>
        /// Raises the change event again with the unchanged event, so listeners re-read the values
        /// that come from progress data rather than from the event itself.
        /// </summary>
        public void RefreshModel()
        {
            SetModel(_model);
        }

        public void SetModel(ArenaRegistrationEvent ArenaRegistrationEvent)
        {
            // Null still raises the event, so listeners learn that the model became empty.
            if(ArenaRegistrationEvent == null)
            {
                _model = null;
                UpdateLeague(null);

                RaiseEvent(this);
                return;
            }
            _model = ArenaRegistrationEvent;
            UpdateLeague(_model.League);

            RaiseEvent(this);
        }

        private void UpdateLeague(ThriftMasterData.ArenaLeague league)
        {
            // A null league leaves the league model untouched, so it keeps the previous league.
            if(league == null)
            {
                return;
            }

            _league.SetModel(league);
        }

        public bool IsMaxWinStreak
        {
            get
            {
                // True once the current streak reaches or passes the league's cap, e.g. with a cap
                // of 5 a streak of 5 gives true and 4 gives false.
                if(WinStreak >= _league.ArenaLeague.MaxWinStreak)
                {
                    return true;
                }
                return false;
            }
        }


        public int WinStreak
        {
            get
            {
                // Server time at or past the reset time means the streak has lapsed, so 0 is
                // returned even if the stored progress still holds the old streak. E.g. reset 1000
                // and server time 1000 gives 0. With no progress entry the reset time is 0, so the
                // streak is 0 too.
                if(WinStreakResetTime - BridaFen.Supernova.Client.ServerTime.CurrentServerUnixTime <= 0)
                {
                    return 0;
                }

                // Progress for all events, keyed by the event id as a string.
                GamerEventProgress gep = SuperNovaModelManager.Instance.Get<GamerEventProgress>();
                if(_league.ArenaLeague != null)
                {
                    if(gep.Events.ContainsKey(_league.ArenaLeague.EventId.ToString()))
                    {
                        GamerEventProgressEvent gepe = gep.Events[_league.ArenaLeague.EventId.ToString()];
                        return (int)gepe.WinStreak;
                    }
                }

                return 0;
            }
        }

        public int HighestWinStreak
        {
            get
            {
                GamerEventProgress gep = SuperNovaModelManager.Instance.Get<GamerEventProgress>();
                if(_league.ArenaLeague != null)
                {
                    if(gep.Events.ContainsKey(_league.ArenaLeague.EventId.ToString()))
                    {
                        GamerEventProgressEvent gepe = gep.Events[_league.ArenaLeague.EventId.ToString()];
                        return gepe.HighestWinStreak;
                    }
                }
                // Returns -1 rather than 0 when there is no league or entry, unlike the other
                // progress properties.
                return -1;
            }
        }

        /// <summary>
        /// Read together with CurrentParticipants by the rank view, which fills two placeholders.
        /// </summary>
        public int CurrentWeeklyRank
        {
            get
            {
                GamerEventProgress gep = SuperNovaModelManager.Instance.Get<GamerEventProgress>();
                if(_league.ArenaLeague != null)
                {
                    if(gep.Events.ContainsKey(_league.ArenaLeague.EventId.ToString()))
                    {
                        GamerEventProgressEvent gepe = gep.Events[_league.ArenaLeague.EventId.ToString()];
                        return (int)gepe.CurrentRank;
                    }
                }
                return 0;
            }
        }

        public int CurrentParticipants
        {
            get
            {
                GamerEventProgress gep = SuperNovaModelManager.Instance.Get<GamerEventProgress>();
                if(_league.ArenaLeague != null)
                {
                    if(gep.Events.ContainsKey(_league.ArenaLeague.EventId.ToString()))
                    {
                        GamerEventProgressEvent gepe = gep.Events[_league.ArenaLeague.EventId.ToString()];
                        return (int)gepe.CurrentParticipants;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Weekly event points; the next-EP view subtracts these from the next reward threshold.
        /// </summary>
        public int WeeklyEP
        {
            get
            {
                GamerEventProgress gep = SuperNovaModelManager.Instance.Get<GamerEventProgress>();
                if(_league.ArenaLeague != null)
                {
                    if(gep.Events.ContainsKey(_league.ArenaLeague.EventId.ToString()))
                    {
                        GamerEventProgressEvent gepe = gep.Events[_league.ArenaLeague.EventId.ToString()];
                        return (int)gepe.EventPoints;
                    }
                }
                return 0;
            }
        }

        public int DailyEP
        {
            get
            {
                GamerEventProgress gep = SuperNovaModelManager.Instance.Get<GamerEventProgress>();
                if(_league.ArenaLeague != null)
                {
                    if(gep.Events.ContainsKey(_league.ArenaLeague.EventId.ToString()))
                    {
                        GamerEventProgressEvent gepe = gep.Events[_league.ArenaLeague.EventId.ToString()];
                        return (int)gepe.DailyEventPoints;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Time in server Unix seconds when the current streak expires, compared against
        /// ServerTime.CurrentServerUnixTime; 0 when there is no league or entry.
        /// </summary>
        public long WinStreakResetTime
        {
            get
            {
                GamerEventProgress gep = SuperNovaModelManager.Instance.Get<GamerEventProgress>();
                if(_league.ArenaLeague != null)
                {
                    if(gep.Events.ContainsKey(_league.ArenaLeague.EventId.ToString()))
                    {
                        GamerEventProgressEvent gepe = gep.Events[_league.ArenaLeague.EventId.ToString()];
                        return (int)gepe.WinStreakExpiredAt;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// A negative argument, the default, means use the current WinStreak. The streak is clamped
        /// to the cap before the lookup, so a streak of 12 in a league capped at 10 asks for the
        /// rewards of streak 10. This reads the league from the stored event, so SetModel must have
        /// been given a non-null event.
        /// </summary>
        public ThriftMasterData.ArenaBattleRewards GetNextWinStreakReward(int localwinstreak = -1)
        {
            if(localwinstreak < 0)
            {
                localwinstreak = WinStreak;
            }
            ThriftMasterData.MasterData md = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
            int winstreak = Math.Min(localwinstreak, _model.League.MaxWinStreak);
            return md.GetArenaBattleRewards(_model.League.EventId, _model.LeagueId, winstreak);
        }
    }
}
