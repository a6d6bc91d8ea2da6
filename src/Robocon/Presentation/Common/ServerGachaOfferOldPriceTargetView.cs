/*
 * Shows or hides a set of game objects according to the gacha offer's old price, and hides them in
 * OnModelNotChecked.
 */
using BridaFen.MVP.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    /// Oldprice が 0 より大きい場合、タグゲームオブジェクトを表示する。
    public class ServerGachaOfferOldPriceTargetView : BaseServerGachaOfferView
    {
        [SerializeField]
        private GameObject[] _oldPriceTargets;

        protected override void OnAllChecked(ServerGachaOfferModel model)
        {
            // Zero and negative OldPrice values both count as no old price, so the targets are
            // hidden in either case.
            if (model.GachaOffer.OldPrice > 0)
            {
                GameObjectUtility.SetActive(_oldPriceTargets, true);
            }
            else
            {
                GameObjectUtility.SetActive(_oldPriceTargets, false);
            }
        }

        protected override void OnModelNotChecked(ServerGachaOfferModel model)
        {
            GameObjectUtility.SetActive(_oldPriceTargets, false);
        }
    }
}
