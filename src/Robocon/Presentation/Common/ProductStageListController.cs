/*
 * Fills a list with one instantiated go-to entry for each master-data go-to of the bound product.
 * The prefab loads asynchronously from Awake, so both the load callback and a model update call
 * the same rebuild. Whichever of the two happens second does the work.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.MVP.ResourceLoader;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
	public class ProductStageListController : MonoEventController<ProductModel> {

		[SerializeField] private PrefabAutomaticInstantiator _loader = null;

		protected override void Awake(){
			base.Awake();
			_loader.Load(OnResourceLoaded);
		}

		protected override void OnModelUpdate(ProductModel model){
			OnResourceLoaded(_loader.Resource);
		}

		private void OnResourceLoaded(Object prefab) {
			if (!_loader.IsLoaded) {
				return;
			}
			if(_model == null || _model.IsEmpty) {
				return;
			}

			// Clearing first stops a repeated model update from stacking duplicate entries.
			_loader.ClearContent();
			MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
			foreach(ProductGoTo productGoTo in md.GetProductGoTos(_model.Product.productType, _model.Product.productId, true)) {
				InstantiateGoToPrefab(productGoTo);
			}
		}

		private void InstantiateGoToPrefab(ProductGoTo productGoTo) {
			ProductGoToModel goToModel = _loader.InstantiateResource<ProductGoToModel>(true);
			if(goToModel == null) {
				return;
			}

			goToModel.SetModel(productGoTo);
			// Names each instance by destination type name and id, for example "[Stage 12]".
			goToModel.name = string.Format("[{0} {1}]", (Robocon.Domain.Model.Const.ProductGoToDestType)productGoTo.DestType, productGoTo.DestId);
		}

	}
}
