/*
 * Switches a panel between an overview layout and a detail layout. Each switch shows one list of
 * objects, hides the other, and recolours every listed text with that mode's colour.
 */
using System.Collections.Generic;
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.RobotDetailScene
{
	public class RobotDetailOverviewView : MonoBehaviour {
		[SerializeField] private List<GameObject> _detailVewList;
		[SerializeField] private List<GameObject> _overviewVewList;
		[SerializeField] private List<Text> _textList;
		[SerializeField] private Color _detailColor;
		[SerializeField] private Color _overviewColor;
		private bool _overviewMode;


		/// <summary>
		/// The flag starts false and nothing sets a mode at startup, so the first call switches to
		/// overview mode. Until then the layout is whatever the objects were set to in the editor.
		/// </summary>
		public void OnToggleView() {
			SetOverviewMode(!_overviewMode);
		}

		private void SetOverviewMode(bool enable) {
			GameObjectUtility.SetActive(_overviewVewList, enable);
			GameObjectUtility.SetActive(_detailVewList, !enable);
			if (enable) {
				ChangeColor(_textList, _overviewColor);
			}
			else {
				ChangeColor(_textList, _detailColor);
			}
			
			_overviewMode = enable;
		}

		private void ChangeColor(List<Text> text, Color newColor) {

			for (int i = 0; i < text.Count; i++) {
				text[i].color = newColor;
			}
			
		}
	}
}
