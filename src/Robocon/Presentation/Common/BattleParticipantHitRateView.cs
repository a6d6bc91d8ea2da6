/*
 * Shows the chance to hit for the board's current turn when its action is a skill trigger,
 * switching between a valid-target object and an unavailable-target object.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Presentation.Battle.ATB;
using BridaFen.Robocon.Presentation.Common;

namespace BridaFen.Robocon.Presentation.Common
{
	public class BattleParticipantHitRateView : BaseBoardView<Text> {

		[SerializeField] private GameObject _validTargetGO;
		[SerializeField] private GameObject _unavailableTargetGO;
		[SerializeField] private string _format = "{0:P}";

		protected override void OnAllChecked(BoardModel model)
		{
			var triggerTurnAction = model.CurrentTurn.currentAction as TriggerSkillTurnAction;
			// Any other action, or no action, counts as having no hit rate and leaves the text
			// unchanged.
			var hasValidHitRate = triggerTurnAction != null ;
			
			_validTargetGO.SetActive(hasValidHitRate);
			_unavailableTargetGO.SetActive(!hasValidHitRate);

			if (hasValidHitRate) {
				var attackSkill = triggerTurnAction.Skill;
				var attackSkillEffect = attackSkill.PrimarySkillEffectArchetype;
				// The default P format shows a fraction such as 0.85 as 85 percent with two
				// decimals.
				_uiComponent.text = string.Format(_format, attackSkillEffect.CalculateChanceToHit(model.Simulation, model.CurrentTurn.currentParticipant, model.CurrentTurn.currentTarget));
			}
		}
		
	}
}
