/*
 * Shows one GameObject per pilot skill slot: the entry at array index i is active only when the
 * pilot's Skills contains the key for i + 1 written as a string.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class CompletePilotSkillsView : BaseCompletePilotView
    {
        public CompletePilotSkillsView(): base()
        {
        }

        protected override void OnAllChecked(CompletePilotModel model)
        {
            Domain.Model.CompletePilot pilot = model.Pilot;


            // Skill keys are one-based strings, so index 0 checks "1" and index 2 checks "3"; null
            // array entries are skipped, and a null pilot or Skills hides every slot.
            for (int i = 0; i < _skillViews.Length; i++)
            {
                if (_skillViews[i] == null) continue;
                string index = (i + 1).ToString();
                GameObject skillState = _skillViews[i];
                if (pilot != null && pilot.Skills != null && pilot.Skills.ContainsKey(index))
                {
                    skillState.gameObject.SetActive(true);
                }
                else
                {
                    skillState.gameObject.SetActive(false);
                }
            }
        }

        [SerializeField]
        private GameObject[] _skillViews;
    }
}
