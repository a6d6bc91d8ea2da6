/*
 * Holds one product go-to entry and, on each assignment, resolves its destination against master
 * data into whichever linked stage, gacha or store models are wired in the inspector. SetModel
 * stores the entry and refreshes the three linked models in turn. Only then does it raise its own
 * change event, so listeners of this model see the linked models already updated. A destination
 * whose type does not match a linked model, or whose id is absent from master data, sets that
 * model to null rather than leaving stale data.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using UnityEngine;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
	public class ProductGoToModel : MonoEventModel<ProductGoToModel> {
		#region Inspector and Member Variables

		[SerializeField] private StageModel _stageModel = null;
		[SerializeField] private GachaModel _gachaModel = null;
		[SerializeField] private StoreModel _storeModel = null;

		private ProductGoTo _productGoTo = null;

		#endregion

		#region Accessors and Mutators

		public override bool IsEmpty {
			get {
				return _productGoTo == null;
			}
		}

		public ProductGoTo ProductGoTo {
			get {
				return _productGoTo;
			}
		}

		#endregion
	
		#region Public Functions
		
		public void SetModel(ProductGoTo model) {
			_productGoTo = model;
			UpdateStageModel();
			UpdateGachaModel();
			UpdateStoreModel();
			RaiseEvent(this);
		}

		#endregion

		#region Private Helper Functions

		private void UpdateStageModel() {
			if(_stageModel == null) {
				return;
			}

			MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
			Stage stage = null;
			if(_productGoTo != null) {
				// Both plain stage and arena-stage destinations resolve to a stage record, so the
				// same stage model serves either kind.
				if(_productGoTo.DestType == (int)Robocon.Domain.Model.Const.ProductGoToDestType.Stage
					|| _productGoTo.DestType == (int) Robocon.Domain.Model.Const.ProductGoToDestType.ArenaStage
				) {
					if(md.Stage.ContainsKey(_productGoTo.DestId)) {
						stage = md.Stage[_productGoTo.DestId];
					}
				}
			}

			_stageModel.SetModel(stage);
		}

		private void UpdateGachaModel() {
			if(_gachaModel == null) {
				return;
			}

			MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
			Gacha gacha = null;
			if(_productGoTo != null && _productGoTo.DestType == (int) Robocon.Domain.Model.Const.ProductGoToDestType.Gacha && md.Gacha.ContainsKey(_productGoTo.DestId)) {
					gacha = md.Gacha[_productGoTo.DestId];
			}
			_gachaModel.SetModel(gacha);
		}

		private void UpdateStoreModel() {
			if(_storeModel == null) {
				return;
			}

			MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
			Store store = null;
			if(_productGoTo != null && _productGoTo.DestType == (int) Robocon.Domain.Model.Const.ProductGoToDestType.Store && md.Store.ContainsKey(_productGoTo.DestId)) {
				store = md.Store[_productGoTo.DestId];
			}
			_storeModel.SetModel(store);
		}

		#endregion
	}
}
