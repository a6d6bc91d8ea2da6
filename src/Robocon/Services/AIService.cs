/*
 * Sends AI equip, unequip, swap and crafting requests to the server. Each call adds its caller's
 * handlers to the inherited one-shot success and error lists and then posts the request. Responses
 * come back through the shared base handlers. Equip alone first routes success through
 * OnEquipSuccess, which also tells persistent listeners which AI id was equipped.
 */
using System;
using System.Resources;
using System.Runtime;
using BridaFen.EvreRix;
using BridaFen.Supernova.Client;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.Services;
namespace BridaFen.Robocon.Services{
	public class AIService : BaseService<AIService>
	{
		/// <summary>
		/// Holds the id from the latest Equip call until its response arrives; a second Equip
		/// before then replaces it, so listeners get the later id.
		/// </summary>
		private int _assignedAIId;
		/// <summary>
		/// Backing delegate for onPersistentSuccessAI; unlike the one-shot base list, it is never
		/// cleared after firing.
		/// </summary>
		private System.Action<int> _onPersistentSuccessAI;

		protected AIService()
		{}
		
		public void Equip(int aiId, int robotFamilyId, System.Action onSuccess = null, System.Action<int, string> onError = null)
		{
			var request = new AIEquipRequest();
			// Stored before posting because the success callback receives only the server
			// response, not the requested id.
			_assignedAIId = aiId;
			request.AIId = aiId;
			request.RobotFamilyId = robotFamilyId;
			// Handlers join the shared one-shot lists, so callbacks added by overlapping calls all
			// run on whichever response arrives first.
			this.onSuccess += onSuccess;
			this.onError += onError;
			_supernovaService.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnEquipSuccess, OnError);
		}
		
		public void Unequip(int robotFamilyId, System.Action onSuccess = null, System.Action<int, string> onError = null)
		{
			var request = new AIUnequipRequest();
			request.RobotFamilyId = robotFamilyId;
			this.onSuccess += onSuccess;
			this.onError += onError;
			_supernovaService.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}

		public void Swap(int robotAFamilyId, int robotBFamilyId, System.Action onSuccess = null, System.Action<int, string> onError = null)
		{
			var request = new AISwapRequest();
			request.RobotAFamilyId = robotAFamilyId;
			request.RobotBFamilyId = robotBFamilyId;
			this.onSuccess += onSuccess;
			this.onError += onError;
			_supernovaService.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}
		
		public void CraftStart(int slot, int aiId, System.Action onSuccess = null, System.Action<int, string> onError = null)
		{
			var request = new AICraftStartRequest();
			request.AIId = aiId;
			request.Slot = slot;
			this.onSuccess += onSuccess;
			this.onError += onError;
			_supernovaService.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}
		
		public void CraftFinish(int slot, System.Action onSuccess = null, System.Action<int, string> onError = null)
		{
			var request = new AICraftFinishRequest();
			request.Slot = slot;
			this.onSuccess += onSuccess;
			this.onError += onError;
			_supernovaService.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}
		
		public void CraftClaim(int slot, System.Action onSuccess = null, System.Action<int, string> onError = null)
		{
			var request = new AICraftClaimRequest();
			request.Slot = slot;
			this.onSuccess += onSuccess;
			this.onError += onError;
			_supernovaService.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}

		private void OnEquipSuccess(SupernovaResponseData<SyncResponse> res)
		{
			// Persistent AI listeners run before the one-shot handlers, so they get the equipped
			// id before the caller's onSuccess runs.
			if (_onPersistentSuccessAI != null)
			{
				_onPersistentSuccessAI(_assignedAIId);
			}
			OnSuccess(res);
		}

		/// <summary>
		/// Exposes the private delegate through explicit add and remove, so outside code can
		/// subscribe and unsubscribe but cannot invoke or clear it.
		/// </summary>
		public event Action<int> onPersistentSuccessAI {
			add {
				_onPersistentSuccessAI += value;
			}
			remove {
				_onPersistentSuccessAI -= value;
			}
		}
	}

}
