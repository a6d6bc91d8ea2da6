/*
 * Shows a grade section as enabled or disabled. Disabled puts a cover over the section, hides the
 * parts button, and makes the colour button both disabled and non-interactable. Enabled reverses
 * all four. The last state is stored so UpdateView can apply it again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.RobotDetailScene
{
	public class RobotGradeEnableView : MonoBehaviour
	{
		[SerializeField] private GameObject _viewCover;
		[SerializeField] private Button _partsButton;
		[SerializeField] private Button _colorButton;

		private bool _enableState;
		
		public void SetEnableState(bool enable)
		{
			_enableState = enable;
			if (_enableState)
			{
				SwitchToEnableView();
			}
			else
			{
				SwitchToDisableView();
			}
		}

		/// <summary>
		/// Applies the stored state again. Before any SetEnableState call the flag is false, so
		/// this shows the disabled view.
		/// </summary>
		[ContextMenu("View-Update")]
		public void UpdateView()
		{
			SetEnableState(_enableState);
		}

		[ContextMenu("View-Enable")]
		private void SwitchToEnableView()
		{
			_viewCover.SetActive(false);
			_partsButton.gameObject.SetActive(true);
			_colorButton.enabled = true;
			_colorButton.interactable = true;
		}

		[ContextMenu("View-Disable")]
		private void SwitchToDisableView()
		{
			_viewCover.SetActive(true);
			_partsButton.gameObject.SetActive(false);
			_colorButton.enabled = false;
			_colorButton.interactable = false;
		}
	}
}
