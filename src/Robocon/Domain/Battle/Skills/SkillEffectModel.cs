/*
 * Holds one skill effect's id, type, FX settings and named arguments. The arguments are parsed
 * from a "name: value, name: value" string into a dictionary whose names ignore case. The
 * dictionary-based constructor writes its entries into that same text form and reparses it, so
 * every path stores values as strings. The FX suffix constants name the phases the effect classes
 * play. ToString with a format looks a named parameter up at the stored level and renders it as an
 * integer, a fixed-point number or a percentage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
	[Serializable]
	public class SkillEffectModel : IEnumerable, IFormattable
	{
		public const String APPLY_FX = "_apply";
		public const String LOOP_FX = "_loop";
		public const String TICK_FX = "_tick";
		public const String FAIL_FX = "_fail";
		public const String REFRESH_FX = "_refresh";
		public const String REMOVE_FX = "_remove";
		public const String DISCARD_FX = "_discard";
		public const String COUNTER_FX = "_counter";

		public readonly int id;
		public readonly SkillEffectType type;
		public string fxPreset;
		public float? fxTimeout;
		public readonly IDictionary<string, string> args;
		/// <summary>
		/// Kept only so that formatted output can resolve level-dependent parameters.
		/// </summary>
		private int level;

		public SkillEffectModel(SkillEffect master, int level) : this(master.Id, (SkillEffectType) master.Type, master.Arguments, level, master.FxPreset)
		{
		}

		public SkillEffectModel(int id, SkillEffectType type, string args, int level, string fxPreset) : this(id, type)
		{
			this.type = type;
			// Example: " atk: 1.5, dur:3 ," trims to "atk: 1.5, dur:3", splits into "atk: 1.5" and
			// " dur:3", and each piece then loses its edge colons and spaces.
			var properties = (!String.IsNullOrEmpty(args)
				? args.Trim(new[] {',', ' '}).Split(new[] {','})
				: new string[0])
				.Select(s => s.Trim(new[] {':', ' '}))
				.ToArray();
			foreach (var property in properties)
			{
				var colonIndex = property.IndexOf(':');
				// Entries with no colon, or with nothing before it, are skipped.
				if (colonIndex < 1)
					continue;
				var name = property.Substring(0, colonIndex).Trim();
				var value = colonIndex < property.Length - 1 ? property.Substring(colonIndex + 1).Trim() : null;
				// Dictionary.Add throws on a repeated name, and because the comparer ignores case,
				// "Atk" and "atk" collide.
				this.args.Add(name, value);
			}
			this.level = level;
			this.fxPreset = fxPreset;
		}

		public SkillEffectModel(int id, SkillEffectType type)
		{
			this.id = id;
			this.type = type;
			args = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// Produces text such as "atk: 1.5, " using the invariant culture; the trailing ", " is
		/// removed by the string parser.
		/// </summary>
		public SkillEffectModel(int id, SkillEffectType type, IDictionary<string, object> args, int level, string fxPreset) :
			this(id, type, args.Aggregate(new StringBuilder(), (sb, arg) => sb.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1}, ", arg.Key, arg.Value)).ToString(), level, fxPreset)
		{
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return args.GetEnumerator();
		}

		/// <summary>
		/// Supports collection-initializer syntax; the value is stored as its invariant-culture text.
		/// </summary>
		public void Add(string argName, object argValue)
		{
			args.Add(argName, Convert.ToString(argValue, CultureInfo.InvariantCulture));
		}

		private enum FormatComponents
		{
			Parameter,
			Type,
			Count
		}

		/// <summary>
		/// The format must be "name.kind", for example "atk.i"; any other number of dot-separated
		/// parts yields an empty string.
		/// </summary>
		public string ToString(string format, IFormatProvider formatProvider)
		{
			if (format == null)
				return ToString();
			var formatComponents = format.Split('.');
			if (formatComponents.Length != (int) FormatComponents.Count)
				return String.Empty;
			var parameter = formatComponents[(int) FormatComponents.Parameter];
			var type = formatComponents[(int) FormatComponents.Type].ToCharArray()[0];
			float value = 0;
			int intValue = 0;
			switch (type)
			{
				case 'i':
					if (!Internal.SkillEffectBase.Factory.GetParameter(level, this, parameter, ref value))
						return String.Empty;
					// Math.Round rounds halves to even by default, so 2.5 prints as 2 and 3.5 as
					// 4.
					intValue = (int) Math.Round(value);
					return String.Format("{0:D}", intValue);
				
				case 'f':
					if (!Internal.SkillEffectBase.Factory.GetParameter(level, this, parameter, ref value))
						return String.Empty;
					return String.Format("{0:F2}", value);
				
				case 'p':
					if (!Internal.SkillEffectBase.Factory.GetParameter(level, this, parameter, ref value))
						return String.Empty;
					// With "p", a stored 0.25 is shown as 25 with a percent sign, formatted by the
					// current culture.
					return String.Format("{0:P}", value);
				
				default:
					return String.Empty;
			}
		}
	}
}
