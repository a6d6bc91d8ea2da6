/*
 * Supplies two abstract go-to view bases, one generic over a UI component type and one without.
 * Both share the same guard: a view proceeds only when the model exists and carries a go-to entry.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common
{
	public abstract class BaseProductGoToView<V> : SingleEventView<V, ProductGoToModel> where V : UIBehaviour {

		#region Member Variables

		#endregion

		#region Accessors and Mutators

		#endregion

		#region Public functions
		#endregion

		#region Private Helper Functions

		/// <summary>
		/// Subclass overrides of OnAllChecked, such as the destination comment view, read
		/// model.ProductGoTo without a null test and rely on this guard.
		/// </summary>
		protected override bool CheckModel(ProductGoToModel model) {
			if(model == null) {
				return false;
			}
			if(model.ProductGoTo == null) {
				return false;
			}

			return true;
		}

		#endregion

	}

	public abstract class BaseProductGoToView : SingleEventView<ProductGoToModel> {

		#region Member Variables

		#endregion

		#region Accessors and Mutators

		#endregion

		#region Public functions
		#endregion

		#region Private Helper Functions

		protected override bool CheckModel(ProductGoToModel model) {
			if(model == null) {
				return false;
			}
			if(model.ProductGoTo == null) {
				return false;
			}

			return true;
		}

		#endregion



	}
}
