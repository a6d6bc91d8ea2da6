/*
 * Writes a fixed alpha onto a list of graphics every frame, leaving their RGB intact, so changing
 * the field changes them on the next frame.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using BridaFen.MVP.Common;


namespace BridaFen.Robocon.Presentation.Common.Animation
{
	public class GraphicAlphaController : MonoBehaviour
	{
		[SerializeField] List<Graphic> _graphics;
		[SerializeField] public float _alpha;

		void Update()
		{
			UpdateAlpha();
		}

		void UpdateAlpha()
		{
			for (int i = 0; i < _graphics.Count; i++)
			{
				Color copy = _graphics[i].color;
				_graphics[i].color = new Color(copy.r, copy.g, copy.b, _alpha);
			}
		}

		/// <summary>
		/// Context-menu helper that creates the list if needed and refills it with the results of
		/// ComponentUtility.FindComponentsBottom for this component.
		/// </summary>
		[ContextMenu("Assign All Graphics")]
		void AssignAllGraphics()
		{
			if (_graphics == null)
			{
				_graphics = new List<Graphic>();
			}

			List<Graphic> foundList = ComponentUtility.FindComponentsBottom<Graphic>(this);
			_graphics.Clear();
			_graphics.AddRange(foundList);
		}
	}
}
