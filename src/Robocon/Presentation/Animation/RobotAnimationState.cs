/*
 * Animator state behaviour that records whether its state is playing and raises Entered or Exited
 * with its configured state type, so listeners can react to transitions without polling the
 * Animator.
 */
using UnityEngine;
using System;
using System.Runtime.CompilerServices;

using BridaFen.Robocon.Domain.Battle;

namespace BridaFen.Robocon.Presentation.Animation
{
	public class RobotAnimationState:StateMachineBehaviour
	{

		[SerializeField] AnimationStateType _state;

		public event Action<AnimationStateType> Entered;
		public event Action<AnimationStateType> Exited;

		public bool IsActive
		{
			get;
			private set;
		}

		public AnimationStateType State { get { return _state; } }


		public override void OnStateEnter(Animator animator,AnimatorStateInfo animatorStateInfo,int layerIndex)
		{
			// IsActive changes before the event fires, so handlers already see the new value.
			IsActive = true;

			if (null != Entered)
			{
				Entered(_state);
			}
		}

		public override void OnStateExit(Animator animator,AnimatorStateInfo animatorStateInfo,int layerIndex)
		{
			IsActive = false;

			if (null != Exited)
			{
				Exited(_state);
			}
		}
	}
}
