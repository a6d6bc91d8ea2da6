using static BridaFen.Robocon.Domain.Model.Const;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Product model for items sold in the store.
    /// </summary>
    public class Product
    {
        public ProductType productType;
        public int productId;

        /// <summary>
        /// By default the product is a Pilot with id 0.
        /// </summary>
        public Product()
            : this(ProductType.Pilot, 0)
        {
        }

        public Product(ProductType prodType, int prodId)
        {
            productType = prodType;
            productId = prodId;
        }
    }
}
