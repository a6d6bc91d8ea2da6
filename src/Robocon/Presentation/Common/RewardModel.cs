/*
 * Holds one reward and forwards its product payload to the single typed sibling model that matches
 * the reward's product type, so views bound to that typed model show the reward's product. The
 * RequireComponent attributes make Unity add each typed model to the same GameObject, but the
 * fields still need wiring in the inspector. Any unwired field is skipped. Only after forwarding
 * does SetModel raise its own event, so listeners see the typed model already set.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using ProductType = BridaFen.Robocon.Domain.Model.Const.ProductType;
using UnityEngine;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
	[RequireComponent(typeof(PilotModuleModel))]
	[RequireComponent(typeof(PilotModel))]
	[RequireComponent(typeof(RobotModuleModel))]
	[RequireComponent(typeof(CoreSubModuleModel))]
	[RequireComponent(typeof(ASCModel))]
	[RequireComponent(typeof(CoreModuleModel))]
	[RequireComponent(typeof(RobotBodyModel))]
	[RequireComponent(typeof(ItemModel))]
	public class RewardModel : MonoEventModel<RewardModel>
	{
		#region Inspector and Member Variables

		[SerializeField] private RobotBodyModel _robotModel = null;
		[SerializeField] private CoreModuleModel _CoreModuleModel = null;
		[SerializeField] private ItemModel _itemModel = null;
		[SerializeField] private RobotModuleModel _bodyPartModel = null;
		[SerializeField] private ASCModel _ascModel = null;
		[SerializeField] private CoreSubModuleModel _coreSubmoduleModel = null;
		[SerializeField] private PilotModel _pilotModel = null;
		[SerializeField] private PilotModuleModel _pilotModuleModel = null;

		#endregion

		#region Accessors and Mutators

		private ThriftMasterData.Reward _reward;

		public override bool IsEmpty {
			get {
				return _reward == null;
			}
		}

		public ThriftMasterData.Reward Reward {
			get {
				return _reward;
			}
		}

		#endregion
	
		#region Public Functions
		
		public void SetModel(ThriftMasterData.Reward reward){
			// A null reward clears the held reward and notifies listeners, but leaves the typed
			// models with whatever they last held.
			if(reward == null){
				_reward = null;
				RaiseEvent(this);
				return;
			}
				
			_reward = reward;
			// Each case calls the UpdateModel overload chosen by the payload's static type; for
			// example, an Item reward goes through UpdateModel(Item) into the item model.
			switch(_reward.ProductEnumType){
				case ProductType.Robot:
					UpdateModel(_reward.RobotReward);
					break;

				case ProductType.Pilot:
					UpdateModel(_reward.PilotReward);
					break;

				case ProductType.PilotModule:
					UpdateModel(_reward.PilotModuleReward);
					break;

				case ProductType.CoreModule:
					UpdateModel(_reward.CoreModuleReward);
					break;

				case ProductType.CoreSubmodule:
					UpdateModel(_reward.CoreSubmoduleReward);
					break;

				case ProductType.RobotModule:
					UpdateModel(_reward.BodyPartReward);
					break;

				case ProductType.Item:
					UpdateModel(_reward.ItemReward);
					break;
					
				case ProductType.ASC:
					UpdateModel(_reward.ASCReward);
					break;

				// An unknown type still stores the reward and raises the event, so views that read
				// Reward itself keep working.
				default:
					Debug.LogWarningFormat("Model Type not supported yet [{0}]", _reward.ProductEnumType);
					break;
			}

			RaiseEvent(this);
		}

		/// <summary>
		/// Each overload returns early when its target field is unset, so a prefab may wire only
		/// the typed models it displays.
		/// </summary>
		private void UpdateModel(Pilot model){
			if(_pilotModel == null){
				return;
			}

			_pilotModel.SetModel(model);
		}

		private void UpdateModel(CoreSubmodule model){
			if(_coreSubmoduleModel == null){
				return;
			}

			_coreSubmoduleModel.SetModel(model);
		}

		private void UpdateModel(ASC model){
			if(_ascModel == null){
				return;
			}

			_ascModel.SetModel(model);
		}

		private void UpdateModel(Robot model){
			if(_robotModel == null){
				return;
			}

			_robotModel.SetModel(model);
		}

		private void UpdateModel(PilotModule model){
			if(_pilotModuleModel == null){
				return;
			}

			_pilotModuleModel.SetModel(model);
		}

		private void UpdateModel(CoreModule model){
			if(_CoreModuleModel == null){
				return;
			}

			_CoreModuleModel.SetModel(model, null);
		}

		private void UpdateModel(RobotModule model){
			if(_bodyPartModel == null){
				return;
			}

			_bodyPartModel.SetModel(model);
		}

		private void UpdateModel(Item model){
			if(_itemModel == null){
				return;
			}

			_itemModel.SetModel(model);
		}

		
		#endregion

	}
}
