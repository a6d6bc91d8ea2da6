/*
 * Holds one daily bonus campaign record in an event model and shows its upper-cased title and
 * description in UI Text components. SetModel stores the campaign and raises the model event. The
 * two base views add a null-campaign test to the inherited model check, and the name and
 * description views write their text in OnAllChecked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    public class DailyBonusCampaignModel : MonoEventModel<DailyBonusCampaignModel>
    {
        /* Fields */
        private ThriftMasterData.DailyBonusCampaign _bonusCampaign;

        /* Properties */
        public override bool IsEmpty { get { return _bonusCampaign == null; } }

        /* Methods */
        public void SetModel(ThriftMasterData.DailyBonusCampaign bonusReward)
        {
            // A null campaign is accepted here and makes IsEmpty true; listeners are still
            // notified.
            _bonusCampaign	= bonusReward;
            RaiseEvent(this);
        }

        public ThriftMasterData.DailyBonusCampaign BonusCampaign { get { return _bonusCampaign; } }
    }

    public abstract class BaseDailyBonusCampaignView : SingleEventView<DailyBonusCampaignModel>
    {
        protected BaseDailyBonusCampaignView() { }

        protected override bool CheckModel(DailyBonusCampaignModel model)
        {
            if (!base.CheckModel(model)) return false;
            // The text views read Title and Description from the campaign, so a model whose
            // campaign is null is rejected here.
            if (model.BonusCampaign == null) return false;

            return true;
        }
    }

    public abstract class BaseDailyBonusCampaignView<V> : SingleEventView<V, DailyBonusCampaignModel> where V : UIBehaviour
    {
        protected BaseDailyBonusCampaignView() { }

        protected override bool CheckModel(DailyBonusCampaignModel model)
        {
            if (!base.CheckModel(model)) return false;
            if (model.BonusCampaign == null) return false;

            return true;
        }
    }

    public class DailyBonusCampaignDescriptionView : BaseDailyBonusCampaignView<Text>
    {
        public DailyBonusCampaignDescriptionView() { }

        protected override void OnAllChecked(DailyBonusCampaignModel model)
        {
            // ToUpper uses the current culture's casing rules.
            _uiComponent.text		= model.BonusCampaign.Description.ToUpper();
        }
    }

    public class DailyBonusCampaignNameView : BaseDailyBonusCampaignView<Text>
    {
        public DailyBonusCampaignNameView() { }

        protected override void OnAllChecked(DailyBonusCampaignModel model)
        {
            _uiComponent.text		= model.BonusCampaign.Title.ToUpper();
        }
    }
}
