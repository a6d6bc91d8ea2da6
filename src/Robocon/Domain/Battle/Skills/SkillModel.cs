/*
 * Describes a skill at one level and is built from master data. It also formats text placeholders
 * with skill values. Setup looks up each of the master skill's effect ids in the master data
 * table, builds an effect model for the level and picks the primary effect. ToString(format)
 * returns the skill or owner name, or handles a four-part dotted format. That format reads one
 * parameter of one effect and prints it as integer, two-decimal or percent text. Any other format
 * gives an empty string.
 */
using System;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Battle.Skills.Internal;
using ThriftMasterData;
using UnityEngine;
using Math = System.Math;


namespace BridaFen.Robocon.Domain.Battle.Skills
{
	[Serializable]
	public abstract class SkillModel : IFormattable
	{
		public const string CHARGE_FX = "_charge";
		public const string CASTER_FX = "_caster";

		/// <summary>
		/// These index a split format such as "x.0.dmgPct.p": part 0 is ignored, part 1 is the
		/// effect index, part 2 the parameter name and part 3 the type letter. Count, which is 4,
		/// is the only number of parts that gets formatted.
		/// </summary>
		enum FormatComponents
		{
			Unused = 0,
			Effect = 1,
			Parameter = 2,
			Type = 3,

			Count
		}
		
		/// <summary>
		/// Stays -1 until something assigns it; Setup does not change it.
		/// </summary>
		public int				id					= -1;
		public int				level;
		public SkillType		type;
		public string			name;
		public SkillEffectModel[] skillEffects;

		// Conditional parameters
		public SkillTargetType				targetType;
		public ProjectileType				projectileType;
		public string						projectilePrefab;
		public string						projectileFXPreset;
		public string						fxPreset;
		public bool							isIntangible;
		public string						ownerName;

		public bool							isDodgeable;
		public bool							isCounterable;
		public SkillEffectModel				primaryEffect;
		public float?						fxTimeout;


		public SkillModel()
		{
			// Set to an empty array rather than null, so formatting finds no effects and returns
			// empty text.
			skillEffects = new SkillEffectModel[0];
		}


		public SkillModel( Skill master, int level )
			: this()
		{
			Setup( master, level );
		}


		protected void Setup( Skill master, int level )
		{
			var mdl = SuperNovaModelManager.Instance.Get<MasterData>();
			name = master.Name;

			this.level = level;
			skillEffects = new SkillEffectModel[master.SkillEffects.Count];
			for ( int i = 0; i < master.SkillEffects.Count; i++ )
			{
				skillEffects[i] = new SkillEffectModel( mdl.SkillEffect[master.SkillEffects[i]], level );
			}
			// Without a primaryEffect in the master data, the first effect is used, which needs at
			// least one listed effect. Setup does not set type, targetType, isDodgeable,
			// isCounterable, ownerName or fxTimeout.
			primaryEffect = !master.__isset.primaryEffect ? skillEffects[0] : skillEffects[master.PrimaryEffect];

			projectileType			= (ProjectileType)master.ProjectileType;
			projectilePrefab		= master.ProjectilePrefab;
			projectileFXPreset		= master.ProjectileFxPreset;
			isIntangible			= master.IsIntangible;
			fxPreset				= master.FxPreset;
		}


		//For debug print.
		public override string ToString()
		{
			return $"{this.name} ({this.id}) level {this.level} ";
		}


		public string ToString( string format, IFormatProvider formatProvider )
		{
			// A null format falls back to the debug text.
			if ( format == null ) return ToString();
			if ( format.Equals( "skillName" ) ) return this.name;
			// Both owner formats return the same ownerName field.
			if( format.Equals( "robotName" ) || format.Equals( "pilotName" ) ) return this.ownerName;

			var splitFormat = format.Split( '.' );

			var componentCount = splitFormat.Length;
			switch ( (FormatComponents)componentCount )
			{
				case FormatComponents.Count:
				{
					// int.Parse throws on a non-numeric index, as in "x.a.hp.i".
					var effectIndex = int.Parse( splitFormat[(int)FormatComponents.Effect] );
					var effectParameterName = splitFormat[(int)FormatComponents.Parameter];
					// Only the first letter counts, so "pct" acts as 'p'; an empty last part
					// throws.
					var effectFormatType = splitFormat[(int)FormatComponents.Type].ToCharArray()[0];

					if ( effectIndex < 0 || effectIndex >= skillEffects.Length ) return string.Empty;
					var effect = skillEffects[effectIndex];

					float value = 0f;
					int intValue = 0;
					switch ( effectFormatType )
					{
						case 'i':
							if ( !SkillEffectBase.Factory.GetParameter( level, effect, effectParameterName, ref value ) ) return string.Empty;
							// Math.Round rounds halves to even by default, so 2.5 prints 2 and 3.5
							// prints 4.
							intValue = (int)Math.Round( value );
							return string.Format( "{0:D}", intValue );

						case 'f':
							if ( !SkillEffectBase.Factory.GetParameter( level, effect, effectParameterName, ref value ) ) return string.Empty;
							return string.Format( "{0:F2}", value );

						case 'p':
							if ( !SkillEffectBase.Factory.GetParameter( level, effect, effectParameterName, ref value ) ) return string.Empty;
							// The P specifier multiplies by 100, so 0.25 prints as 25 percent in
							// the current culture's pattern.
							return string.Format( "{0:P}", value );
					}
				}
				// An unknown type letter leaves the switch and falls through to the empty result.
				break;
			}

			return string.Empty;
		}
	}
}
