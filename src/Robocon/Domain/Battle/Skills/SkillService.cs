using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Concurrency;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.Skills.Internal;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
	/// <summary>
	/// Runs skills in the live battle: each trigger becomes a TriggerSkillOperation run on the
	/// service's concurrency context, with SkillBegan before and SkillEnded after it. A robot skill
	/// spends its gauge cost when it is triggered.
	/// </summary>
	public class SkillService : ISkillService
	{
		private readonly IConcurrencyContext _concurrencyContext;
		private readonly IProjectileFactory _projectileFactory;
		private readonly float _animationSafeTimeout;
		private readonly float _animationMaxTimeout;
		private readonly List<TriggerSkillOperation> _operations;
		private IBattleSimulation _simulation;

		public bool isVerbose;

		public SkillService(IConcurrencyContext concurrencyContext, IProjectileFactory projectileFactory, float animationSafeTimeout, float animationMaxTimeout)
		{
			if (concurrencyContext == null)
				throw new ArgumentNullException("concurrencyContext");
			if (projectileFactory == null)
				throw new ArgumentNullException("projectileFactory");

			_concurrencyContext = concurrencyContext;
			_projectileFactory = projectileFactory;
			_animationSafeTimeout = animationSafeTimeout;
			_animationMaxTimeout = animationMaxTimeout;
			_operations = new List<TriggerSkillOperation>();
		}

		public event Action<ISkill, IEnumerable<IBattleParticipant>> SkillBegan;

		public event Action<ISkill, IEnumerable<IBattleParticipant>> SkillEnded;

		public event Action<ISkill, ParticipantRef> PreSkillTriggered;

		public event Action<ISkill, ParticipantRef> PostSkillTriggered;

		/// <summary>
		/// The battle is made with the service, so it is given afterwards.
		/// </summary>
		public void Setup(IBattleSimulation simulation)
		{
			_simulation = simulation;
		}

		/// <summary>
		/// A skill can be triggered when it is ready and its user is known. A stunned robot uses
		/// none of its robot skills, and a silenced one only its attack; pilot skills are not
		/// held back.
		/// </summary>
		public bool CanTrigger(ISkill skill)
		{
			if (skill == null || _simulation == null)
				return false;

			var participant = _simulation.GetParticipant(skill.Participant);
			if (participant == null)
				return false;

			if (!skill.CheckIsReady(_simulation))
				return false;

			if (skill is IRobotSkill)
			{
				if (SkillEffectChecker.IsStunned(participant))
					return false;
				if (skill.Type != SkillType.Attack && SkillEffectChecker.IsSilenced(participant))
					return false;
			}

			return true;
		}

		public void TriggerSkill(ISkill skill, ParticipantRef primaryTarget, CellPatternTransform transform, IEnumerable<ParticipantRef> targets, Action callback = null)
		{
			if (skill == null)
				throw new ArgumentNullException("skill");
			if (_simulation == null)
				throw new InvalidOperationException("The skill service is not set up!");

			var targetArray = targets.ToArray();
			var source = _simulation.GetParticipant(skill.Participant);

			var robotSkill = skill as IRobotSkill;
			if (source != null && robotSkill != null && robotSkill.Gauge > 0)
				source.SkillGauge = Math.Max(0, source.SkillGauge - robotSkill.Gauge);

			skill.OnTriggered(primaryTarget, transform, targetArray);

			TriggerSkillOperation operation;
			try
			{
				operation = new TriggerSkillOperation(_simulation, _projectileFactory, _animationSafeTimeout, _animationMaxTimeout, skill, targetArray, RaisePreSkillTriggered, RaisePostSkillTriggered);
			}
			catch (Exception)
			{
				callback?.Invoke();
				throw;
			}

			var affected = operation.Targets.ToArray();
			_operations.Add(operation);
			RaiseSkillBegan(skill, affected);

			_concurrencyContext.StartCoroutine(operation, (error) =>
			{
				_operations.Remove(operation);
				RaiseSkillEnded(skill, affected);
				callback?.Invoke();
			});
		}

		/// <summary>
		/// Every running skill stops at its next step and reports its end.
		/// </summary>
		public void CancelAll()
		{
			foreach (var operation in _operations.ToArray())
				operation.Cancel();
		}

		private void RaiseSkillBegan(ISkill skill, IEnumerable<IBattleParticipant> targets)
		{
			try
			{
				SkillBegan?.Invoke(skill, targets);
			}
			catch (Exception) { }
		}

		private void RaiseSkillEnded(ISkill skill, IEnumerable<IBattleParticipant> targets)
		{
			try
			{
				SkillEnded?.Invoke(skill, targets);
			}
			catch (Exception) { }
		}

		private void RaisePreSkillTriggered(ISkill skill, ParticipantRef target)
		{
			PreSkillTriggered?.Invoke(skill, target);
		}

		private void RaisePostSkillTriggered(ISkill skill, ParticipantRef target)
		{
			PostSkillTriggered?.Invoke(skill, target);
		}
	}
}
