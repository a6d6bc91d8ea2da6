/*
 * Holds the gamer's current AI craft entry and raises its event whenever it is set. Refresh looks
 * the craft up by chip id, preferring the chip of the linked AIModel, then the id of the craft
 * already held, and clears the model when neither is available.
 */
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Services;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerAICraftModel : MonoEventModel<GamerAICraftModel>
    {
        [SerializeField] private AIModel _aiSource;

        private GamerAICraft _craft;

        public override bool IsEmpty
        {
            get
            {
                return (_craft == null);
            }
        }

        public void Refresh()
        {
            if (_aiSource != null && _aiSource.AIMasterModel != null)
            {
                var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
                var craft = gamer.GetAICraftingByAIID(_aiSource.AIMasterModel.Id);
                SetModel(craft);
            }
            else if (_craft != null)
            {
                var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
                // Whatever this lookup returns replaces _craft, and a null result empties the
                // model.
                var craft = gamer.GetAICraftingByAIID((int)_craft.AIId);
                SetModel(craft);
            }
            else
            {
                SetModel(null);
            }
        }

        /// <summary>
        /// Both branches raise the event, so listeners are also told when the craft is cleared.
        /// </summary>
        public void SetModel(GamerAICraft craft)
        {
            if (craft == null)
            {
                _craft = null;
                RaiseEvent(this);
                return;
            }

            _craft = craft;
            RaiseEvent(this);
        }

        public GamerAICraft Craft
        {
            get
            {
                return _craft;
            }
        }
    }
}
