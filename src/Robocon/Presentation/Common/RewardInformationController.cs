/*
 * Opens the item detail popup for the bound reward, choosing the reward's product payload by its
 * product type. Unsupported types log a warning and open nothing.
 */
using Thrift.Protocol;
using UnityEngine;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Common.Singleton;

namespace BridaFen.Robocon.Presentation.Common
{
	public class RewardInformationController : MonoEventController<RewardModel> {

		public void OnInformationClicked() {
			if(_model == null) {
				return;
			}
			if(_model.Reward == null) {
				return;
			}

			// The payload is held as the Thrift base type so that one popup request type can carry
			// any of the product records.
			TBase productModel = null;
			ThriftMasterData.Reward reward = _model.Reward;
			switch(reward.ProductEnumType) {
				case Robocon.Domain.Model.Const.ProductType.Robot:
					productModel = reward.RobotReward;
					break;
				case Robocon.Domain.Model.Const.ProductType.CoreModule:
					productModel = reward.CoreModuleReward;
					break;
				case Robocon.Domain.Model.Const.ProductType.RobotModule:
					productModel = reward.BodyPartReward;
					break;
				case Robocon.Domain.Model.Const.ProductType.Item:
					productModel = reward.ItemReward;
					break;
				case Robocon.Domain.Model.Const.ProductType.CoreSubmodule:
					productModel = reward.CoreSubmoduleReward;
					break;
				case Robocon.Domain.Model.Const.ProductType.PilotModule:
					productModel = reward.PilotModuleReward;
					break;
				case Robocon.Domain.Model.Const.ProductType.ASC:
					productModel = reward.ASCReward;
					break;

				// Returning here keeps a null payload from being sent to the popup.
				default:
					Debug.LogWarningFormat("Model Type not supported yet [{0}]", reward.ProductEnumType);
					return;
			}
			PopupRequestModel<TBase> requestModel = new PopupRequestModel<TBase>("Popups/ItemDetailPopup", productModel);
			SingletonUnit<PopupSystemController>.instance.Push(requestModel);
		}

	}
}
