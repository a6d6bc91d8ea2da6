/*
 * Text label showing the wallet balance reported by LCDService. Awake creates the LCDService and
 * PurchaseService singletons so both exist by Start, which clears the text, listens for
 * OnReceiveBalance and asks for a sync; the balance arrives later through that event, not as a
 * return value. Every successful purchase asks for another sync, and OnDestroy removes both
 * handlers.
 */
using System.Collections;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.Services;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.App.Common.Hud {
    [RequireComponent(typeof(Text))]
    public class WalletBalanceComponent : MonoBehaviour {
        [SerializeField]
        private Text balanceText;

        private void Awake() {
            Singleton<LCDService>.Instantiate();
            Singleton<PurchaseService>.Instantiate();
        }

        private void Start() {
            Balance = string.Empty;
            LCDService lcdService = Singleton<LCDService>.instance;
            lcdService.OnReceiveBalance += UpdateBalance;
            Singleton<PurchaseService>.instance.SubscribePermanentOnSuccess(RefreshBalance);
            RefreshBalance();
        }

        private void RefreshBalance() {
            // A coroutine runs up to its first yield inside StartCoroutine, so the sync request is
            // sent immediately and the coroutine ends one frame later.
            StartCoroutine(ContactLCD());
        }

        private IEnumerator ContactLCD() {
            Singleton<LCDService>.instance.SyncWalletBalance();
            yield return 0;
        }

        private void UpdateBalance(int balance) {
            Balance = balance.ToString();
        }

        /// <summary>
        /// Write-only; a missing Text reference makes the assignment a no-op, since
        /// RequireComponent only ensures a Text on this object, not that balanceText points at it.
        /// </summary>
        private string Balance {
            set {
                if(balanceText != null) {
                    balanceText.text = value;
                }
            }
        }

        public void OnDestroy() {
            Singleton<LCDService>.instance.OnReceiveBalance -= UpdateBalance;
            Singleton<PurchaseService>.instance.UnsubscribePermanentOnSuccess(RefreshBalance);
        }
    }
}
