/*
 * Top header that is shown only for a fixed list of scenes and displays the player's level, XP,
 * VIP level, cash and both energy counts. Values come from the Gamer model in
 * SuperNovaModelManager and are re-read in Start, about once a second in Update, and whenever
 * PurchaseService reports a successful purchase. Scene changes arrive through the scene-changed
 * event and only toggle visibility; the public handlers push the bank, player info and energy
 * popups.
 */
using BridaFen.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Base;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Common.Singleton;

namespace BridaFen.Robocon.App.Common.Hud {
    public class MainHeaderImpl : MonoBehaviour {
        [SerializeField]
        private Text level;

        [SerializeField]
        private Text vipLevel;

        [SerializeField]
        private Slider xpBar;

        [SerializeField]
        private Text goldValue;

        [SerializeField]
        private Text ASCValue;

        [SerializeField]
        private Text energy;

        [SerializeField]
        private Text arenaEnergy;

        [SerializeField]
        private GameObject pivotPoint;

        /// <summary>
        /// Frame time summed since the last periodic refresh.
        /// </summary>
        private float timeElapsed;

        private void Awake() {
            Singleton<PurchaseService>.instance.SubscribePermanentOnSuccess(UpdateView);
            // Subscribes to scene-changed; OnDestroy removes it through the UnsubscribeOnReload
            // overload that takes a scene-changed handler.
            SceneSystemController.instance.Events.SubscribeOnSceneChanged(TransitionHandler);
            // Applies the scene already current when this header is created, so it is shown or
            // hidden correctly before the next scene-changed event.
            SetScene(SceneSystemController.instance.CurrentScene);
        }

        private void OnDestroy() {
            SceneSystemController.instance.Events.UnsubscribeOnReload(TransitionHandler);
            Singleton<PurchaseService>.instance.UnsubscribePermanentOnSuccess(UpdateView);
        }

        private void SetScene(string newScene) {
            Translate(Vector3.zero);
            // This list is wider than the footer's: detail, gacha, store and deck-editing scenes
            // also keep the header, and any other scene hides it.
            switch (newScene) {
                case "HomeScene":
                case "CollectionScene":
                case "GuildScene":
                case "MarketScene":
                case "PlayModeScene":
                case "RobotDetailScene":
                case "StoryModeScene":
                case "GachaScene":
                case "StoreScene":
                case "ArenaModeScene":
                case "SurvivalModeScene":
                case "PilotDetailScene":
                case "GachaResultScene":
                case "EditDeckScene":
                    pivotPoint.SetActive(true);
                    break;
                default:
                    pivotPoint.SetActive(false);
                    break;
            };
        }

        /// <summary>
        /// Only the destination scene matters; initialScene is ignored.
        /// </summary>
        private void TransitionHandler(string initialScene, string currentScene) {
            SetScene(currentScene);
        }

        public void Start () {
            UpdateView();
        }

        public void Update () {
            timeElapsed += Time.deltaTime;
            // The timer resets to 0 instead of subtracting 1, so overshoot is dropped: a refresh
            // at 1.02 s makes the next one come after another full second or more.
            if(timeElapsed >= 1.0f) {
                UpdateView();
                timeElapsed = 0f;
            }
        }

        private void UpdateView() {
            Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            // Without a Gamer model the method returns and every text keeps its last value.
            if (gamer == null) {
                return;
            }

            int lvl;
            long xpLow, xpHigh;
            // xpLow and xpHigh, worked out from gamer.Xp, become the slider's range, so with
            // bounds 100 and 200 and Xp 150 the bar is half full.
            PlayerLevel.GetLevelFromXp(gamer.Xp, out lvl, out xpLow, out xpHigh);
            // Every UI field is null-checked, so a prefab may leave any of them unassigned.
            if(level != null) {
                level.text = string.Format("{0}",gamer.CurrentLevel);
            }

            if(xpBar != null) {
                xpBar.minValue = xpLow;
                xpBar.maxValue = xpHigh;
                xpBar.value = gamer.Xp;
            }

            if(vipLevel != null) {
                vipLevel.text = string.Format("{0}",gamer.CurrentVipLevel);
            }

            if(goldValue != null) {
                goldValue.text = string.Format("{0}",gamer.Cash);
            }

            if(energy != null) {
                // Shown as current over maximum, for example "12/30".
                energy.text = string.Format("{0}/{1}", gamer.Stats.CalculatedCampaignEnergy, gamer.Stats.MaxCampaignEnergy);
            }

            if(arenaEnergy != null) {
                arenaEnergy.text = string.Format ("{0}/{1}", gamer.Stats.CalculatedArenaEnergy, gamer.Stats.MaxArenaEnergy);
            }
        }

        public void Translate (Vector3 vector) {
            RectTransform rectTransform = pivotPoint.transform as RectTransform;
            // Same sideways shift as the footer's Translate, but the vertical offsets put the
            // bottom edge 40 units lower than the top edge's offset.
            rectTransform.offsetMax = new Vector2(vector.x, 0.0f);
            rectTransform.offsetMin = new Vector2(vector.x, -40.0f);
        }

        public void OpenASCBank() {
            // BlockerType.None is passed for the bank and energy popups; the player info popup
            // uses the constructor's default blocker.
            PopupSystemController.instance.Push(new PopupRequestModel("Popups/ASCBankPopup", BlockerType.None));
        }

        public void OpenCashBank() {
            PopupSystemController.instance.Push(new PopupRequestModel("Popups/CashBankPopup", BlockerType.None));
        }

        public void OnPlayerInfo() {
            PopupSystemController.instance.Push(new PopupRequestModel("Popups/PlayerInfoPopup"));
        }

        public void OnCampaignEnergy() {
            PopupSystemController.instance.Push(new PopupRequestModel("Popups/InsufficientEnergyPopup", BlockerType.None));
        }

        public void OnArenaEnergy() {
            PopupSystemController.instance.Push(new PopupRequestModel("Popups/ArenaEnergyPopup", BlockerType.None));
        }
    }
}
