/*
 * Writes the gacha offer's SpinCount into a Text component through the serialized format string,
 * whose first placeholder receives the count.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    /// SpinCount を表示する。
    public class ServerGachaOfferSpinCountView : BaseServerGachaOfferView<Text>
    {
        [SerializeField]
        private string _format;

        protected override void OnAllChecked(ServerGachaOfferModel model)
        {
            _uiComponent.text = string.Format(_format, model.GachaOffer.SpinCount);
        }
    }
}
