/*
 * Tells the server that a bank transaction is done and, on a successful reply, syncs the wallet
 * balance.
 */
using System;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Common;
using BridaFen.Supernova.Client;

namespace BridaFen.Robocon.Domain.Services
{
    public class BankService : BaseService<BankService>
    {
        public BankService():base() { }
        public BankService(ISupernovaService superService) : base(superService) { }

        public void CompleteBankTransaction(Action onSuccess = null, Action<int, string> onError = null)
        {
            this.onSuccess += onSuccess;
            // Subscribed after the caller's callback, so a raised success event runs the caller's
            // handler first and the wallet sync second.
            this.onSuccess += SyncWalletBalance;
            this.onError += onError;
            _supernovaService.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>("bank/transactionDone", null, OnSuccess, OnError);
        }

        private void SyncWalletBalance()
        {
            LCDService.instance.SyncWalletBalance();
        }
    }
}
