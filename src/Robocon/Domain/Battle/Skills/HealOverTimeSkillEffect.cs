/*
 * Heals the target by a fraction of its Hp stat once per turn for as long as the effect lasts. The
 * factory reads the duration and the "HpPct" value for the skill level. Applying and each later
 * tick both go through TickHeal. TickHeal stores the turn it last ran on, so a second call in the
 * same turn only runs the callback. A target whose heals are blocked still uses up that turn's
 * tick.
 */
using System;
using BridaFen.Robocon.Domain.Battle.Skills.Internal;


namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public class HealOverTimeSkillEffect : DurationSkillEffectBase
	{
		readonly float _healPercentage;

		public float LastTickedTurn { get; private set; }


		public HealOverTimeSkillEffect( ISkill skill, SkillEffectModel model, int duration, float healPercentage )
			: base( skill, model, duration )
		{
			_healPercentage = healPercentage;
			// Starts at -1 so the first TickHeal always heals, unless LastTurnNumber is itself -1.
			this.LastTickedTurn = -1f;
		}


		HealOverTimeSkillEffect( HealOverTimeSkillEffect other )
			: base( other )
		{
			_healPercentage = other._healPercentage;
			this.LastTickedTurn = other.LastTickedTurn;
		}


		public override object Clone()
		{
			return new HealOverTimeSkillEffect( this );
		}

		
		override protected bool ApplyPrimitive( Action callback )
		{
			TickHeal( "_apply", callback );
			return true;
		}


		override protected void TickPrimitive()
		{
			TickHeal( "_tick" );
		}


		public void TickHeal( string fx, Action callback = null )
		{
			// Stops a second heal in one turn, for example when apply and a tick land in the same
			// turn; the callback still fires so the caller's flow continues.
			if ( LastTickedTurn == Source.Turn.LastTurnNumber )
			{
				if ( callback != null ) callback();
				return;
			}

			// This is recorded before the block check, so a blocked heal still counts as this
			// turn's tick.
			LastTickedTurn = Source.Turn.LastTurnNumber;

			if ( SkillEffectChecker.IsHealBlocked( Target ) )
			{
				if ( callback != null ) callback();
				return;
			}

			// The cast truncates the result. Example: an Hp of 200 at 0.15 heals 30, while an Hp
			// of 150 at 0.005 (0.75) heals 0.
			Target.ReceiveHeal( (int)( Target.Stats.Hp * _healPercentage ) );
			PlayFX( fx, Target, callback );
		}


		public override float CalculateChanceToHit( IBattleSimulation simulation, IBattleParticipant source, IBattleParticipant target )
		{
			// This effect cannot miss; it reports a certain hit whatever the source or target.
			return 1f;
		}


		public new class Factory : ISkillEffectFactoryMethod
		{
			public ISkillEffect Create( ISkill skill, int level, SkillEffectModel model )
			{
				if ( model.type != SkillEffectType.HealOverTime ) throw new InvalidOperationException( "Invalid type!" );

				int duration = DurationSkillEffectBase.Factory.GetDuration( level, model, 0 );

				var healPercentage = 0f;
				if ( !SkillEffectBase.Factory.GetParameter( level, model, "HpPct", ref healPercentage ) )
				{
					healPercentage = 0.0f;
				}

				var frequency = 1f;
				if ( !SkillEffectBase.Factory.GetParameter( level, model, "frequency", ref frequency ) )
				{
					frequency = 1.0f;
				}

				return new HealOverTimeSkillEffect( skill, model, duration, healPercentage );
			}
		}
	}
}
