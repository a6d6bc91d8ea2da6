/*
 * Holds a target colour and writes it to all listed graphics only when UpdateColor is called.
 * Nothing runs per frame, so setting TargetColor alone leaves the graphics unchanged until
 * UpdateColor runs.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common.Animation
{
    public class GraphicColorController : MonoBehaviour
    {
        [SerializeField] List<Graphic> _graphics;
        [SerializeField] public Color _color;

        public void UpdateColor()
        {
            for (int i = 0; i < _graphics.Count; i++)
            {
                _graphics[i].color = _color;
            }
        }

        public Color TargetColor
        {
            get
            {
                return _color;
            }

            set
            {
                _color = value;
            }
        }

        /// <summary>
        /// Context-menu helper that creates the list if unset, clears it and refills it from
        /// FindComponentsBottom.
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
