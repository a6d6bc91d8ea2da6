/*
 * Shows a go-to entry's destination comment, formatted and upper-cased, when it is marked
 * applicable; otherwise the previous text stays.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
	public class ProductGoToDestCommentView : BaseProductGoToView<Text> {

		[SerializeField] private string _format = "{0}";

		protected override void OnAllChecked(ProductGoToModel model) {
			if(model.ProductGoTo.IsDestCommentApplicable) {
				_uiComponent.text = string.Format(_format, model.ProductGoTo.DestComment).ToUpper();
			}
		}
	}
}
