/*
 * Per-slot model holding a selected flag and an action button; SquadElementView and
 * SquadElementRobotListView redraw from it.
 */
using UnityEngine;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Presentation.Common.Animation;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class SquadElementModel : MonoEventModel<SquadElementModel>
	{
		#region Fields

		[SerializeField]
		bool _selected;

		[SerializeField]
		Button _actionButton;
		#endregion Fields

		#region Properties

		/// <summary>
		/// Reports never empty, whatever the flag holds.
		/// </summary>
		public override bool IsEmpty { get { return false; } }

		public bool Selected { get { return _selected; }
			set { 
				// Every assignment raises the event, even when the value is unchanged, so clearing
				// all slots redraws each one.
				_selected = value;
				RaiseEvent (this);
			} 
		}

		public Button Button{ 
			get {
				return _actionButton;
			}
		}
		#endregion Properties
	}
}
