/*
 * Holds the current product and raises its change event on every assignment, including null, which
 * makes the model report empty.
 */
using BridaFen.MVP.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    public class ProductModel : MonoEventModel<ProductModel>
    {
		#region Member Variables

		private Product _product;

		#endregion

		#region Accessors and Mutators

		public override bool IsEmpty {
			get {
				return _product == null;
			}
		}

		public Product Product {
			get {
				return _product;
			}
		}

		#endregion

		#region Public Functions
		
		public void SetModel(Product product) {
			_product = product;
			RaiseEvent(this);
		}

		#endregion
	}
}
