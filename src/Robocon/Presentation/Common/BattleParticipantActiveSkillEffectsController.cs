/*
 * Rebuilds a list of prefab instances, one for each active skill effect on the bound participant,
 * whenever the model is updated or raises ActiveEffectsChanged. Each rebuild clears the provider's
 * content and reads effects from the participant's ISkillEffectManager. It matches each effect by
 * Id against the MasterData SkillEffect table and binds both the live effect and its master row
 * into the new instance's models.
 */
using System.Collections.Generic;
using BridaFen.Common;
using BridaFen.Common.ObjectPool.Sync;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Battle.Skills;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    public class BattleParticipantActiveSkillEffectsController : MonoEventController<BattleParticipantModel>
    {
        [SerializeField]
        protected PrefabInstanceProvider _loader;

        /// <summary>
        /// A value of 0 or below shows every active effect; a value of 3, for example, asks the
        /// manager for only its three most recent effects.
        /// </summary>
        [SerializeField]
        [Tooltip("If greater than 0, will limit the number of effects to the most recent N")]
        private int _limitToMostRecentEffects = 0;

        protected override void Start()
        {
            base.Start();
            // The handler is subscribed only if a model is already assigned at Start, and
            // OnDestroy undoes that same subscription.
            if (_model != null)
            {
                _model.ActiveEffectsChanged += OnSkillEffectsChanged;
            }
        }

        private void OnDestroy()
        {
            if (_model != null)
            {
                _model.ActiveEffectsChanged -= OnSkillEffectsChanged;
            }
        }

        /// <summary>
        /// The passed list is ignored, and the rebuild reads the effects from the manager again.
        /// </summary>
        private void OnSkillEffectsChanged(IEnumerable<ISkillEffect> effects)
        {
            UpdateEffectsList();
        }

        protected override void OnModelUpdate(BattleParticipantModel model)
        {
            UpdateEffectsList();
        }

        private void UpdateEffectsList()
        {
            _loader.ClearContent();
            if (_model != null && _model.Participant != null)
            {
                var skillEffectManager = _model.Participant.GetComponent<ISkillEffectManager>();
                var masterData = BridaFen.Common.SuperNovaModelManager.Instance.Get<MasterData>();
                var effects =
                    _limitToMostRecentEffects > 0
                    ? skillEffectManager.GetMostRecentActiveEffects(_limitToMostRecentEffects)
                    : skillEffectManager.ActiveEffects
                ;
                foreach (var battleEffect in effects)
                {
                    SkillEffect effect;
                    // Effects with no master data row are skipped, so they produce no instance.
                    if (!masterData.SkillEffect.TryGetValue(battleEffect.Id, out effect))
                    {
                        continue;
                    }
                    InstantiateEffect(battleEffect, effect);
                }
            }
        }

        private void InstantiateEffect(ISkillEffect battleEffect, SkillEffect effect)
        {
            var go = _loader.InstantiateResource();

            // The level stays 0 when the prefab has no BattleSkillEffectModel, because the skill
            // level is only read alongside that model.
            var level = 0;
            var battleModel = ComponentUtility.FindComponentBottom<BattleSkillEffectModel>(go, true);
            if (battleModel != null)
            {
                battleModel.SetModel(battleEffect);
                level = battleEffect.Skill.Level;
            }

            var skillEffectModel = ComponentUtility.FindComponentBottom<SkillEffectModel>(go, true);
            if (skillEffectModel != null)
            {
                skillEffectModel.SetModel(effect, level);
            }
        }
    }
}
