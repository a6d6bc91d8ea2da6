/*
 * Sends equip and craft requests for core modules, adding the caller's callbacks to the inherited
 * success and error events. Equip keeps the module id in a field so that its reply can first tell
 * onPersistentSuccessModule subscribers which module was equipped, then hand off to the inherited
 * OnSuccess; craft replies go straight to OnSuccess.
 */
using System;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Supernova.Client;

namespace BridaFen.Robocon.Domain.Services
{
    public class CoreModuleService : BaseService<CoreModuleService>
    {
        public event Action<int> onPersistentSuccessModule;

        public CoreModuleService():base() { }
        public CoreModuleService(ISupernovaService superService) : base(superService) { }

        /// <summary>
        /// Written by each Equip call and read when a reply arrives, so two Equip calls made before
        /// their replies both report the later id.
        /// </summary>
        private int _assignedModuleId;
        public void Equip(int id, int robotFamilyId, int slot, Action onSuccess = null, Action<int, string> onError = null)
        {
            CoreModuleEquipRequest request = new CoreModuleEquipRequest();
            request.CoreModuleId = id;
            _assignedModuleId = id;
            request.RobotFamilyId = robotFamilyId;
            request.Slot = slot;

            this.onSuccess += onSuccess;
            this.onError += onError;

            _supernovaService.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnEquipSuccess, OnError);
        }

        private void OnEquipSuccess(SupernovaResponseData<SyncResponse> res)
        {
            // The null check skips the raise when nobody has subscribed.
            if (this.onPersistentSuccessModule != null) {
                this.onPersistentSuccessModule (_assignedModuleId);
            }
            OnSuccess (res);
        }

        public void Craft(int id, Action onSuccess = null, Action<int, string> onError = null)
        {
            CoreModuleCraftRequest request = new CoreModuleCraftRequest();
            request.CoreModuleId = id;

            this.onSuccess += onSuccess;
            this.onError += onError;

            _supernovaService.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
        }
    }
}
