using System;
using BridaFen.Robocon.Domain.Battle.ATB;
using System.Collections.Generic;

using UnityEngine;

using BridaFen.Robocon.Domain.Battle.FX;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
	/// <summary>
	/// Represents a pilot-skill of a particular <see cref="BridaFen.Robocon.Domain.Battle.IBattleParticipant"/>.
	/// Unlike a robot-skill, a pilot-skill cannot be triggered manually and targets units to their respective sides,
	/// with an exception of skills which target self. In the latter case a pilot-skill might target units which are not on
	/// current participant's side.
	/// </summary>
	public class PilotSkill : SkillBase<PilotSkillModel>, IPilotSkill
	{
		#region ISkill
	
		private int _probabilityIndex;
		#region Constructor
		public PilotSkill()
		{
		}
	
		/// <summary>
		/// Rejects target/activation combinations that pilot skills do not support, so a bad model
		/// fails at construction.
		/// </summary>
		public PilotSkill(ISkillEffectFactory skillEffectFactory, ParticipantRef participant, PilotSkillModel model) : base(skillEffectFactory, participant, model)
		{
			// Starts at -1 so the first GetNextProbability call returns entry 0.
			this._probabilityIndex = -1;
	
			switch (TargetType)
			{
				case SkillTargetType.Ally:
				case SkillTargetType.AreaAllies:
				case SkillTargetType.AreaEnemies:
					throw new NotSupportedException(string.Format("Unsupported target type for pilot skill: {0}", TargetType));
				case SkillTargetType.Self:
				case SkillTargetType.AllAllies:
				case SkillTargetType.AllEnemies:
					switch (this.ActivationType)
					{
						case SkillActivationType.TargetPreAttacking:
						case SkillActivationType.TargetPostAttacking:
						case SkillActivationType.TargetPreAttacked:
						case SkillActivationType.TargetPostAttacked:
							throw new NotSupportedException(string.Format("Unsupported activation/target type combination for pilot skill: {0}/{1}", TargetType, this.ActivationType));
					}
					break;
				case SkillTargetType.Enemy:
					switch (this.ActivationType)
					{
						case SkillActivationType.Passive:
						case SkillActivationType.TurnBegan:
						case SkillActivationType.TurnEnded:
						case SkillActivationType.TargetPreAttacking:
						case SkillActivationType.TargetPostAttacking:
						case SkillActivationType.TargetPreAttacked:
						case SkillActivationType.TargetPostAttacked:
						case SkillActivationType.Death:
							throw new NotSupportedException(string.Format("Unsupported activation/target type combination for pilot skill: {0}/{1}", TargetType, this.ActivationType));
					}
					break;
			}
		}
		#endregion
		#region Props
		/// <summary>
	/// Gets a value which determines when the skill should be triggered sparking chain of skill/skill-effect events.
	/// For instance, <see cref="BridaFen.Robocon.Domain.Battle.Skills.SkillActivationType.TargetPostMoving"/> tells the
	/// skill-manager that once a unit will perform a move action it needs to re-validate all existing skills against
	/// predefined skill-rules:
	/// <see cref="BridaFen.Robocon.Domain.Battle.Skills.ISkillRuleManager.TriggerPostMoving"/>.
	/// </summary>
		public override SkillActivationType ActivationType
		{
			get { return this.Model.activationType; }
		}
		
	

		/// <summary>
		/// -1 means no range limit; only Self and Nearby target types have a fixed reach.
		/// </summary>
		public override int Range
		{
			get 
			{ 
				switch (this.TargetType)
				{
					case SkillTargetType.Self: return 0;
					case SkillTargetType.NearbyAllies:
					case SkillTargetType.NearbyEnemies:
						return 1;
					default: return -1;
				}
	
			}
		}
		
		public override bool IsBlocking
		{
			get { return true; }
		}

		
		#endregion
		#endregion
	
		#region IPilotSkill
		/// <summary>
		/// Gets a value which determines who will cause the skill to build up its 'activation count'. Refer to <see cref="ActivationLimit"/>.
		/// </summary>
		public SkillTargetType ActivationSourceType
		{
			get { return this.TargetType; }
		}

		/// <summary>
		/// Gets a value which designate a maximum number of counts this skills is allowed to accumulate.
		/// Once a limit is reached, skill becomes invisible in the battle, and is no longer triggered.
		/// </summary>
		/// <returns>
		/// 0 - there's no limit set for this skill
		/// > 0 - maximum amount of triggers this skill can accumulate        
		/// </returns>
		public int ActivationLimit
		{
			get { return this.Model.activationLimit; }

		}
		
		/// <summary>
		/// Gets a value tells how many times the skill was activated in a particular battle.
		/// </summary>
		public int ActivationCount
		{
			get;
			private set;
		}
		#endregion
		#region Methods
		public override bool CheckIsReady(IBattleSimulation simulation)
		{
			// An ActivationLimit of 0 means unlimited; otherwise the skill stops being ready once
			// the count reaches the limit.
			if (this.ActivationLimit > 0 && this.ActivationCount >= this.ActivationLimit)
				return false;
			
			IBattleParticipant participant = simulation.GetParticipant(this.Participant);
			if (participant == null)
				return false;
	
			// A dead unit can still fire a Death-activated skill.
			return !participant.IsDead || this.ActivationType == SkillActivationType.Death;
		}
		#endregion
		#region Events handlers
		protected override void OnTriggeredPrimitive(ParticipantRef primaryTarget, CellPatternTransform transform, IEnumerable<ParticipantRef> targets)
		{
			++this.ActivationCount;
		}
		#endregion
		#region Methods
		/// <summary>
		/// Cycles through the model's probabilities; with [0.2, 0.5], calls return 0.2, 0.5, 0.2,
		/// and so on. Returns 0 when no list is set or the list is empty.
		/// </summary>
		public float GetNextProbability()
		{
			if (this.Model.probabilities == null || this.Model.probabilities.Length == 0)
				return 0f;
			
			this._probabilityIndex = (this._probabilityIndex + 1) % this.Model.probabilities.Length;
			return (float)this.Model.probabilities[this._probabilityIndex];
		}
		#endregion
	}
}
