/*
 * Shows or hides a set of panels following the robot model's check. On success, the first
 * CanvasGroup found in each panel or its children is made fully opaque and the panels are
 * activated. On failure, those CanvasGroups turn transparent at once and the panels are
 * deactivated at the end of the frame by a coroutine.
 */
using System.Collections;
using BridaFen.MVP.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotComponentsView : BaseGamerRobotView
    {
        #region BaseGamerRobotView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            for (int i = 0; i < this.panels.Length; i++)
            {
                var canvasGroup = this.panels[i].GetComponentInChildren<CanvasGroup>();
                if (canvasGroup != null)
                {
                    // Undoes the alpha 0 left by a failed check; without this, reactivated panels
                    // would stay invisible.
                    canvasGroup.alpha = 1f;
                }
            }
            GameObjectUtility.SetActive(this.panels, true);
        }

        protected override void OnModelNotChecked(GamerRobotModel model)
        {

            for (int i = 0; i < this.panels.Length; i++)
            {
                var canvasGroup = this.panels[i].GetComponentInChildren<CanvasGroup>();
                if (canvasGroup != null)
                {
                    canvasGroup.alpha = 0f;
                }
            }
            
            // Deactivation waits for the end of the current frame; until then the panels stay
            // active but invisible through alpha 0.
            this.StartCoroutine(this.Off());
            
        }
        
        private IEnumerator Off()
        {
            yield return new WaitForEndOfFrame();
            GameObjectUtility.SetActive(this.panels, false);
        }

        #endregion

        [SerializeField]
        private GameObject[] panels;
    }
}
