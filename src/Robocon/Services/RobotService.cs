/*
 * Sends robot progression actions to the server: unlocking, upgrading, OS upgrades, skill
 * level-ups and consumable use. Every method follows one pattern. It builds the matching request,
 * copies the arguments onto it and adds the caller's callbacks to the inherited onSuccess and
 * onError delegates. It then posts to the request's own path with a SyncResponse payload, routing
 * the reply to the inherited OnSuccess and OnError.
 */
using BridaFen.Robocon.Domain.Networking.Models;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Supernova.Client;
using System;

namespace BridaFen.Robocon.Services
{
	public class RobotService : BaseService<RobotService>
	{

		protected RobotService()
		{
		}

		public void Unlock(int id, Action onSuccess = null, Action<int, string> onError = null)
		{
			RobotUnlockRequest request = new RobotUnlockRequest();
			request.RobotId = id;
			// Callbacks are added with +=, not assigned, so calls issued before a reply arrives
			// all register on the same shared delegates.
			this.onSuccess += onSuccess;
			this.onError += onError;
			SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}
		public void Upgrade(int robotId, Action onSuccess = null, Action<int, string> onError = null)
		{
			RobotUpgradeRequest request = new RobotUpgradeRequest();
			request.RobotId = robotId;
			this.onSuccess += onSuccess;
			this.onError += onError;
			SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}
		public void UpgradeOS(int robotId, Action onSuccess = null, Action<int, string> onError = null)
		{
			OSUpgradeRequest request = new OSUpgradeRequest();
			request.RobotId = robotId;
			this.onSuccess += onSuccess;
			this.onError += onError;
			SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}
		public void SkillLevelUp(int robotId, string slot, Action onSuccess = null, Action<int, string> onError = null)
		{
			SkillLevelUpRequest request = new SkillLevelUpRequest();
			request.RobotId = robotId;
			// The slot name is passed through as a plain string with no check here.
			request.Slot = slot;
			this.onSuccess += onSuccess;
			this.onError += onError;
			SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}

		public void UseConsumable(int robotId, int consumableId, int quantity, Action onSuccess = null, Action<int, string> onError = null)
		{
			UseConsumableRequest request = new UseConsumableRequest();
			request.RobotId = robotId;
			request.ConsumableId = consumableId;
			// Quantity is sent as given; nothing here rejects zero or negative values.
			request.Quantity = quantity;
			this.onSuccess += onSuccess;
			this.onError += onError;
			SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}
	}
}
