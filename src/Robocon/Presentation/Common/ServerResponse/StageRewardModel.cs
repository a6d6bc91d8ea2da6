/*
 * Holds one reward product from a stage result and passes its product type and id to a child
 * ProductLinkModel when that reference is set. A non-null reward is stored, forwarded, and
 * followed by the model's event. A null reward clears the field and calls SetNull on the link, but
 * no event is raised, so views bound to this model are not notified of the clear.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using ThriftMasterData;
using BridaFen.Robocon.Domain.Model;
using BridaFen.MVP;
using BridaFen.Robocon.Domain.Networking;
using static BridaFen.Robocon.Domain.Model.Const;
using BridaFen.Robocon.Presentation.Common.Animation;
using UnityEngine.UI;
using static BridaFen.Robocon.Domain.Model.ExtraResult;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.Domain.Networking.Responses;


namespace BridaFen.Robocon.Presentation.Common.ServerResponse
{
    public class StageRewardModel : MonoEventModel<StageRewardModel>
    {
        [SerializeField]
        private ProductLinkModel _productLink;
        private BridaFen.Robocon.Domain.Model.RewardProduct _serverReward;

        public BridaFen.Robocon.Domain.Model.RewardProduct Result
        {
            get { return _serverReward; }
        }

        public override bool IsEmpty
        {
            get { return _serverReward == null; }
        }

        public void SetModel(BridaFen.Robocon.Domain.Model.RewardProduct result)
        {
            if (result == null)
            {
                _serverReward = null;
                this.UpdateProductLinkModelNull();
            }
            else
            {
                _serverReward = result;
                this.UpdateProductLinkModel(result.ProductType, result.ProductId);
                RaiseEvent(this);
            }
        }

        /// <summary>
        /// The type and id are passed as the reward's raw int values; StageRewardTypeView casts the
        /// same ProductType value to the ProductType enum.
        /// </summary>
        private void UpdateProductLinkModel(int type, int id)
        {
            if (_productLink == null)
            {
                return;
            }
            _productLink.SetModel(type, id);
        }

        private void UpdateProductLinkModelNull()
        {
            if (_productLink == null)
            {
                return;
            }
            _productLink.SetNull();
        }
    }
}
