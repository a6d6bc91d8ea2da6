/*
 * Loops an alpha curve over time and writes its value into the alpha of every listed graphic each
 * frame, keeping their RGB.
 */
using UnityEngine;
using UnityEngine.UI;

using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common.Animation
{
	public class GraphicAlphaColorAnimation : MonoBehaviour
	{
		[SerializeField] Graphic[] _graphics;
		[SerializeField] AnimationCurve _alphaCurve;

		float _currentTime;
		float _evaluatedAlpha;

		void Update()
		{
			// Time wraps at the last key's time; e.g. with the last key at 2, time 1.9 plus 0.2
			// gives 0.1.
			_currentTime = (_currentTime + Time.deltaTime) % _alphaCurve.keys[_alphaCurve.length - 1].time;

			_evaluatedAlpha = _alphaCurve.Evaluate(_currentTime);

			UpdateAlpha();
		}

		void UpdateAlpha()
		{
			for (int i = 0; i < _graphics.Length; i++)
			{
				Color copy = _graphics[i].color;
				_graphics[i].color = new Color(copy.r, copy.g, copy.b, _evaluatedAlpha);
			}
		}
	}
}
