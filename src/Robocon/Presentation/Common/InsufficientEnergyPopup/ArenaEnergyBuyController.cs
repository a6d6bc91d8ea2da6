/*
 * Handles a tap on an arena energy purchase option by adding the cost pattern's count to the
 * gamer's current arena energy and comparing the sum with the cap read from master data. If the
 * sum is over the cap, it pushes an error message popup. Otherwise it pushes the purchase
 * confirmation popup, passing Close so that the enclosing insufficient-energy popup can be closed.
 */
using UnityEngine;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using BridaFen.Robocon.Presentation.Common.InsufficientEnergyPopup;

namespace BridaFen.Robocon.Presentation.Common.InsufficientEnergyPopup 
{
    public class ArenaEnergyBuyController : MonoBehaviour
    {
        [SerializeField]
        CostPatternModel _costModel;

        public void OnTap ()
        {
            var cost = _costModel.Cost;
            int amountToAdd = cost.Count;

            Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            GamerStats stats = gamer.Stats;
            int currentAmount = stats.ArenaEnergy;
            int targetAmount = currentAmount + amountToAdd;
            string maxString = ThriftMasterData.KeyValue.GetValue( "max_max_arena_energy" );
            // int.Parse throws if the stored value is not a plain integer.
            int maxEnergy = int.Parse( maxString );
            PopupRequestModel model;
            // Example: 8 current plus 5 bought is 13, so with a cap of 10 the error popup is shown
            // instead. A sum exactly equal to the cap is allowed.
            if ( targetAmount > maxEnergy ) {
                var data = new MessagePopupRequestData( MessageType.Error );
                data.Message = string.Format( "You can only charge arena energy up to {0}", maxEnergy );
                model = new PopupRequestModel<MessagePopupRequestData>( "Popups/MessagePopup", data );
            }
            else{
                model = new PopupRequestModel<ThriftMasterData.CostPattern>("Popups/ArenaEnergyPurchaseConfirmationPopup", _costModel.Cost, Close );
            }
            
            SingletonUnit<PopupSystemController>.instance.Push( model );
        }

        void Close ()
        {
            // Searches up the hierarchy, so this works only when the button sits inside that
            // popup; otherwise nothing is closed.
            var presenter = GetComponentInParent< App.PopupControllers.InsufficientArenaEnergyPopupController >();
            if( presenter != null )
                presenter.Close();
        }
    }   
}
