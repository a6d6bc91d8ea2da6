/*
 * Shows opponent cards for the arena event, asking for a match first when needed. Awake falls back
 * to an EventModel found in the parents. OnEnable acts only when the player has a current
 * registration. If there is no progress for the event, or its stored opponents fail
 * AreOpponentsValid, it requests MatchMake and loads after the callback; otherwise it loads at
 * once. LoadAll reads progress for master data's current event, spawns one card per next opponent,
 * binds its models and sends the card's attack to the scene controller's OnDeckEdit.
 */
using BridaFen.Robocon.App.SceneController;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Common.ServerResponse;

namespace BridaFen.Robocon.Presentation.Scripts.ArenaModeScene
{
    using UnityEngine;
    using BridaFen.Common;
    using BridaFen.Common.Singleton;
    using BridaFen.MVP.Common;
    using BridaFen.MVP.ResourceLoader;
    using ThriftMasterData;

    [RequireComponent(typeof(PrefabInstantiator))]
    public class OpponentPopulator : MonoBehaviour
    {
        [SerializeField] protected PrefabInstantiator _OpponentPrefab;
        [SerializeField] private ArenaModeSceneController _controller;
        [SerializeField] private EventModel _event;

        private void Awake()
        {
            if (_OpponentPrefab == null)
            {
                return;
            }

            // An EventModel set in the inspector wins; otherwise the parents are searched.
            if (_event == null)
            {
                _event = gameObject.FindComponentUp<EventModel>(true);
            }
        }

        private void OnEnable()
        {
            if (_OpponentPrefab == null)
            {
                return;
            }

            // Both models come from the shared model manager; progress may be null and is checked
            // below.
            var arenaRego = SuperNovaModelManager.Instance.Get<ArenaRegistration>();
            var eventProgress = SuperNovaModelManager.Instance.Get<GamerEventProgress>();

            // Without a current registration nothing is loaded or cleared.
            if (arenaRego.CurrentRegistrationEvent != null)
            {
                // Progress is keyed by the event id as a string, e.g. id 12 becomes "12".
                if (
                    eventProgress == null
                    || !eventProgress.Events.ContainsKey(_event.Event.Id.ToString())
                )
                {
                    Singleton<ArenaService>.instance.MatchMake(_event.Event.Id, OnMakeMatchSuccess);
                }
                else
                {
                    var evt = eventProgress.Events[_event.Event.Id.ToString()];
                    // Stored opponents that fail validation cause a new matchmaking request
                    // instead of being shown.
                    if (!evt.AreOpponentsValid())
                    {
                        Singleton<ArenaService>.instance.MatchMake(_event.Event.Id, OnMakeMatchSuccess);
                    }
                    else
                    {
                        LoadAll();
                    }
                }
            }
        }

        private void OnMakeMatchSuccess()
        {
            LoadAll();
        }

        private void LoadAll()
        {
            // Cleared before the early returns, so missing progress or opponents leave the
            // container empty.
            _OpponentPrefab.ClearContent();

            var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            var eventProgress = SuperNovaModelManager.Instance.Get<GamerEventProgress>();

            // Looks up progress by master data's current event, not the EventModel used in
            // OnEnable.
            if (!eventProgress.Events.ContainsKey(masterData.GetCurrentEvent().Id.ToString()))
            {
                return;
            }

            var evt = eventProgress.Events[masterData.GetCurrentEvent().Id.ToString()];
            if (evt.NextOpponents.Opponents == null)
            {
                return;
            }

            foreach (var op in evt.NextOpponents.Opponents)
            {
                var inst = _OpponentPrefab.InstantiateResource();
                if (inst == null)
                {
                    continue;
                }

                var model = inst.FindComponentBottom<ArenaOpponentModel>();
                model.SetModel(op);

                var controller = inst.FindComponentBottom<ArenaOpponentController>();
                // Attack on this card goes to the scene controller's deck editing with the card's
                // opponent.
                controller.attack += _controller.OnDeckEdit;

                inst.name = string.Format("[Opponent {0}]", op.Nickname);

                // The card also shows the opponent's StrongestBot through its robot model.
                var strongestBotModel = inst.FindComponentBottom<CompleteRobotModel>();
                var strongestBot = op.StrongestBot;
                strongestBotModel.SetModel(strongestBot);
            }
        }
    }
}
