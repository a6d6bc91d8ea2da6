/*
 * Shows one hexagon icon for the selected attack or skill action of the current turn. Each update
 * first returns any shown icon to the skill hex factory. It then builds a new icon only if a turn
 * is being planned rather than executed, a factory was set through SetHexIconFactory, and the
 * action triggers a skill without the Transport effect. The icon is named by the acting
 * participant's skill, placed at the source cell and optionally rotated toward the primary
 * target's cell. The name is kept so the same icon can be returned on the next update.
 */
using System;
using BridaFen.Robocon.Presentation.Battle;
using BridaFen.Robocon.Presentation.Battle.ATB;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.MVP.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    public class BoardActionIcons3DView : SingleEventView<BoardModel>
    {
        /// <summary>
        /// Binds the view to the model (the board loader sets it when it builds the board).
        /// </summary>
        public void SetModel(BoardModel model)
        {
            Model = model;
        }

        [SerializeField]
        private GameObject _hexIconInstance;

        [SerializeField]
        private GameObjectAssetBundleAutomaticLoader _prefabAutomaticInstantiator;

        private string hexIconName;

        private ISkillHexIconFactory _skillHexFactory;

        protected override void OnAllChecked(BoardModel model)
        {
            DeactivateIcons();

            if (model.CurrentTurn == null)
                return;

            if (model.ExecutingActionTurn)
                return;

            if (_skillHexFactory == null)
                return;

            var turnAction = model.CurrentTurn.currentAction;
            if (!(turnAction is TriggerSkillTurnAction triggerSkillTurnAction))
                return;

            // Any skill whose effect mask includes the Transport flag gets no icon.
            if ((triggerSkillTurnAction.Skill.SkillEffectMask & SkillEffectFlags.Transport) != 0)
                return;

            var sourcePosition = triggerSkillTurnAction.Transform.translation;
            var targetPosition = model.Grid.GetCell(triggerSkillTurnAction.PrimaryTarget);

            var sourceCellPosition = model.Grid.GetCellPosition(sourcePosition, model.CellSize);
            var targetCellPosition = model.Grid.GetCellPosition(targetPosition, model.CellSize);

            IRobotSkill skill = null;

            // The skill is taken from the source participant according to the action type; any
            // other type leaves it null, and no icon is made.
            switch (triggerSkillTurnAction.Type)
            {
                case TurnActionType.Attack:
                    skill = Model.GetParticipant(triggerSkillTurnAction.Source).AttackSkill;
                    break;
                case TurnActionType.NormalSkill:
                    skill = Model.GetParticipant(triggerSkillTurnAction.Source).NormalSkill;
                    break;
                case TurnActionType.SuperSkill:
                    skill = Model.GetParticipant(triggerSkillTurnAction.Source).SuperSkill;
                    break;
            }

            if (skill == null)
                return;

            hexIconName = skill.HexagonIcon;
            // With RotateIcon set, the icon faces from the source cell to the target cell; for
            // example, a target straight along +x of the source turns it to face +x. Otherwise it
            // keeps the identity rotation.
            var rotation = skill.RotateIcon ? Quaternion.LookRotation(targetCellPosition - sourceCellPosition) : Quaternion.identity;
            _hexIconInstance = _skillHexFactory.Create(hexIconName, sourceCellPosition, rotation);

            if (_hexIconInstance == null)
                return;

            _hexIconInstance.SetActive(true);
        }

        public void SetHexIconFactory(ISkillHexIconFactory skillHexFactory)
        {
            _skillHexFactory = skillHexFactory;
        }

        private void DeactivateIcons()
        {
            // There is nothing to return until an icon has been created under a non-empty name.
            if (_hexIconInstance == null || string.IsNullOrEmpty(hexIconName))
                return;

            if (_skillHexFactory != null)
            {
                _skillHexFactory.Return(hexIconName,_hexIconInstance);
            }
            _hexIconInstance.SetActive(false);
            _hexIconInstance = null;
        }
    }
}
