/*
 * Builds one reward entry per day of a daily bonus campaign. Start tells the automatic
 * instantiator to load its prefab if loading has not begun. Both the load callback and model
 * updates call LoadAll, which rebuilds only when the prefab is loaded and a non-empty campaign
 * model is present. Whichever of the two arrives last therefore fills the list. Each reward gets a
 * BonusRewardModel with its position and, if present, a ProductLinkModel for its product.
 */
using BridaFen.MVP.Common;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Presentation.Common;
using System.Collections.Generic;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.BonusCardPopup
{
    public class BonusCardPopulator : MonoEventController<DailyBonusCampaignModel>
    {
        [SerializeField] private PrefabAutomaticInstantiator _loader;

        protected bool _isReady;

        protected override void Start()
        {
            base.Start();

            // Loading starts only from state None, so a loader already loading or loaded is not
            // subscribed twice.
            if(_loader.State == BridaFen.MVP.ResourceLoader.Messages.LoadState.None)
            {
                _loader.Subscribe(OnResourceLoaded);
                _loader.Load();
            }

        }

		void OnResourceLoaded(Object prefab)
		{
			if(prefab == null)
			{
				return;
			}

			LoadAll();
        }

        protected override void OnModelUpdate(DailyBonusCampaignModel model)
        {
            if(_model == null)
            {
                return;
            }

            if(_model.BonusCampaign == null)
            {
                return;
            }

            LoadAll();

        }

       
		void LoadAll()
		{
            if(!_loader.IsLoaded)
            {
                return;
            }

            if(_model == null)
            {
                return;
            }

            if(_model.IsEmpty)
            {
                return;
            }

            _loader.ClearContent();

            var masterData = BridaFen.Common.SuperNovaModelManager.Instance.Get<MasterData>();
            List<DailyBonusReward> rewards = masterData.GetDailyCampaignRewardById(_model.BonusCampaign.CampaignId);

            // Positions start at 1, so the first reward in the master data list is given index 1.
            int index = 1;
            foreach (var reward in rewards)
            {
                InstantiateDailyReward(reward, index);
                index++; 
            }

        }

        void InstantiateDailyReward (DailyBonusReward reward, int index)
        {
            if(reward == null)
            {
                return;
            }

            var go = _loader.InstantiateResource(true);
            var model = go.GetComponent<BonusRewardModel>();

            if(model != null)
            {
                model.SetModel(reward, index);
                model.name = string.Format("[{0}]", reward.Id);
            }

            var linkModel = go.GetComponent<ProductLinkModel>();
            if(linkModel != null)
            {
                linkModel.SetModel(model.Reward.ProductEnumType, model.Reward.ProductId);
            }

            // OnFinishLoad runs once per reward, so _isReady turns true after the first entry is
            // built.
            OnFinishLoad();
        }

        protected virtual void OnFinishLoad()
        {
            _isReady = true;
        }
    }
}
