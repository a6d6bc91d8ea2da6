/*
 * Passes when the on-screen GamerPilotModel has a skill in the slot named by Param, that skill has
 * a next level, and the loaded gamer's cash is at least that level's cost.
 */
namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
	using BridaFen.Robocon.Presentation.Common;
	using BridaFen.Common;
	using BridaFen.Robocon.Domain.Model;
	using ThriftMasterData;

	public class EnoughCashForPilotSkillLevelUpCondition : BaseTutorialCondition<GamerPilotModel>
	{
		private GamerPilotSkill _selectedModel;
		private string _slot;

		public EnoughCashForPilotSkillLevelUpCondition(TutorialCondition model)
		{
			this.SetModel(model);

			if (model == null)
				return;

			if (string.IsNullOrEmpty(_model.Param))
				return;

			// Param is kept as raw text. It must exactly equal a slot key's ToString output, with
			// no trimming or bracket removal.
			_slot = _model.Param;
		}

		public override ConditionType Type
		{
			get { return ConditionType.EnoughCashForPilotSkillLevelUp; }
		}

		public override bool IsConditionMet()
		{
			if(!GetObject())
				return false;

			if(_object.IsEmpty)
				return false;

			// The component and the slot are both fetched again on every call, so _selectedModel
			// follows whichever pilot is currently displayed.
			if(!GetSelectedModel())
				return false;

			if(_selectedModel.NextSkillLevel == null)
				return false;

			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			if(gamer == null)
				return false;

			return gamer.Cash >= _selectedModel.NextSkillLevel.Cost;
		}

		/// <summary>
		/// Matches slot keys by their ToString text against Param, looked up again on each check.
		/// </summary>
		private bool GetSelectedModel()
		{
			// Reset first so a failed match leaves no skill from an earlier check.
			_selectedModel = null;
			var skillsDictionary = _object.GamerPilot.Skills;

			foreach (var key in skillsDictionary.Keys)
			{
				if (string.Equals(key.ToString(), _slot))
				{
					_selectedModel = skillsDictionary[key];
					return true;
				}
			}

			return false;
		}
	}
}
