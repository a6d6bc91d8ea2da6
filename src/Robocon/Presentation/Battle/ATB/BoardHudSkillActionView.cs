/*
 * Shows the skill behind this button's action type for the participant whose turn it is. For
 * normal and super skills, the participant's domain skill id is looked up in master data; other
 * action types, or a missing domain skill, fall back to the robot's skill slot. The resulting data
 * feeds the skill, core version and participant sub-models and the blocked overlay. The container
 * is enlarged when the current action matches this button, and the animation object is shown while
 * the turn already holds an action of this type.
 */
using BridaFen.Robocon.Domain.Battle;
using ThriftMasterData;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    public class BoardHudSkillActionView : BoardHudActionView
    {
		[SerializeField] private GameObject _skillBlockedGO;

		[SerializeField]
		private Presentation.Common.RobotSkillModel _robotSkillModel;

		[SerializeField]
		private CoreVersionModel _coreVersionModel;

		[SerializeField]
		private BattleParticipantModel _participantModel;

		[SerializeField]
		private GameObject _skillContainer;
			
		[SerializeField]
		private Vector3 _activeScale;

        [SerializeField]
        private GameObject _skillActiveAnimationGO;

		/// <summary>
		/// Kept between refreshes, so a null robot leaves the previous skill data in place and it
		/// is pushed to the sub-models again.
		/// </summary>
		private ThriftMasterData.RobotSkill _robotSkillData;

		protected override void OnAllChecked(BoardModel model)
		{
			base.OnAllChecked(model);

			ConfigureSkillIcon(model.CurrentTurn.currentParticipant);

            if (model.CurrentTurn.currentAction != null && model.CurrentTurn.currentAction.Type == actionButtonType)
            {
                _skillContainer.transform.localScale = _activeScale;
            }
            else
            {
                _skillContainer.transform.localScale = Vector3.one;
            }

            if (_skillActiveAnimationGO != null)
            {
                _skillActiveAnimationGO.SetActive(model.CurrentTurn.actions.ContainsKey(actionButtonType));
            }
		}

		private void ConfigureSkillIcon(IBattleParticipant participant)
		{
			var domainSkill = GetRobotSkillDomain(participant, actionButtonType);
			if(domainSkill != null)
			{
				ThriftMasterData.RobotSkill skillData;
				// If the id is missing from master data, the method returns before touching any
				// sub-model, and the previous display stays as it was.
				if(SuperNovaModelManager.Instance.Get<MasterData>().RobotSkill.TryGetValue(domainSkill.Id, out skillData))
				{
					_robotSkillData = skillData;
				} 
				else return; // discard configuring
				
			}
			else
			{
				if(participant.Robot != null)
					_robotSkillData = participant.Robot.GetSkill(GetRobotSkillIndex(actionButtonType));
			}

			if(_coreVersionModel != null && _robotSkillData != null) {
				_coreVersionModel.SetModel(_robotSkillData.RequiredCoreVersion);
			}

			if(_robotSkillModel != null) {
				_robotSkillModel.SetModel(_robotSkillData, domainSkill != null ? domainSkill.Level : 0);
			}

			if(_participantModel != null) {
				_participantModel.SetModel(participant);
			}

			if(_skillBlockedGO != null && _robotSkillData != null) {
				// The overlay shows when the participant's OS version is below the skill's
				// requirement; for example, version 2 against a requirement of 3 blocks the skill.
				_skillBlockedGO.SetActive(participant.OsVersion < _robotSkillData.ReqCoreVer);
			}
		}
			

		/// <summary>
		/// ConfigureSkillIcon only consults this slot index when the participant has no domain
		/// skill for the action type.
		/// </summary>
		private static int GetRobotSkillIndex(TurnActionType actionType)
		{
			switch(actionType)
			{
			case TurnActionType.NormalSkill:
				return 1;
			case TurnActionType.SuperSkill:
				return 2;
			default:
				return 0; 
			}
		}

		private static IRobotSkill GetRobotSkillDomain(IBattleParticipant participant, TurnActionType actionType)
		{
			switch(actionType)
			{
			case TurnActionType.NormalSkill:
				return participant.NormalSkill;
			case TurnActionType.SuperSkill:
				return participant.SuperSkill;
			default:
				return null; 
			}
		}
    }
}
