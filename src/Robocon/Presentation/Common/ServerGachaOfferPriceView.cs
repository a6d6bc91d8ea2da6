/*
 * Writes the gacha offer's price into a Text component, choosing one of two serialized format
 * strings by currency. When the currency is an Item whose Id is not the Cash store constant, the
 * alternate format shows the player's balance of that item as well as the price. Any other
 * currency, including a non-Item one, uses the plain format with only the price.
 */
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class ServerGachaOfferPriceView : BaseServerGachaOfferView<Text>
    {
        [SerializeField]
        private string _format;

        [SerializeField]
        private string _altformat;

        protected override void OnAllChecked(ServerGachaOfferModel model)
        {
            var itembase = model.GachaOffer.CurrencyItem;
            if (itembase is Item)
            {
                var item = (model.GachaOffer.CurrencyItem as Item);
                if (item.Id != (int)Const.Store.Cash)
                {
                    var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
                    // Placeholder 0 receives the balance read from the Gamer model and placeholder
                    // 1 the price, so a balance of 40 and a price of 30 fill them as 40 and 30.
                    _uiComponent.text = string.Format(_altformat, gamer.ItemBalance(item.Id), model.GachaOffer.Price);
                }
                else
                {
                    _uiComponent.text = string.Format(_format, model.GachaOffer.Price);
                }
            }
            else
            {
                _uiComponent.text = string.Format(_format, model.GachaOffer.Price);
            }
        }
    }
}
