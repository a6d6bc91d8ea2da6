/*
 * Posts survival requests through the base class's _supernovaService. SetDifficulty, Reset and
 * StartStage share Post, which adds the caller's callbacks to the base class's onSuccess and
 * onError and routes the reply to the base OnSuccess and OnError. EndStage instead keeps its
 * success callback in stageEnd, replacing any earlier one. OnStageEnd hands that callback the
 * result and then still runs the base OnSuccess.
 */
using System;
using System.Linq;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Requests.Survival;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Supernova.Client;

namespace BridaFen.Robocon.App.Services
{
    /// <summary>
    /// The daily survival run: its difficulty, its reset and each stage's start and end. Callbacks
    /// are shared by all calls, as in the other services.
    /// </summary>
    public class SurvivalService : BaseService<SurvivalService>
    {
        private event Action<StageResultResponse> stageEnd;

        protected SurvivalService() { }

        public void SetDifficulty(int difficulty, Action onSuccess = null, Action<int, string> onError = null)
        {
            Post(new SetDifficultyRequest(difficulty), onSuccess, onError);
        }

        public void Reset(int difficulty, Action onSuccess = null, Action<int, string> onError = null)
        {
            Post(new ResetRequest(difficulty), onSuccess, onError);
        }

        public void StartStage(Deck deck, Action onSuccess = null, Action<int, string> onError = null)
        {
            Post(new StageStartRequest(deck), onSuccess, onError);
        }

        private void Post(IRequest request, Action onSuccess, Action<int, string> onError)
        {
            // A null callback adds nothing to the combined delegate.
            this.onSuccess += onSuccess;
            this.onError += onError;
            _supernovaService.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
        }

        /// <summary>
        /// Sends the state each robot of both sides ends in, keyed by robot, so the next stage
        /// starts from it.
        /// </summary>
        public void EndStage(BattleResult result, Action<StageResultResponse> onSuccess = null, Action<int, string> onError = null)
        {
            var request = new StageEndRequest();
            request.Status = result.type;
            // Participants that are not RobotParticipant are skipped. If two share an ID, the
            // later one overwrites the earlier.
            foreach (var participant in result.playerRobots.OfType<RobotParticipant>())
            {
                request.PlayerRobots[participant.Summary.ID] = participant.Summary;
            }
            foreach (var participant in result.enemyRobots.OfType<RobotParticipant>())
            {
                request.EnemyRobots[participant.Summary.ID] = participant.Summary;
            }
            request.PlayerUsedSkills = result.PlayerUsedSkills;

            // Assigned rather than added, so a second EndStage before the first reply replaces the
            // first caller's callback.
            stageEnd = onSuccess;
            this.onError += onError;
            _supernovaService.SupernovaPostRequest<SupernovaResponseData<StageResultResponse>>(request.path, request, OnStageEnd, OnError);
        }

        private void OnStageEnd(SupernovaResponseData<StageResultResponse> res)
        {
            // A null response skips the stage callback but still clears it and runs the shared
            // OnSuccess.
            if (stageEnd != null && res != null)
            {
                stageEnd(res.Result);
            }
            // Cleared so the callback runs for one reply only.
            stageEnd = null;
            OnSuccess();
        }
    }
}
