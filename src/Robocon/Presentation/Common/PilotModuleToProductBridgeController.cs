using BridaFen.MVP.Common;
using static BridaFen.Robocon.Domain.Model.Const;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Handles bridging a <see cref="PilotModuleModel"/> to a <see cref="ProductModel"/>.
    /// This creates a new ProductModel to pass to the views in charge of displaying a pilot module.
    /// </summary>
    public class PilotModuleToProductBridgeController : MonoEventController<PilotModuleModel>
    {
        #region UNITY_EDITOR_SETTINGS
        [SerializeField]
        private ProductModel _productModel;
        #endregion UNITY_EDITOR_SETTINGS

        /// <summary>
        /// A new Product is created on every update; an empty model sets null.
        /// </summary>
        protected override void OnModelUpdate(PilotModuleModel model)
        {
            Product product = null;

            if (model != null && !model.IsEmpty)
            {
                // The product id is the module id, not the pilot id.
                product = new Product(ProductType.PilotModule, model.PilotModule.Id);
            }

            _productModel.SetModel(product);
        }
    }
}
