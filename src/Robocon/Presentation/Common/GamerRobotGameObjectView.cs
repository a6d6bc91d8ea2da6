/*
 * Activates every GameObject in the inspector list when the robot model passes its check, and
 * deactivates them all when it fails.
 */
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotGameObjectView : BaseGamerRobotView
    {
        protected override void OnAllChecked(GamerRobotModel model)
        {
            if (_gameObjects != null)
            {
                foreach (var g in _gameObjects)
                {
                    g.SetActive(true);
                }
            }
        }

        protected override void OnModelNotChecked(GamerRobotModel model)
        {
            if (_gameObjects != null)
            {
                foreach (var g in _gameObjects)
                {
                    g.SetActive(false);
                }
            }
        }

        /// <summary>
        /// May be left unassigned; both handlers test the array for null before looping, so nothing
        /// happens in that case.
        /// </summary>
        [SerializeField]
        private GameObject[] _gameObjects;
    }
}
