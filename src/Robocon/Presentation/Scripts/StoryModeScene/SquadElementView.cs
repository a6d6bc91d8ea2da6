/*
 * Passes the slot's Selected flag to its pulse animation parameter, so the slot chosen to receive
 * the next robot or AI is the one animated.
 */
using UnityEngine;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Presentation.Common.Animation;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class SquadElementView : MonoEventView<SquadElementModel>
	{
		#region Fields
		[SerializeField]
		GameObject glow;
		#endregion Fields

		#region Events
		[SerializeField]
		AnimationParameterSetter _pulse;

		protected override void OnModelUpdate (SquadElementModel model)
		{
			_pulse.SetBoolParameter (model.Selected);
		}

		#endregion Events
	}
}
