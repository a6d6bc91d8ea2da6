using System;
using BridaFen.Robocon.Domain.Battle.ATB;
using System.Collections.Generic;

using BridaFen.Robocon.Domain.Stats;
using UnityEngine;
using System.Linq;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
	/// <summary>
	/// Represents a robot skill. Robot skills are available to player(s) to be triggered manually during battle ,
	/// as opposed to pilot skills - which are react on particular circumstances in battle.
	/// </summary>
	public class RobotSkill : SkillBase<RobotSkillModel>, IRobotSkill
	{
		#region Constructor
		public RobotSkill()
		{
	
		}
	
		public RobotSkill(ISkillEffectFactory skillEffectFactory, ParticipantRef participant, RobotSkillModel model) : base(skillEffectFactory, participant, model)
		{
		}
		#endregion
	

		#region ISkill
		#region Props
		/// <summary>
		/// Gets a value which determines when the skill should be triggered sparking chain of skill/skill-effect events.
		/// For instance, with <see cref="BridaFen.Robocon.Domain.Battle.Skills.SkillActivationType.Passive"/> the skill gets
		/// activated immediately once the skill was added to skill-manager, and following skill/skill-effect relation, which
		/// in this case is a many to many, affects a particular unit(s) which satisfy the skill's target condition. The
		/// opposite of this kind of relation is <see cref="BridaFen.Robocon.Domain.Battle.Skills.SkillActivationType.TurnBegan"/>:
		/// skill isn't activated until player-turn begins, and kicks-off the sequence of skill/skill-effect relations.
		/// </summary>
		public override SkillActivationType ActivationType
		{
			get { return SkillActivationType.Manual; }
		}

		/// <summary>
		/// Animation prefab to play when casting
		/// </summary>
		public override string Animation
		{
			get { return this.Model.animation; }
		}

		public override int? AnimationVariant
		{
			get { return this.Model.animationVariant; }
		}

		public override bool? UseRandomVariant
		{
			get { return this.Model.useRandomVariant; }
		}
	
		/// <summary>
		/// Gets a range within which the skill is also affective. For instance, if the skill has a range of '0', it only affects
		/// the unit(s) within the skill was activated. If range is greater then '0', it affects units within the range, relatively
		/// to the unit(s) skill was activated.
		/// </summary>
		public override int Range
		{
			get { return this.Model.range; }
		}

		public override EffectPattern EffectPattern
		{
			get { return this.Model.effectPattern; }
		}
	
		/// <summary>
		/// Gets a value with an url to an asset which represents skill's icon displayed in the skill UI.
		/// </summary>
		public string HexagonIcon
		{
			get { return this.Model.hexIcon; }
		}
	
		/// <summary>
		/// Gets a 'true' or 'false' value which determines whether skill's hexagon icon should be rotated.
		/// </summary>
		public bool RotateIcon
		{
			get { return this.Model.rotateIcon; }
		}
	
		/// <summary>
		/// Gets a value which tells amount of gauge that unit has to accumulate in order to activate the skill.
		/// Gauge accumulation rules are described in the battle's skill-rule-manager.
		/// </summary>
		public int Gauge
		{
			get { return this.Model.gauge; }
		}
		#endregion
		#region Methods
		/// <summary>
		/// Ready only when the unit is alive and its skill gauge has reached the skill's cost.
		/// </summary>
		public override bool CheckIsReady(IBattleSimulation simulation)
		{
			IBattleParticipant participant = simulation.GetParticipant(this.Participant);
			if (participant == null || participant.IsDead)
				return false;
	
			return participant.SkillGauge >= this.Gauge;
		}
	
		public override bool CheckIsComboAttack(IBattleSimulation simulation, ParticipantRef target)
		{
			return this.Type == SkillType.Attack && simulation.DamageCalculator.CheckComboAttackEligible(simulation, this.Participant, target);
		}
	
		/// <summary>
		/// A radius of -1 covers the whole grid; Nearby types use the unit's Mobility stat as the
		/// radius. Teams are compared through the effective team ID.
		/// </summary>
		public IEnumerable<ParticipantRef> GetPrimaryTargets(IBattleSimulation simulation)
		{
			CellCoordinates participantCell = simulation.Grid.GetCell(this.Participant);
			IBattleParticipant participant = simulation.GetParticipant(this.Participant);
			int effectiveTeamId = SkillEffectChecker.GetEffectiveTeamID(this.Participant, simulation);
	
			switch (this.TargetType)
			{
				case SkillTargetType.Self:
					return new[] {this.Participant};
	
				case SkillTargetType.NearbyAllies:
					// Assumes the participant's stats are robot stats; the cast throws otherwise.
					return simulation.Grid.GetParticipantsAround(participantCell, ((IRobotStats)participant.Stats).Mobility).Where(p => p != this.Participant && p.teamId == effectiveTeamId);
	
				case SkillTargetType.AllAllies:
					// Unlike the other ally types, AllAllies also includes the caster.
					return simulation.Grid.GetParticipantsAround(participantCell, -1).Where(p => p.teamId == effectiveTeamId);
	
				case SkillTargetType.Ally:
				case SkillTargetType.AreaAllies:
					return simulation.Grid.GetParticipantsAround(participantCell, -1).Where(p => p != this.Participant && p.teamId == effectiveTeamId);
	
				case SkillTargetType.NearbyEnemies:
					return simulation.Grid.GetParticipantsAround(participantCell, ((IRobotStats)participant.Stats).Mobility).Where(p => p != this.Participant && p.teamId != effectiveTeamId);
	
				case SkillTargetType.Enemy:
				case SkillTargetType.AreaEnemies:
				case SkillTargetType.AllEnemies:
					return simulation.Grid.GetParticipantsAround(participantCell, -1).Where(p => p != this.Participant && p.teamId != effectiveTeamId);
			}

			// Target types not listed here return null rather than an empty sequence.
			return null;
		}

		#endregion
		#endregion
	}
}
