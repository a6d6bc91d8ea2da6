/*
 * Handles taps on an AI entry. A detail tap equips the AI when a body is present and UserCount is
 * at least 1, otherwise opens the craft-detail popup when a craft exists, otherwise the AI detail
 * popup; an empty-slot tap unequips the AI from the body's family. Progress is reported through
 * inspector-assigned UnityEvents: one before a popup is requested, one when the popup becomes
 * ready, and one after an equip or removal. Popups are handed RefreshView, which reloads the
 * current scene.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.CollectionScene;
using BridaFen.Robocon.Services;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.Events;

namespace BridaFen.Robocon.Presentation.Scripts.CollectionScene
{
    public class AIButtonController : MonoEventController<AIModel, GamerAICraftModel, RobotBodyModel>
    {
        [SerializeField] private UnityEvent _onRequestingPopup;
        [SerializeField] private UnityEvent _onPopupPushed;
        [SerializeField] private UnityEvent _onAIInstalled;
        [SerializeField] private UnityEvent _onAIRemoved;

        /// <summary>
        /// クリックしたコンポーネントのイベントを実行
        /// </summary>
        public void OnDetailClicked()
        {
            // The first check that succeeds handles the tap and the remaining ones are skipped.
            if (CheckInstall()) {
                return;
            }

            if (CheckCrafting()) {
                return;
            }

            CheckDetails();
        }

        public bool CheckCrafting()
        {
            if (_model2 == null) {
                return false;
            }
            if (_model2.Craft == null) {
                return false;
            }

            TriggerOnRequesting();
            // The popup receives the craft and RefreshView; the returned response is subscribed so
            // _onPopupPushed fires when the popup reaches the Ready state.
            var response = SingletonUnit<PopupSystemController>.instance.Push(
                new PopupRequestModel<GamerAICraft>(
                    "Popups/AIBuildDetailPopup",
                    _model2.Craft,
                    RefreshView
                )
            );

            response.Subscribe(OnPopupResponseUpdate);

            return true;
        }

        public bool CheckDetails()
        {
            if (_model == null) {
                return false;
            }
            if (_model.AIMasterModel == null) {
                return false;
            }

            TriggerOnRequesting();
            var response = SingletonUnit<PopupSystemController>.instance.Push(
                new PopupRequestModel<AIChip>(
                    "Popups/AIDetailPopup",
                    _model.AIMasterModel,
                    RefreshView
                )
            );

            response.Subscribe(OnPopupResponseUpdate);

            return true;
        }

        private void RefreshView()
        {
            SingletonUnit<SceneSystemController>.instance.Reload();
        }

        private bool CheckInstall()
        {
            if (_model3 == null) {
                return false;
            }
            if (_model3.Body == null) {
                return false;
            }
            // With a UserCount of 0 the tap falls through to the popups instead of equipping.
            if (Model.UserCount < 1) {
                return false;
            }

            OnInstall();
            return true;
        }

        public void OnEmptyClicked()
        {
            if (_model3 == null) {
                return;
            }
            if (_model3.Body == null) {
                return;
            }

            OnUninstall();
        }

        void OnInstall()
        {
            // TriggerOnInstalled is passed as the first callback; the second callback is left
            // null.
            AIService.instance.Equip(_model.AIMasterModel.Id, _model3.Body.FamilyId, TriggerOnInstalled, null);
        }

        void OnUninstall()
        {
            AIService.instance.Unequip(_model3.Body.FamilyId, TriggerOnRemoved, null);
        }

        void TriggerOnRequesting()
        {
            if (_onRequestingPopup == null) {
                return;
            }

            _onRequestingPopup.Invoke();
        }

        void TriggerOnInstalled()
        {
            if (_onAIInstalled == null) {
                return;
            }

            _onAIInstalled.Invoke();
        }

        void TriggerOnRemoved()
        {
            if (_onAIRemoved == null) {
                return;
            }

            _onAIRemoved.Invoke();
        }

        void OnPopupResponseUpdate(PopupResponseModel  model)
        {
            // Only the Ready state raises _onPopupPushed; other response states are ignored.
            if (model.CurrentState != PopupResponseState.Ready) {
                return;
            }

            if (_onPopupPushed == null) {
                return;
            }

            _onPopupPushed.Invoke();
        }


    }
}
