/*
 * Enables interaction only when master data lists at least one go-to entry for the bound product's
 * type and id.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
	public class ProductHasProductGoTosController : EnableInteractiveController<ProductModel> {

		protected override bool IsConditionMet(ProductModel model) {
			MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
			return model != null && model.Product != null && md.GetProductGoTos(model.Product.productType, model.Product.productId, true).Count > 0;
		}

	}
}
