/*
 * Decides whether the player owns enough of one product, which Param describes as three values: a
 * numeric ProductType, a product id and a quantity. The constructor splits Param with CleanArray
 * and leaves the fields at their defaults when fewer than three values appear. IsConditionMet
 * casts the stored type and dispatches on it. ASC reads the wallet balance from LCDService and
 * needs no Gamer, the module and item types look the id up in the Gamer's dictionaries, and the
 * Pilot and Robot types only test ownership of the parsed id, ignoring the quantity.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Model.Const;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public class EnoughItemsCondition : BaseTutorialCondition
    {
        /// <summary>
        /// Raw integer that is cast to ProductType on each check; stays at its default when Param
        /// was missing or short.
        /// </summary>
        private int _productType;
        private string _productId;
        private int _quantity;

        public EnoughItemsCondition(ThriftMasterData.TutorialCondition model)
        {
            SetModel(model);
            if (model == null || string.IsNullOrEmpty(_model.Param))
            {
                return;
            }
            // If CleanArray yields the values 3, x and 5, the type is 3, the id x and the quantity
            // 5; values past the third are ignored.
            var values = CleanArray(_model.Param);
            if (values.Length < 3)
            {
                return;
            }

            _productType = ConvertToInt(values[0]);
            _productId = values[1];
            _quantity = ConvertToInt(values[2]);
        }

        public override ConditionType Type
        {
            get { return ConditionType.EnoughItems; }
        }

        public override bool IsConditionMet()
        {
            var myGamer = SuperNovaModelManager.Instance.Get<Gamer>();
            // ASC is the only type allowed to go on without a Gamer, because its balance comes
            // from the wallet service instead.
            if (myGamer == null && (ProductType)_productType != ProductType.ASC)
            {
                return false;
            }
            switch ((ProductType)_productType)
            {
                case ProductType.ASC:
                    return Singleton<LCDService>.instance.WalletBalance >= _quantity;
                case ProductType.CoreModule:
                    // A missing id fails; otherwise !(count < quantity) passes on equality, so 5
                    // held against 5 needed returns true.
                    return (
                        myGamer.CoreModules.ContainsKey(_productId) && 
                        !(myGamer.CoreModules[_productId] < _quantity)
                    );
                case ProductType.CoreSubmodule:
                    return (
                        myGamer.CoreSubModules.ContainsKey(_productId) && 
                        !(myGamer.CoreSubModules[_productId] < _quantity)
                    );
                case ProductType.Item:
                    return (
                        myGamer.Items.ContainsKey(_productId) && 
                        !(myGamer.Items[_productId].Quantity < _quantity)
                    );
                case ProductType.Pilot:
                    // The id must parse as an integer here, since int.Parse throws on other text;
                    // the quantity plays no part.
                    return myGamer.HasPilotInFamily(int.Parse(_productId));
                case ProductType.PilotModule:
                    return (
                        myGamer.PilotModules.ContainsKey(_productId) && 
                        !(myGamer.PilotModules[_productId] < _quantity)
                    );
                case ProductType.Robot:
                    return myGamer.OwnsRobotBody(int.Parse(_productId));
                case ProductType.RobotModule:
                    return (
                        myGamer.RobotModules.ContainsKey(_productId) && 
                        !(myGamer.RobotModules[_productId] < _quantity)
                    );
                // Any other type value fails.
                default:
                    return false;
            }
        }
    }
}
