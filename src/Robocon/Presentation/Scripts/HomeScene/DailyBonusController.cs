using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Domain.Services;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.HomeScene {
    /// <summary>
    /// Runs the daily login bonus when the home screen starts: it claims the bonus and shows the
    /// bonus card of each campaign whose day changed, one after the other. OnBonusDone is raised
    /// once the last card is closed (at once when there is none, or when the claim fails).
    /// </summary>
    public class DailyBonusController : MonoBehaviour {
        [SerializeField]
        private string _bonusGroup = "LOGIN";

        public event Action OnBonusDone;

        private readonly Queue<DailyBonusCampaign> _campaigns = new Queue<DailyBonusCampaign>();

        private void Start() {
            Singleton<DailyBonusService>.instance.TriggerBonus(_bonusGroup, OnBonusResponse, OnBonusError);
        }

        private void OnBonusResponse(DailyBonusResponse response) {
            _campaigns.Clear();
            MasterData master = SuperNovaModelManager.Instance.Get<MasterData>();
            if (response != null && response.DailyBonusResult != null && response.DailyBonusResult.ClaimResults != null && master != null && master.DailyBonusCampaign != null) {
                foreach (ClaimResult claim in response.DailyBonusResult.ClaimResults) {
                    if (!claim.HasDayChanged) {
                        continue;
                    }
                    DailyBonusCampaign campaign = master.DailyBonusCampaign.FirstOrDefault(c => c.CampaignId == claim.CampaignId);
                    if (campaign != null) {
                        _campaigns.Enqueue(campaign);
                    }
                }
            }
            ShowNext();
        }

        private void OnBonusError(int code, string message) {
            Debug.LogWarningFormat("Daily bonus failed: [{0}] {1}", code, message);
            _campaigns.Clear();
            ShowNext();
        }

        private void ShowNext() {
            if (_campaigns.Count == 0) {
                if (OnBonusDone != null) {
                    OnBonusDone();
                }
                return;
            }
            DailyBonusCampaign campaign = _campaigns.Dequeue();
            SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<DailyBonusCampaign>("Popups/BonusCardPopup", campaign, ShowNext));
        }
    }
}
