/*
 * Sets an item's top banner: the hot text for featured items, else the one-time text when Repeat
 * is 1, else the banner panel is hidden. When both conditions hold, featured wins.
 */
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.ASCBankPopup 
{
    public class ASCSBankItemTopWidgetView : BaseASCStoreItemView
    {
        [SerializeField]
        GameObject _panel;
        [SerializeField]
        string _hotString;
        [SerializeField]
        string _oneTimeString;
        [SerializeField]
        Text _topBannerText;


        protected override void OnAllChecked(ASCStoreItemModel model)
        {
            if( model.ASCStoreItem.Featured )
            {
                _topBannerText.text = _hotString;
            }
            else if ( model.ASCStoreItem.Repeat == 1 ) 
            {
                _topBannerText.text = _oneTimeString;
            }
            else 
            {
                _panel.SetActive( false );
            }
        }
    }
}
