/*
 * Enables interaction only when the bound go-to entry exists and its CanBeGottenTo flag is set.
 */
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
	public class ProductGoToCanBeGottenToController : EnableInteractiveController<ProductGoToModel> {

		protected override bool IsConditionMet(ProductGoToModel model) {
			return model != null && model.ProductGoTo != null && model.ProductGoTo.CanBeGottenTo;
		}

	}
}
