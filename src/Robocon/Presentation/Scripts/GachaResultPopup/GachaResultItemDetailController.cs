/*
 * When the information button is clicked, pushes the item detail popup for the linked ProductBase,
 * doing nothing while no ProductLinkModel is bound or it has no product data.
 */
using UnityEngine;
using ThriftMasterData;
using Thrift.Protocol;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.Presentation.Common;

namespace BridaFen.Robocon.Presentation.Scripts.GachaResultPopup
{
    public class GachaResultItemDetailController : MonoEventController<ProductLinkModel>
    {
		public void OnInformationClicked()
		{
            if(_model == null)
            {
                return;
            }

            if(_model.ProductBase == null)
            {
                return;
            }
			PopupSystemController.instance.Push(
				new PopupRequestModel<TBase>("Popups/ItemDetailPopup", _model.ProductBase));
		}
	}
}
