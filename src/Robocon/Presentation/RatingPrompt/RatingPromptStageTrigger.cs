/*
 * Shows the rating popup after the player clears a stage listed in master data. Awake parses the
 * listed stage ids into a set. Start runs a coroutine that scans campaign progress; at the first
 * cleared listed stage not yet recorded in RatingPromptTracker, it records that stage and pushes
 * the popup. At most one popup is pushed per scan.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Domain.Networking.Responses;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.RatingPrompt
{
    public class RatingPromptStageTrigger : MonoBehaviour
    {
        private const string STAGE_IDS_KEY = "rating_stage_ids";
        
        [SerializeField]
        private RatingPromptTracker _tracker;
        
        private HashSet<int> _stageIds;

        #region Unity Lifecycle
        
        private void Awake()
        {
            _stageIds = new HashSet<int>();
            FillStageIds();
        }
        
        private void Start()
        {
            StartCoroutine(CheckProgress());
        }

        #endregion

        /// <summary>
        /// Parses a value such as "[3, 7,12]". Removing the brackets gives "3, 7,12", and splitting
        /// on commas gives "3", " 7" and "12". int.Parse allows the surrounding spaces, so the set
        /// receives 3, 7 and 12. An empty value or a non-numeric entry makes int.Parse throw.
        /// </summary>
        private void FillStageIds()
        {
            _stageIds.Clear();
            var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            if (masterData == null)
            {
                return;
            }

            if (!masterData.KeyValue.ContainsKey(STAGE_IDS_KEY))
            {
                return;
            }
            var stageIds = masterData.KeyValue[STAGE_IDS_KEY].Value;
            stageIds = stageIds.Replace("[", string.Empty);
            stageIds = stageIds.Replace("]", string.Empty);
            var splitStageIds = stageIds.Split(',');
            foreach (var node in splitStageIds)
            {
                var id = int.Parse(node);
                _stageIds.Add(id);
            }
        }

        private IEnumerator CheckProgress()
        {
            var progress = SuperNovaModelManager.Instance.Get<CampaignProgress>();
            if (progress == null)
            {
                yield break;
            }

            var count = 0;
            foreach (var stage in progress.Stages.Values)
            {
                if (_stageIds.Contains(stage.StageId))
                {
                    if (stage.Status != CampaignProgress.StatusType.Cleared)
                    {
                        continue;
                    }

                    // HasPromptShown also returns true once rating is disabled, so every listed
                    // stage is skipped in that case.
                    if (_tracker.HasPromptShown(stage.StageId))
                    {
                        continue;
                    }

                    ShowPrompt(stage.StageId);
                    yield break;
                }

                // Only stages outside the list reach this counter. After every tenth such stage
                // the coroutine waits one frame, which spreads a long scan over several frames.
                count++;
                if (count % 10 == 0)
                {
                    yield return null;
                }
            }
        }

        private void ShowPrompt(int id)
        {
            // The stage is recorded before the popup is pushed, so later scans skip it.
            _tracker.DontShowAgain(id);
            SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel("Popups/RatingPromptPopup"));
        }
    }
}
