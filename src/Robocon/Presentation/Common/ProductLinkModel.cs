/*
 * Holds a product reference, made of a type and an id, and resolves it once to its master-data
 * entry when the model is set. SetModel and SetNull change the state first and then call
 * RaiseEvent, so listeners read the new values. IsEmpty is true until SetModel runs and again
 * after SetNull. The lookup takes MasterData from SuperNovaModelManager and picks the table by
 * product type.
 */
using System.Collections.Generic;
using BridaFen.Common;
using BridaFen.MVP.Common;
using Thrift.Protocol;
using ThriftMasterData;
using ProductType = BridaFen.Robocon.Domain.Model.Const.ProductType;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Links a product, given by its type and id, to its master-data entry, so a detail popup can
    /// be opened for it.
    /// </summary>
    public class ProductLinkModel : MonoEventModel<ProductLinkModel>
    {
        /// <summary>
        /// IsEmpty is decided by _isSet, not by _productBase. A model set with an unknown id is
        /// therefore not empty, but its ProductBase is null.
        /// </summary>
        private bool _isSet;
        private ProductType _productType;
        private int _productId;
        private TBase _productBase;

        public override bool IsEmpty
        {
            get
            {
                return !_isSet;
            }
        }

        public ProductType ProductType
        {
            get
            {
                return _productType;
            }
        }

        public int ProductId
        {
            get
            {
                return _productId;
            }
        }

        /// <summary>
        /// The master-data entry of the product, or null when the type has none or the id is
        /// unknown.
        /// </summary>
        public TBase ProductBase
        {
            get
            {
                return _productBase;
            }
        }

        public void SetModel(int productType, int productId)
        {
            // The raw number is cast without a range check. A value outside the enum falls to the
            // default case and gives a null ProductBase.
            SetModel((ProductType)productType, productId);
        }

        public void SetModel(ProductType productType, int productId)
        {
            // The entry is looked up at set time, so MasterData loaded later is seen only when
            // SetModel runs again.
            _isSet = true;
            _productType = productType;
            _productId = productId;
            _productBase = FindProduct(productType, productId);
            // Raised after every field is updated, so a listener that reads ProductBase gets the
            // new entry.
            RaiseEvent(this);
        }

        /// <summary>
        /// Empties the model; listeners are told.
        /// </summary>
        public void SetNull()
        {
            _isSet = false;
            // _productType keeps its last value after SetNull. Callers should check IsEmpty before
            // reading it.
            _productId = 0;
            _productBase = null;
            RaiseEvent(this);
        }

        private static TBase FindProduct(ProductType productType, int productId)
        {
            // When MasterData is not available, every lookup returns null.
            MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
            if (md == null)
            {
                return null;
            }

            switch (productType)
            {
                case ProductType.Robot:
                    return Find(md.Robot, productId);
                case ProductType.Pilot:
                    return Find(md.Pilot, productId);
                case ProductType.PilotModule:
                    return Find(md.PilotModule, productId);
                case ProductType.CoreModule:
                    return Find(md.CoreModule, productId);
                case ProductType.CoreSubmodule:
                    return Find(md.CoreSubmodule, productId);
                case ProductType.RobotModule:
                    return Find(md.RobotModule, productId);
                case ProductType.Item:
                    return Find(md.Item, productId);
                case ProductType.ASC:
                    return Find(md.ASC, productId);
                // The AI product type is looked up in the AIChip table.
                case ProductType.AI:
                    return Find(md.AIChip, productId);
                case ProductType.AIChipModule:
                    return Find(md.AIChipModule, productId);
                // Product types that have no table here give null.
                default:
                    return null;
            }
        }

        private static TBase Find<T>(Dictionary<int, T> table, int id) where T : TBase
        {
            T value;
            // A missing table or an unknown id gives null instead of throwing.
            if (table == null || !table.TryGetValue(id, out value))
            {
                return null;
            }
            return value;
        }
    }
}
