/*
 * Pushes a target in a neighbouring cell straight away from the source, by up to a set number of
 * cells. If the target ends on a pit and is not flying, or is stunned, it dies. Applying first
 * rolls the probability. It then takes the direction from the two grid cells and finds the
 * furthest reachable cell with FindKnockbackDestination. The target moves on the grid at once. If
 * it has a locomotion component, a slide plays along a two-cell path. The pit check in
 * PitDeathCallbackWrapper runs after the slide ends, or at once without a slide, and then runs the
 * caller's callback.
 */
using System;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.Skills.Internal;
using BridaFen.Robocon.Domain.Stats;
using UnityEngine;


namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public class KnockbackSkillEffect : ProbabilitySkillEffectBase
	{
		readonly float _distance;


		/// <summary>
		/// Chains to the full constructor with zero minimum probability, zero success level and
		/// zero max level.
		/// </summary>
		public KnockbackSkillEffect( ISkill skill, SkillEffectModel model, int distance )
			: this( skill, model, 0f, 0f, 0, distance )
		{
		}


		public KnockbackSkillEffect( ISkill skill, SkillEffectModel model, float minProbability, float successLevel, int maxLevel, int distance )
			: base( skill, model, minProbability, successLevel, maxLevel )
		{
			_distance = distance;
		}


		KnockbackSkillEffect( KnockbackSkillEffect other )
			: base( other )
		{
			_distance = other._distance;
		}


		public override object Clone()
		{
			return new KnockbackSkillEffect( this );
		}


		override protected bool ApplyPrimitive( Action callback )
		{
			if ( !CheckProbability() ) return false;

			var locomotion = Target.GetComponent<IATBLocomotionComponent>();
			var souceCoordinates = Simulation.Grid.GetCell( Source.GetRef() );
			var targetCoordinates = Simulation.Grid.GetCell( Target.GetRef() );
			// This is the target cell minus the source cell, which serves as the step direction
			// for the push.
			var direction = targetCoordinates - souceCoordinates;

			// Only targets in a neighbouring cell are pushed. A difference of 2 in row or column
			// returns false before the grid changes.
			if( direction.Column > 1 || direction.Column < -1 || direction.Row > 1 || direction.Row < -1 ) return false;

			var destination = FindKnockbackDestination( targetCoordinates, direction, (int)_distance );
			
			var coordinates     = new[] { targetCoordinates, destination };
			// The path holds only the start and end cells, so the slide goes straight to the
			// destination even when it falls short of the full distance.
			var path            = new GridPath( 0, coordinates );

			// The grid is updated before the animation, so the pit check in the callback reads the
			// target's new cell.
			Simulation.Grid.RelocateParticipant( Target.GetRef(), destination );
			Expire();
			
			PlayFX( "_apply", Target );

			if ( locomotion != null )
			{
				locomotion.Slide( path, 8f , () => PitDeathCallbackWrapper( callback ) );
			}
			else
			{
				PitDeathCallbackWrapper( callback );
			}

			return true;
		}


		public CellCoordinates FindKnockbackDestination( CellCoordinates knockbackTargetLocation, CellCoordinates direction,
			int distance )
		{
			var maxDestination = Simulation.Grid.GetCellAtDistance( knockbackTargetLocation,
				direction, distance );
			var path = Simulation.Grid.GetCellsInLineOfSight( knockbackTargetLocation, maxDestination );
			var destination = knockbackTargetLocation;
			var stepCounter = 0;

			// Each cell the line-of-sight query returns counts as one step, and the walk stops
			// after the given distance. Example: if the first cell is free and the second is
			// occupied, the destination is the first cell.
			foreach ( CellCoordinates cell in path )
			{
				stepCounter++;
				if ( stepCounter > distance )
				{
					break;
				}

				var type = Simulation.Grid.GetCellType( cell );
				// A pit that another participant holds ends the push before it, like a blocked
				// ordinary cell; any other pit becomes the destination, and stops any further
				// travel if it is not free.
				if ( type == CellType.Pit )
				{
					var occupant = Simulation.Grid.GetCellOccupant( cell );
					if ( occupant != ParticipantRef.Null && occupant != Target.GetRef() )
					{
						break;
					}

					destination = cell;
					if ( !Simulation.Grid.IsCellFree( cell, Target.GetRef() ) )
					{
						break;
					}
				}
				else
				{
					if ( !Simulation.Grid.IsCellFree( cell, Target.GetRef() ) )
					{
						break;
					}

					destination = cell;
				}
			}

			// This is still the starting cell when the first cell on the line is blocked, so the
			// target does not move.
			return destination;
		}


		/// <summary>
		/// Runs after the target arrives at its new cell. A stunned flier falls like a grounded
		/// target. The fatal hit deals damage equal to the Hp stat as HardDamageInfo, and the
		/// source is credited.
		/// </summary>
		void PitDeathCallbackWrapper( Action callback )
		{
			var cell     = Simulation.Grid.GetCell( Target.GetRef() );
			var cellType = Simulation.Grid.GetCellType( cell );

			if ( cellType == CellType.Pit )
			{
				var isFlying = Target.Stats.Flying;
				if ( !isFlying || SkillEffectChecker.IsStunned( Target ) )
				{
					IDamageInfo damage = new HardDamageInfo { Damage = Target.Stats.Hp, Target = Target, Source = Source };
					Target.ReceiveDamage( damage );
				}
			}

			// The callback runs whether or not the target died, so the skill sequence carries on.
			if ( callback != null ) callback();
		}


		override protected void RemovePrimitive()
		{
			PlayFX( "_remove", Target );
		}


		new public class Factory : ISkillEffectFactoryMethod
		{
			readonly int _maxLevel;


			public Factory( int maxLevel )
			{
				_maxLevel = maxLevel;
			}


			public ISkillEffect Create( ISkill skill, int level, SkillEffectModel model )
			{
				if ( model.type != SkillEffectType.Knockback ) throw new InvalidOperationException( "Invalid type!" );

				// The distance defaults to 1 cell when the model has no "distance" value for the
				// level.
				var distance = 1;
				if( !SkillEffectBase.Factory.GetParameter( level, model, "distance", ref distance ) )
				{
					distance = 1;
				}		

				var minProbability = ProbabilitySkillEffectBase.Factory.GetMinProbability( level, model, 1f );
				var successLevel = ProbabilitySkillEffectBase.Factory.GetSuccessLevel( level, model, _maxLevel );

				return new KnockbackSkillEffect( skill, model, minProbability, successLevel, _maxLevel, distance );
			}
		}
	}
}
