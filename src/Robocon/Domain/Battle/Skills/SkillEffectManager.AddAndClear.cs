using System;
using System.Linq;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public partial class SkillEffectManager
	{
		/// <summary>
		/// Puts a clone of the archetype on the participant. An active effect that counters it
		/// makes it countered. Otherwise it takes off the active effects it counters, then: it
		/// refreshes the active effect it equals when it does not stack; it is discarded when an
		/// active effect like it is at least as strong, or replaces the weaker one; and else it is
		/// applied, which fails when its Apply refuses it.
		/// </summary>
		public void Add(IBattleParticipant source, ISkillEffect item, HitInfo hitInfo, Action callback = null)
		{
			var effect = CreateEffect(item, source);

			var counteredBy = ActiveEffects.FirstOrDefault(e => e.Counters(effect));
			if (counteredBy != null)
			{
				CounterSkillEffect(effect, hitInfo, callback);
				return;
			}

			RemoveAll(e => !e.IsExpired && effect.Counters(e));

			if (!effect.IsStackable)
			{
				var previous = ActiveEffects.FirstOrDefault(e => e.Equals(effect));
				if (previous != null)
				{
					RefreshSkillEffect(previous, effect, callback);
					return;
				}
			}

			var similar = ActiveEffects.FirstOrDefault(e => e.Equivals(effect));
			if (similar != null)
			{
				if (similar.CompareTo(effect) >= 0)
				{
					DiscardSkillEffect(effect, similar, hitInfo, callback);
					return;
				}
				Remove(similar);
			}

			ApplySkillEffect(effect, hitInfo, callback);
		}

		/// <summary>
		/// Takes every effect off, as on death or teardown; each is removed as by Remove.
		/// </summary>
		public void Clear()
		{
			if (_activeOperations != null)
				_activeOperations.Clear();

			if (_effects == null)
				return;

			RemoveAll(null);
		}

		private void CounterSkillEffect(ISkillEffect item, HitInfo hitInfo, Action callback)
		{
			try
			{
				item.Counter(hitInfo, () =>
				{
					try
					{
						SkillEffectCountered(item);
					}
					catch (Exception) { }

					try
					{
						callback?.Invoke();
					}
					catch (Exception) { }

					DisposeEffect(item);
				});
			}
			catch
			{
				DisposeEffect(item);
				throw;
			}
		}
	}
}
