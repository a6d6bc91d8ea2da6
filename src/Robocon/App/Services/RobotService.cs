/*
 * Sends robot actions to the server: unlock, upgrade, OS upgrade, skill level-up and consumable
 * use. Each method fills a request with its ids and adds the caller's callbacks to the inherited
 * onSuccess and onError events. It then posts to the request's own path, expecting a SyncResponse
 * handled by the inherited OnSuccess and OnError. Nothing here removes a callback, so whether
 * callbacks are cleared depends on the base class.
 */
using System;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Common.Singleton;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Supernova.Client;

namespace BridaFen.Robocon.App.Services
{
    public class RobotService : BaseService<RobotService>
    {
        /// <summary>
        /// Protected so the class cannot be created with new from outside its hierarchy.
        /// </summary>
        protected RobotService() { }

        public void Unlock(int id, Action onSuccess = null, Action<int, string> onError = null)
        {
            var request = new RobotUnlockRequest();
            request.RobotId = id;

            // Adding a null callback with += leaves the event unchanged, and callbacks from calls
            // that overlap accumulate on the same event.
            this.onSuccess += onSuccess;
            this.onError += onError;

            RoboconSupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);        
        }

        public void Upgrade(int robotId, Action onSuccess = null, Action<int, string> onError = null)
        {
            var request = new RobotUpgradeRequest();
            request.RobotId = robotId;

            this.onSuccess += onSuccess;
            this.onError += onError;

            RoboconSupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
        }

        public void UpgradeOS(int robotId, Action onSuccess = null, Action<int, string> onError = null)
        {
            var request = new OSUpgradeRequest();
            request.RobotId = robotId;

            this.onSuccess += onSuccess;
            this.onError += onError;

            RoboconSupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
        }
        
        public void SkillLevelUp(int robotId, int slot, Action onSuccess = null, Action<int, string> onError = null)
        {
            var request = new RobotSkillLevelUpRequest();
            request.RobotId = robotId;
            // The slot selects which of the robot's skills is levelled; it is sent unchecked.
            request.Slot = slot;

            this.onSuccess += onSuccess;
            this.onError += onError;

            RoboconSupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
        }

        public void UseConsumable(int robotId, int consumableId, int quantity, Action onSuccess = null, Action<int, string> onError = null)
        {
            var request = new UseConsumableRequest();
            request.RobotId     = robotId;
            request.ConsumableId = consumableId;
            // Quantity goes to the server as given, with no range check on this side.
            request.Quantity    = quantity;

            this.onSuccess += onSuccess;
            this.onError   += onError;

            RoboconSupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
        }
    }
}
