/*
 * Turns app, scene and memory events into analytics events, each sent through
 * LCDService.SendAnalyticsEvent with a category, an event name and a payload. Start builds an
 * AnalyticsListener over the current Recorder state and the perf detectors, then subscribes
 * handlers to recorder start, scene change, scene request start and finish, and low-memory events.
 * A scene request start switches the Recorder context with a payload chosen by scene name and
 * starts a timer named after the scene, which the finish handler stops under the same name. Public
 * Generate methods let game code report crashes, errors, deck edits, movies, tutorial steps and
 * battle heartbeats. Battle button presses are buffered while the heartbeat is enabled and flushed
 * by each heartbeat. Every send sits in a try/catch that swallows exceptions, so analytics
 * failures never reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common.Singleton;
using BridaFen.NativeMemoryStat;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.PerfLib;
using BridaFen.PerfLib.Profiling;
using BridaFen.Robocon.App.Battle;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Model.Const;
using BridaFen.Robocon.Domain.Stats;
using UnityEngine;
using BridaFen.Common;

namespace BridaFen.Robocon.App.Services
{
    public class AnalyticsService : Singleton<AnalyticsService>
    {
        /// <summary>
        /// Created in Start and disposed in OnDestroy; its AnalyticsProduced events are forwarded
        /// as TECH/SCENE.
        /// </summary>
        private AnalyticsListener _analyticsListener;
        /// <summary>
        /// Button names pressed since the last heartbeat, in press order; only filled while
        /// heartbeatEnabled is true.
        /// </summary>
        private List<string> battleButtonPresses = new List<string>();
        /// <summary>
        /// Defaults to false, so button presses and heartbeats are ignored until
        /// EnableHeartbeat(true) is called.
        /// </summary>
        private bool heartbeatEnabled;

        private void Start()
        {
            // The listener reads the recorder state and the perf controller's frame-time and heap
            // detectors that exist at this moment.
            _analyticsListener = new AnalyticsListener(Recorder.CurrentState,
                Singleton<PerfLibController>.instance,
                Singleton<PerfLibController>.instance.FrameTimeDetector,
                Singleton<PerfLibController>.instance.HeapDetector);
            _analyticsListener.AnalyticsProduced += HandleAnalyticsProduced;
            // Lets the listener react whenever the Recorder starts a new recording.
            Recorder.RecorderStarted += _analyticsListener.OnRecorderStarted;

            // Scene changes become NAV events, and request start and finish bracket each scene
            // load with a timer and two TECH events.
            SingletonUnit<SceneSystemController>.instance.Events.SubscribeOnSceneChanged(
                HandleGenerateNavEvent);
            SingletonUnit<SceneSystemController>.instance.Events.SubscribeOnRequestStart(
                HandleStartRecordingSceneRequest);
            SingletonUnit<SceneSystemController>.instance.Events.SubscribeOnRequestFinish(
                HandleEndRecordingSceneRequest);

            Singleton<MemoryMonitor>.instance.AnalyticsProduced += HandleMemoryAnalyticsProduced;
        }

        protected override void OnDestroy()
        {
            // The null check makes teardown harmless when Start never ran or the listener was
            // already released.
            if (_analyticsListener != null)
            {
                _analyticsListener.AnalyticsProduced -= HandleAnalyticsProduced;
                _analyticsListener.Dispose();
                _analyticsListener = null;
            }
            // Checked first so teardown does not reach for a MemoryMonitor that was never
            // instantiated.
            if (Singleton<MemoryMonitor>.IsInstantiated())
            {
                Singleton<MemoryMonitor>.instance.AnalyticsProduced -= HandleMemoryAnalyticsProduced;
            }
            base.OnDestroy();
        }

        /// <summary>
        /// Null analytics are dropped silently rather than sent as an empty SCENE event.
        /// </summary>
        private void HandleAnalyticsProduced(object analytics)
        {
            try
            {
                if (analytics == null)
                {
                    return;
                }
                Singleton<LCDService>.instance.SendAnalyticsEvent("TECH", "SCENE", analytics);
            }
            catch (Exception)
            {
                // Do not propogate exceptions in analytics to the client
            }
        }

        private void HandleMemoryAnalyticsProduced(object analytics)
        {
            try
            {
                if (analytics == null)
                {
                    return;
                }
                Singleton<LCDService>.instance.SendAnalyticsEvent("TECH", "LOW_MEMORY", analytics);
            }
            catch (Exception)
            {
                // Do not propogate analytics service exceptions to the client
            }
        }

        /// <summary>
        /// Only Battle, RobotDetailScene and GachaScene get a payload; any other scene, or data of
        /// an unexpected type, switches context with a null payload.
        /// </summary>
        private void HandleStartRecordingSceneRequest(ISceneRequestModel sceneRequestModel)
        {
            try
            {
                object contextPayload = null;
                switch (sceneRequestModel.SceneName)
                {
                    case "Battle":
                        if (sceneRequestModel.Data is BattleModel model)
                        {
                            // Participants are merged across all waves into one set, so a
                            // participant appearing in several waves is counted once.
                            var participants = model.waves.Aggregate(
                                new HashSet<IBattleParticipant>(),
                                (a, w) =>
                                {
                                    a.UnionWith(w.Participants);
                                    return a;
                                });
                            // Robot IDs are deduplicated through a HashSet, so their order in the
                            // list is not defined by wave order.
                            var robotIds = participants.Aggregate(new HashSet<int>(), (a, p) =>
                            {
                                a.Add(p.Stats.RobotID);
                                return a;
                            }).ToList();

                            var master = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
                            // Robot IDs missing from master data, or whose RefAnimal is null, are
                            // dropped; for example, IDs 5 and 7 with only 5 in master data give
                            // one animal name.
                            var animalNames = robotIds.Select(r =>
                                master.Robot.TryGetValue(r, out ThriftMasterData.Robot robot)
                                    ? robot.RefAnimal
                                    : null).Where(a => a != null).Distinct().ToList();

                            contextPayload = model == null ? null : new Dictionary<string, object>
                            {
                                {"env", model.environmentId},
                                {"robotIds", robotIds},
                                {"animalNames", animalNames},
                                {"stage", model.stageId}
                            };
                        }
                        break;
                    case "RobotDetailScene":
                        if (sceneRequestModel.Data is GamerRobot gamerRobot)
                        {
                            contextPayload = gamerRobot == null ? null : new Dictionary<string, object>
                            {
                                {"bodyId", gamerRobot.RobotBodyId}
                            };
                        }
                        break;
                    case "GachaScene":
                        if (sceneRequestModel.Data is ServerGacha gacha)
                        {
                            contextPayload = gacha == null ? null : new Dictionary<string, object>
                            {
                                {"gachaId", gacha.Id},
                                {"gachaType", gacha.GachaType}
                            };
                        }
                        break;
                }
                // A null context means no recording is active, so neither the timer nor the
                // SCENELOADSTART event is produced.
                var context = Recorder.SwitchContext(sceneRequestModel.SceneName, contextPayload);
                if (context == null)
                {
                    return;
                }

                // We need to record the entirety of the load process
                Recorder.StartTimer(
                    $"{sceneRequestModel.SceneName}_Request",
                    LogStream.Scenes,
                    null);
                // elapsed_ms is measured from the recorder state's start, not from the request;
                // for example, 25,000,000 ticks apart gives 2500 ms.
                Singleton<LCDService>.instance.SendAnalyticsEvent("TECH", "SCENELOADSTART",
                    new Dictionary<string, object>
                    {
                        {"instance_id", context.Id},
                        {"elapsed_ms", (context.StartTime - Recorder.CurrentState.StartTime) / TimeSpan.TicksPerMillisecond},
                        {"payload", contextPayload},
                        {"scene", sceneRequestModel.SceneName}
                    });
            }
            catch (Exception)
            {
                // Do not propogate exceptions in analytics to the client
            }
        }

        private void HandleEndRecordingSceneRequest(ISceneRequestModel sceneRequestModel)
        {
            // Without a recorder state there is no context to read Id and Payload from below.
            if (Recorder.CurrentState == null)
            {
                return;
            }

            try
            {
                // The timer name must match the one built in HandleStartRecordingSceneRequest, so
                // both must see the same SceneName.
                Recorder.StopTimer(
                    $"{sceneRequestModel.SceneName}_Request",
                    LogStream.Scenes,
                    null);
                // Payload and instance_id come from the current context, which is the one set by
                // the most recent SwitchContext; elapsed uses UtcNow ticks against the state's
                // StartTime.
                Singleton<LCDService>.instance.SendAnalyticsEvent("TECH", "SCENELOADEND",
                    new Dictionary<string, object>
                    {
                        {"instance_id", Recorder.CurrentState.Context.Id},
                        {"elapsed_ms", (DateTime.UtcNow.Ticks - Recorder.CurrentState.StartTime) / TimeSpan.TicksPerMillisecond},
                        {"payload", Recorder.CurrentState.Context.Payload},
                        {"scene", sceneRequestModel.SceneName}
                    });
            }
            catch (Exception)
            {
                // Do not propogate exceptions in analytics to the client
            }
        }

        /// <summary>
        /// Navigation is only reported while a recorder state exists.
        /// </summary>
        private void HandleGenerateNavEvent(string oldScene, string newScene)
        {
            if (Recorder.CurrentState == null)
            {
                return;
            }

            try
            {
                Singleton<LCDService>.instance.SendAnalyticsEvent("NAV", "NAV",
                    new Dictionary<string, object>(2)
                    {
                        { "from", oldScene },
                        { "to", newScene }
                    });
            }
            catch (Exception)
            {
                // Do not propogate exceptions in analytics to the client
            }
        }

        /// <summary>
        /// Unlike most senders here, this does not require a recorder state, so it can be sent
        /// before recording starts.
        /// </summary>
        public void GenerateCrashOnLastLoadEvent()
        {
            try
            {
                // Specify RC Tech event "TECH::CRASH" when app has crashed prior to last load.
                Singleton<LCDService>.instance.SendAnalyticsEvent("TECH", "CRASH",
                    new Dictionary<string, object>(1) { { "didCrashOnLastLoad", true }, });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The error code is sent as a string.
        /// </summary>
        public void GenerateErrorEvent(int errorCode, string errorMessage)
        {
            if (Recorder.CurrentState == null)
            {
                return;
            }

            try
            {
                Singleton<LCDService>.instance.SendAnalyticsEvent("TECH", "ERR",
                    new Dictionary<string, object>(3)
                    {
                        { "code", errorCode.ToString() }, { "msg", errorMessage }
                    });
            }
            catch (Exception)
            {
                // Do not propogate exceptions in analytics to the client
            }
        }

        /// <summary>
        /// Both decks are flattened by StringifyDeck, so old and new deck strings can be compared;
        /// the deck type is sent by its enum name.
        /// </summary>
        public void GenerateDeckEditEvent(Gamer gamer, string deckId, Deck oldDeck, Deck newDeck, DeckType deckType)
        {
            try
            {
                Singleton<LCDService>.instance.SendAnalyticsEvent("DECK", "DECKEDIT",
                    new Dictionary<string, object>(3)
                    {
                        { "deck_id", deckId },
                        { "old_deck", StringifyDeck(gamer, oldDeck) },
                        { "new_deck", StringifyDeck(gamer, newDeck) },
                        { "type_deck", deckType.ToString() }
                    });
            }
            catch (Exception)
            {
                // Do not propogate exceptions in analytics to the client
            }
        }

        public void GenerateMovieEvent(string filename, long elapsed)
        {
            try
            {
                // Values are strings here, so elapsed is converted with ToString before sending.
                Singleton<LCDService>.instance.SendAnalyticsEvent("FTUE", "MOVIEEND", new Dictionary<string, string>
                {
                    { "movie", filename },
                    { "elapsed", elapsed.ToString() }
                });
            }
            catch (Exception)
            {
                // Do not propogate exceptions in analytics to the client
            }
        }

        /// <summary>
        /// Looks up the gamer's robot for each family ID and joins the per-robot strings with "|";
        /// for example, two IDs with only the first owned gives "12,30,2|", and an empty deck gives
        /// an empty string.
        /// </summary>
        private static string StringifyDeck(Gamer gamer, Deck deck)
        {
            var robots = new GamerRobot[deck.RobotFamilyIds.Length];
            var robotStrings = new string[deck.RobotFamilyIds.Length];
            for (var i = 0; i < deck.RobotFamilyIds.Length; i++)
            {
                // An unmatched family ID yields a null robot, which StringifyDeckRobot turns into
                // an empty slot so positions are kept.
                robots[i] = gamer.GamerRobotForFamilyId(deck.RobotFamilyIds[i]);
                robotStrings[i] = StringifyDeckRobot(robots[i]);
            }

            return string.Join("|", robotStrings);
        }

        private static string StringifyDeckRobot(GamerRobot robot)
        {
            if (robot == null) return string.Empty;
            // Each robot is written as body ID, current level and OS version, separated by commas.
            return $"{robot.RobotBodyId},{robot.CurrentLevel},{robot.OSVer}";
        }

        public void GenerateTutorialEvent(int stepId, string stepLabel)
        {
            // Tutorial progress is only sent while a recorder state exists.
            if (Recorder.CurrentState == null)
            {
                return;
            }
            try
            {
                var master = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
                // The master data version is included so tutorial steps can be tied to the data
                // they ran against.
                Singleton<LCDService>.instance.SendAnalyticsEvent("FTUE", "TUTORIALPROGRESS",
                    new Dictionary<string, string>
                    {
                        { "step", stepId.ToString() },
                        { "label", stepLabel },
                        { "version", master.Version.ToString() }
                    });
            }
            catch (Exception)
            {
                // Do not propogate exceptions in analytics to the client
            }
        }

        public void EnableHeartbeat(bool enable)
        {
            // Turning the heartbeat off does not clear the buffer; presses collected earlier
            // remain until the next heartbeat sent while it is enabled.
            this.heartbeatEnabled = enable;
        }

        public void RecordBattleButtonPress(string buttonName)
        {
            try
            {
                // Presses made while the heartbeat is disabled are discarded rather than buffered.
                if (this.heartbeatEnabled)
                {
                    this.battleButtonPresses.Add(buttonName);
                }
            }
            catch (Exception)
            {
                // Do not propogate exceptions in analytics to the client
            }
        }

        public void GenerateBattleHeartbeatEvent(float timeElapsed)
        {
            try
            {
                // When disabled, nothing is sent and the buffer is left untouched.
                if (this.heartbeatEnabled)
                {
                    // Buttons are joined with "|" in press order; for example, presses "A" then
                    // "B" give "A|B", and no presses give an empty string.
                    var payload = new Dictionary<string, object>
                    {
                        { "time", timeElapsed },
                        { "buttons", string.Join("|", this.battleButtonPresses.ToArray()) }
                    };

                    // The buffer is cleared before sending, so if the send throws, those presses
                    // are lost and not repeated in the next heartbeat.
                    this.battleButtonPresses.Clear();

                    Singleton<LCDService>.instance.SendAnalyticsEvent("FTUE", "BATTLEHEARTBEAT", payload);
                }
            }
            catch (Exception)
            {
                // Do not propogate exceptions in analytics to the client
            }
        }
    }
}
