using System;
using BridaFen.Robocon.Domain.Battle.Skills;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI.Internal
{
	/// <summary>
	/// Manages projections of battles so they can be used by an AI to make informed decisions.
	/// </summary>
	/// <remarks>
	/// <para>Projections are cloned and may eventually diverge from the state of the true game.</para>
	/// </remarks>
	public class ProjectionPool
	{
		//
		// Fields
		private readonly ISkillEffectPool _skillEffectPool;
		private readonly int _maxIterations;

		//
		// Properties

		/// <summary>
		/// Gets the base simulation the projections are based on.
		/// </summary>
		public IBattleSimulation BaseSimulation { get; private set; }

		/// <summary>
		/// The constructor.
		/// </summary>
		public ProjectionPool(IBattleSimulation baseSimulation, ISkillEffectPool skillEffectPool, int maxIterations = 0)
		{
			if (baseSimulation == null)
				throw new ArgumentNullException("baseSimulation");

			if (skillEffectPool == null)
				throw new ArgumentNullException("skillEffectPool");

			BaseSimulation = baseSimulation;
			_skillEffectPool = skillEffectPool;
			_maxIterations = maxIterations;
		}

		/// <summary>
		/// Get a projection
		/// </summary>
		/// <param name="action">Turn action to be executed on the projection.</param>
		/// <returns>A newly created projection with the action executed on it.</returns>
		public IBattleSimulation Get(ITurnAction action)
		{
			BattleProjection projection = null;
			projection = new BattleProjection(BaseSimulation, _skillEffectPool);
			// A null executor means the action finished immediately.
			var actionExecutor = action.Execute(projection);
			if (actionExecutor != null)
			{
				var iteration = 0;
				var hasMore = false;
				while (hasMore = actionExecutor.MoveNext())
				{
					// A limit of zero or less means no cap; otherwise stopping at the cap with
					// steps left raises a timeout, e.g. a cap of 3 fails when the executor still
					// has a fourth step.
					if (++iteration >= _maxIterations && _maxIterations > 0)
						break;
				}
				if (hasMore)
					throw new TimeoutException(string.Format("Unable to project turn action: {0}", action));
			}
			return projection;
		}

		/// <summary>
		/// Return a projection that is done with.
		/// </summary>
		public void Return(IBattleSimulation projection)
		{
			// Only projections from this pool can be returned; they are disposed rather than
			// reused.
			if (projection as BattleProjection == null)
				throw new InvalidOperationException("Projection has to be a BattleProjection!");
			
			var battleProjection = (BattleProjection)projection;
			battleProjection.Dispose();
		}
	}
}
