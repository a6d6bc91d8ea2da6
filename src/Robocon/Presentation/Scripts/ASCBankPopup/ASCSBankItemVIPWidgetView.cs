/*
 * Shows the VIP bonus banner on a bank item only when the gamer's current VIP level is at least 1.
 * It formats that level together with the purchase bonus of the level derived from VIP points. The
 * bonus fraction is truncated to a whole percentage, so 0.155 is shown as 15.
 */
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace BridaFen.Robocon.Presentation.Scripts.ASCBankPopup 
{
    public class ASCSBankItemVIPWidgetView : BaseASCStoreItemView
    {
        [SerializeField]
        GameObject _panel;
        [SerializeField]
        string _vipFormat;
        [SerializeField]
        Text _topBannerText;

        protected override void OnAllChecked(ASCStoreItemModel model)
        {
            Gamer gamer = BridaFen.Common.SuperNovaModelManager.Instance.Get<Gamer>();
            var vipLevel = gamer.VipPoints.GetVIPLevelFromPoints();
            if( gamer.CurrentVipLevel < 1 ) 
            {
                _panel.SetActive( false );
            }
            else 
            {
                _panel.SetActive( true );
                _topBannerText.text = string.Format( _vipFormat, gamer.CurrentVipLevel, Math.Truncate(vipLevel.AscPurchaseBonus * 100 ) );
            }
        }
    }
}
