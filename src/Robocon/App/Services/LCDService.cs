using System;
using System.Collections;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.Domain.Services;
using LCD;
using LCD.Payment;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.Services
{
    /// <summary>
    /// The game's side of the LCD platform: sign-in and its token, the premium-currency wallet,
    /// bank purchases, account linking and analytics.
    /// </summary>
    public class LCDService : Singleton<LCDService>
    {
        public event Action<string> OnTokenUpdated;

        public event Action<string> OnError;

        public event Action OnShowLoading;

        public event Action OnHideLoading;

        public event Action<int> OnReceiveBalance;

        /// <summary>
        /// A sign-in from an earlier start is kept by the platform, so a restart needs no new one.
        /// </summary>
        public bool IsAlreadyAuthenticated
        {
            get { return LCDSDK.IsAuthenticated; }
        }

        public string Token
        {
            get { return LCDSDK.Token; }
        }

        /// <summary>
        /// The balance from the last SyncWalletBalance.
        /// </summary>
        public int WalletBalance { get; private set; }

        /// <summary>
        /// Signs in unless already signed in. The platform answers on a later frame, as the native
        /// SDK does through its messages, and the token comes through OnTokenUpdated.
        /// </summary>
        public void InitLCD()
        {
            if (!IsAlreadyAuthenticated)
            {
                StartCoroutine(SignIn());
            }
        }

        private IEnumerator SignIn()
        {
            yield return null;
            LCDSDK.Login(HandleToken, HandleError);
        }

        /// <summary>
        /// Signs in again after a connection error.
        /// </summary>
        public void Retry()
        {
            StartCoroutine(SignIn());
        }

        /// <summary>
        /// retry runs once the new token is out, so a refused request can be sent again.
        /// </summary>
        public void RefreshToken(Action retry)
        {
            LCDSDK.RefreshToken(token =>
            {
                HandleToken(token);
                if (retry != null)
                {
                    retry();
                }
            });
        }

        private void HandleToken(string token)
        {
            if (OnTokenUpdated != null)
            {
                OnTokenUpdated(token);
            }
        }

        private void HandleError(string error)
        {
            Debug.LogWarning("LCD error: " + error);
            if (OnError != null)
            {
                OnError(error);
            }
        }

        public void SyncWalletBalance()
        {
            LCDSDK.GetWalletBalance(balance =>
            {
                WalletBalance = balance;
                if (OnReceiveBalance != null)
                {
                    OnReceiveBalance(balance);
                }
            });
        }

        public void SendAnalyticsEvent(string category, string name, object payload)
        {
            LCDSDK.SendAnalyticsEvent(category, name, payload);
        }

        /// <summary>
        /// Pays for the item's SKU on the platform, then has the server finish the bank
        /// transaction; onSuccess runs after that. An unpaid purchase ends there.
        /// </summary>
        public void PurchaseBankItem(ASCStoreItem item, Action onSuccess)
        {
            ShowLoading();
            LCDBilling.Purchase(item.Sku, paid =>
            {
                HideLoading();
                if (!paid)
                {
                    Debug.Log("Bank purchase not paid: " + item.Sku);
                    return;
                }
                Singleton<BankService>.instance.CompleteBankTransaction(onSuccess);
            });
        }

        public void LinkAccount()
        {
            LCDSDK.LinkAccount(code => Debug.Log("Link code: " + code));
        }

        /// <summary>
        /// onLoaded runs only when a linked account was loaded.
        /// </summary>
        public void LoadAccount(Action onLoaded)
        {
            ShowLoading();
            LCDSDK.LoadAccount(loaded =>
            {
                HideLoading();
                if (loaded && onLoaded != null)
                {
                    onLoaded();
                }
            });
        }

        private void ShowLoading()
        {
            if (OnShowLoading != null)
            {
                OnShowLoading();
            }
        }

        private void HideLoading()
        {
            if (OnHideLoading != null)
            {
                OnHideLoading();
            }
        }
    }
}
