/*
 * Passes once the Gamer held by SuperNovaModelManager has at least the credit amount parsed from
 * Param; with no Gamer it fails.
 */
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public class EnoughCreditsCondition : BaseTutorialCondition
    {
        /// <summary>
        /// Stays 0 when Param is null or empty, and then any Gamer with non-negative credits
        /// passes.
        /// </summary>
        private int _quantity;

        public EnoughCreditsCondition(ThriftMasterData.TutorialCondition model)
        {
            SetModel(model);
            if (model == null || string.IsNullOrEmpty(_model.Param))
            {
                return;
            }
            _quantity = ConvertToInt(_model.Param);
        }

        public override ConditionType Type
        {
            get { return ConditionType.EnoughCredits; }
        }

        public override bool IsConditionMet()
        {
            var myGamer = SuperNovaModelManager.Instance.Get<Gamer>();
            if (myGamer == null)
            {
                return false;
            }
            return (myGamer.Credits >= _quantity);
        }
    }
}
