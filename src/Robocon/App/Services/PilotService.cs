/*
 * Sends pilot unlock, upgrade and skill-level-up requests to the server. Each method builds its
 * request and adds the caller's callbacks to the shared onSuccess and onError delegates from
 * BaseService. It then posts through RoboconSupernovaService with the base OnSuccess and OnError
 * handlers, expecting a SyncResponse.
 */
using System;
using BridaFen.Supernova.Client;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;

namespace BridaFen.Robocon.App.Services
{
	public class PilotService : BaseService<PilotService>
	{
		protected PilotService()
		{}


		#region pilot

		public void Unlock(int id, Action onSuccess = null, Action<int, string> onError = null)
		{
			PilotUnlockRequest request = new PilotUnlockRequest ();
			request.PilotId = id;

			// The += adds these callbacks to any that earlier calls left on the shared delegates,
			// and a null argument adds nothing.
			this.onSuccess += onSuccess;
			this.onError += onError;

		    RoboconSupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}
		public void Upgrade(int id, Action onSuccess = null, Action<int, string> onError = null)
		{
			PilotUpgradeRequest request = new PilotUpgradeRequest ();
			request.PilotId = id;

			this.onSuccess += onSuccess;
			this.onError += onError;

		    RoboconSupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}
		public void SkillLevelUp(int pilotId,int slot,Action onSuccess = null, Action<int, string> onError = null)
		{
			PilotSkillLevelUpRequest request = new PilotSkillLevelUpRequest ();
			request.PilotId = pilotId;
			// The slot goes into the request as text, so slot 2 is sent as "2".
			request.Slot = slot.ToString ();

			this.onSuccess +=onSuccess ;
			this.onError += onError;
		    RoboconSupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}
		#endregion


	}
}
