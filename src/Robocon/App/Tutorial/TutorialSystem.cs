using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Domain.Tutorial.Conditions;
using BridaFen.Robocon.Presentation.Common.ArrowPointer;
using BridaFen.Supernova.Client;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.Tutorial
{
    /// <summary>
    /// Runs the tutorial. BootStrap reads the finished steps from the gamer model and the steps
    /// from master data. While refreshing, it checks the pending steps in id order and plays the
    /// first whose conditions are all met: its actions one after another, each a popup that must
    /// close before the next, and then the step is recorded as finished, locally and on the
    /// server.
    /// </summary>
    public class TutorialSystem : SingletonUnit<TutorialSystem>
    {
        private const float RefreshInterval = 0.5f;

        /// <summary>
        /// Raised once each BootStrap has finished; its listeners are dropped after it is raised,
        /// so each BootStrap reaches only those that subscribed before it.
        /// </summary>
        public event Action OnComplete;

        private TutorialData _data = new TutorialData(null);

        private readonly List<KeyValuePair<TutorialStep, ConditionGroup>> _pendingSteps =
            new List<KeyValuePair<TutorialStep, ConditionGroup>>();

        private Coroutine _refresh;

        private WaitForSeconds _refreshWait;

        private bool _isPlayingStep;

        public TutorialData Data
        {
            get { return _data; }
        }

        /// <summary>
        /// (Re)loads the steps and starts refreshing. With no master data or gamer model yet,
        /// there is no pending step and no finished one. OnComplete is raised even when loading
        /// fails, since start-up waits for it; the failure is logged and no step is pending.
        /// </summary>
        public void BootStrap()
        {
            StopRefresh();

            _data = new TutorialData(null);
            _pendingSteps.Clear();
            try
            {
                LoadSteps();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                _pendingSteps.Clear();
            }

            StartRefresh();

            var onComplete = OnComplete;
            OnComplete = null;
            if (onComplete != null)
            {
                onComplete();
            }
        }

        /// <summary>
        /// A table missing from master data counts as empty: a step without conditions is met at
        /// once, and one without actions only gets recorded.
        /// </summary>
        private void LoadSteps()
        {
            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            var masterData = SuperNovaModelManager.Instance.Get<MasterData>();

            _data = new TutorialData(gamer != null ? gamer.TutorialStepsCompleted : null);

            if (masterData == null || masterData.TutorialStep == null)
            {
                return;
            }

            foreach (var step in masterData.TutorialStep.Values.OrderBy(s => s.Id))
            {
                if (_data.isComplete(step.Id))
                {
                    continue;
                }

                var conditions = masterData.TutorialCondition != null
                    ? new ConditionGroup(masterData.GetTutorialConditionByGroupId(step.ConditionGroupId))
                    : new ConditionGroup();
                _pendingSteps.Add(new KeyValuePair<TutorialStep, ConditionGroup>(step, conditions));
            }
        }

        /// <summary>
        /// Starts checking the pending steps; it does nothing while already refreshing.
        /// </summary>
        public void StartRefresh()
        {
            if (_refresh != null)
            {
                return;
            }

            _refresh = StartCoroutine(Refresh());
        }

        /// <summary>
        /// Stops checking the pending steps. A step already playing plays to its end.
        /// </summary>
        public void StopRefresh()
        {
            if (_refresh == null)
            {
                return;
            }

            StopCoroutine(_refresh);
            _refresh = null;
        }

        private IEnumerator Refresh()
        {
            if (_refreshWait == null)
            {
                _refreshWait = new WaitForSeconds(RefreshInterval);
            }

            while (true)
            {
                if (!_isPlayingStep)
                {
                    for (var i = 0; i < _pendingSteps.Count; i++)
                    {
                        if (_pendingSteps[i].Value.areConditionsMet)
                        {
                            var step = _pendingSteps[i].Key;
                            _pendingSteps.RemoveAt(i);
                            StartCoroutine(PlayStep(step));
                            break;
                        }
                    }
                }

                yield return _refreshWait;
            }
        }

        private IEnumerator PlayStep(TutorialStep step)
        {
            _isPlayingStep = true;

            var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            var actions = masterData != null && masterData.TutorialAction != null
                ? masterData.GetTutorialActionsByGroupId(step.ActionGroupId)
                : new List<TutorialAction>();

            for (var i = 0; i < actions.Count; i++)
            {
                var closed = false;
                var request = CreatePopupRequest(actions[i], () => closed = true);
                if (request == null)
                {
                    continue;
                }

                var response = SingletonUnit<PopupSystemController>.instance.Push(request);
                if (response == null)
                {
                    continue;
                }

                // A popup that fails to open never closes, so its failure ends the wait too.
                response.Subscribe(r =>
                {
                    if (r.CurrentState == PopupResponseState.NullRequest ||
                        r.CurrentState == PopupResponseState.UnknownPopup ||
                        r.CurrentState == PopupResponseState.Error)
                    {
                        closed = true;
                    }
                });
                if (response.CurrentState == PopupResponseState.NullRequest ||
                    response.CurrentState == PopupResponseState.UnknownPopup)
                {
                    closed = true;
                }

                while (!closed)
                {
                    yield return null;
                }
            }

            CompleteStep(step);

            _isPlayingStep = false;
        }

        /// <summary>
        /// Null for an action of no known type.
        /// </summary>
        private IPopupRequestModel CreatePopupRequest(TutorialAction action, Action onClose)
        {
            switch ((TutorialActionType) action.Type)
            {
                case TutorialActionType.DialogueCutIn:
                    int cutInId;
                    int.TryParse(action.Param, out cutInId);
                    return new PopupRequestModel<int>("Popups/DialogueCutIn", cutInId, onClose);
                case TutorialActionType.ArrowPointer:
                    var arrow = new ArrowPointerDataModel();
                    arrow.ButtonPath = action.Param;
                    return new PopupRequestModel<ArrowPointerDataModel>("Popups/ArrowPointerPopup", arrow, onClose);
                case TutorialActionType.Popup:
                    return new PopupRequestModel(action.Param, onClose);
                default:
                    Debug.LogErrorFormat("Tutorial action type is not supported [{0}]", action.Type);
                    return null;
            }
        }

        /// <summary>
        /// The step counts as finished at once; a failed server call is only logged, so the step
        /// plays again in a later session.
        /// </summary>
        private void CompleteStep(TutorialStep step)
        {
            _data.SetComplete(step.Id);

            var request = new TutorialRequest();
            request.Step = step.Id;
            Singleton<RoboconSupernovaService>.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(
                request.path, request, OnStepRecorded,
                (code, message) => Debug.LogWarningFormat("Tutorial step {0} not recorded [{1}] {2}", step.Id, code, message));

            Singleton<AnalyticsService>.instance.GenerateTutorialEvent(step.Id, step.Name);
        }

        private void OnStepRecorded(SupernovaResponseData<SyncResponse> response)
        {
        }
    }
}
