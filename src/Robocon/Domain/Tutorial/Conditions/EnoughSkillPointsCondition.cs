/*
 * Passes when the Gamer's calculated skill points reach the amount parsed from Param; a missing
 * Gamer or missing Stats fails the check first.
 */
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public class EnoughSkillPointsCondition : BaseTutorialCondition
    {
        /// <summary>
        /// Required points; stays 0 without a Param, and then any Gamer with Stats and non-negative
        /// points passes.
        /// </summary>
        private int _quantity;

        public EnoughSkillPointsCondition(ThriftMasterData.TutorialCondition model)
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
            get { return ConditionType.EnoughSkillPoints; }
        }

        public override bool IsConditionMet()
        {
            var myGamer = SuperNovaModelManager.Instance.Get<Gamer>();
            if (myGamer == null)
            {
                return false;
            }

            if (myGamer.Stats == null)
            {
                return false;
            }
            // Equal counts pass: 3 points against 3 required returns true.
            return (myGamer.Stats.CalculatedSkillPoints >= _quantity);
        }
    }
}
