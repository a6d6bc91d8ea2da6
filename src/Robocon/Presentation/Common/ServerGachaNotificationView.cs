/*
 * Turns a notification badge on when at least one gacha offer can be claimed right now, and off
 * otherwise. Item balances come from the shared Gamer model, and a missing badge reference leaves
 * everything unchanged.
 */
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;

using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common {
  public class ServerGachaNotificationView : BaseServerGachaView {
    [SerializeField]
    GameObject _notificationBadge;

    protected override void OnAllChecked(ServerGachaModel model) {
      if (_notificationBadge == null) {
        return;
      }

      var gamer = SuperNovaModelManager.Instance.Get<Gamer>();

      // The first offer that passes every test activates the badge and ends the method. An empty
      // list, or one where no offer passes, falls through to deactivate it.
      foreach (var gacha in model.Gacha.GachaOffers) {
        if (gacha.Price != 0) {
          // && binds tighter than ||, so this skips offers priced in cash, or item-paid offers the
          // gamer cannot afford. Free offers skip this whole block.
          if (gacha.CurrencyId == (int)Const.Store.Cash || gacha.PaymentType == ServerGachaOffer_PaymentType.Item && gamer.ItemBalance(gacha.CurrencyId) < gacha.Price) {
            continue;
          }
          else if (gacha.Payment == Const.PaymentType.HardCurrency) {
            continue;
          }
        }

        // Only a count of exactly zero is skipped here.
        if (gacha.AvailableClaimCount == 0) {
          continue;
        }

        if (gacha.CooldownETA.TotalSeconds > 0) {
          continue;
        }

        _notificationBadge.SetActive(true);
        return;
      }
      
      _notificationBadge.SetActive(false);
    }
  }
}
