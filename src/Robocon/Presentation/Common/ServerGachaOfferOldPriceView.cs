/*
 * Writes the gacha offer's OldPrice into a Text component through the serialized format string,
 * whose first placeholder receives the value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    /// Oldprice を表示する。
    public class ServerGachaOfferOldPriceView : BaseServerGachaOfferView<Text>
    {
        [SerializeField]
        private string _format;

        protected override void OnAllChecked(ServerGachaOfferModel model)
        {
            _uiComponent.text = string.Format(_format, model.GachaOffer.OldPrice);
        }
    }
}
