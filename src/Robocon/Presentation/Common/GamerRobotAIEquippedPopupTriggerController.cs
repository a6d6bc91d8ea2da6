/*
 * Opens the AI-equipped popup for the bound model's robot. When the popup closes, it flies one
 * kicker text per buff of the AI chip last reported by the AI service. OpenRobotAIPopup subscribes
 * AIUpdated to the service's persistent-success event before pushing the popup. AIUpdated stores
 * the reported chip id, and OnCloseCallback reads and then clears it.
 */
using System;
using System.Collections.Generic;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common.Animation;
using BridaFen.Robocon.Services;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.Events;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotAIEquippedPopupTriggerController : MonoEventController<GamerRobotModel>
    {
        [SerializeField]
        private UnityEvent _onPopupClose;

        /// <summary>
        /// Zero means no chip was reported since the last close; any other value is a key into the
        /// master AIChip table.
        /// </summary>
        private int _lastIdAssigned;

        public void OpenRobotAIPopup()
        {
            if (_model == null)
            {
                return;
            }

            if (_model.Robot == null)
            {
                return;
            }

            AIService.instance.onPersistentSuccessAI += AIUpdated;

            SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<GamerRobot>("Popups/AIEquippedPopup", _model.Robot, OnCloseCallback));
        }

        private void OnCloseCallback()
        {
            // With no close event assigned, the method returns before the kicker step and leaves
            // _lastIdAssigned unchanged.
            if (_onPopupClose == null)
            {
                return;
            }

            _onPopupClose.Invoke();

            if (_lastIdAssigned != 0)
            {
                // When no KickerTextController is found, the texts are skipped but the stored id
                // is still cleared below.
                KickerTextController kickerController = ComponentUtility.FindComponentBottomUp<KickerTextController>(gameObject, true);

                MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData>();
                AIChip assignedAI = masterData.AIChip[_lastIdAssigned];

                List<KeyValuePair<string, double>> aiBuffs = assignedAI.GetBuffs(); // <Attribute, buff>

                if (kickerController != null)
                {
                    foreach (var pair in aiBuffs)
                    {
                        // Each buff pair becomes one upper-cased line; for example, ("Attack", 5)
                        // flies as "ATTACK +5".
                        kickerController.FlyText(string.Format("{0} +{1}", pair.Key, pair.Value).ToUpper());
                    }
                }

                // Resetting to zero keeps the same buffs from flying again on a later close unless
                // a new id is reported.
                _lastIdAssigned = 0;
            }
        }

        private void AIUpdated(int aiId)
        {
            _lastIdAssigned = aiId;
        }

    }
}
