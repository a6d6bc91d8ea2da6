/*
 * Builds skill objects for a participant from skill models, giving each one the shared effect
 * factory. Pilot models must be of type PilotSkill. Robot models accept Attack, NormalSkill and
 * SuperSkill. Any other type throws InvalidOperationException.
 */
#pragma warning disable 1591
using System;


namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public class SkillFactory : ISkillFactory
	{
		private readonly ISkillEffectFactory _skillEffectFactory;


		public SkillFactory( ISkillEffectFactory skillEffectFactory )
		{
			// A null factory fails here at construction rather than later, when a skill builds its
			// effects.
			if ( skillEffectFactory == null ) throw new ArgumentNullException( "skillEffectFactory" );
			_skillEffectFactory = skillEffectFactory;
		}


		public IPilotSkill Create( ParticipantRef participant, PilotSkillModel model )
		{
			switch ( model.type )
			{
				case SkillType.PilotSkill:
					return new PilotSkill( _skillEffectFactory, participant, model );

				default:
					throw new InvalidOperationException( $"Unsupported skill type: {model.type}" );
			}
		}


		public IRobotSkill Create( ParticipantRef participant, RobotSkillModel model )
		{
			switch ( model.type )
			{
				case SkillType.Attack:
				case SkillType.NormalSkill:
				case SkillType.SuperSkill:
					return new RobotSkill( _skillEffectFactory, participant, model );

				default:
					throw new InvalidOperationException( $"Unsupported skill type: {model.type}" );
			}
		}
	}
#pragma warning restore 1591
}
