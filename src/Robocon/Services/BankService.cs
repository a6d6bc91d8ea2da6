/*
 * Reports a finished bank transaction to the server and, on success, resyncs the wallet balance
 * through LCDService.
 */
using System;
using System.Resources;
using System.Runtime;
using BridaFen.EvreRix;
using BridaFen.Perga.Runtime.API;
using LCDNet.Defines;
using BridaFen.Supernova.Client;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Messages;
using LCDSDK.Values;
using LCD.Service;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Common.Singleton;
namespace BridaFen.Robocon.Services{
	public class BankService : BaseService<BankService>
	{
		public BankService()
		{
		}

		public void CompleteBankTransaction(System.Action onSuccess = null, System.Action<int, string> onError = null)
		{
			this.onSuccess += onSuccess;
			// Queued after the caller's handler, so it runs second; on error it stays in the
			// one-shot list until the next success of this service.
			this.onSuccess += SyncWalletBalance;
			this.onError += onError;
			SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>("bank/transactionDone", null, OnSuccess, OnError);
		}

		private void SyncWalletBalance()
		{
			LCDService.instance.SyncWalletBalance();
		}
	}

}
