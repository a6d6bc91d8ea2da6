/*
 * Shows a pilot skill detail popup. The pilot and the skill go to their view models, which are
 * searched for below this component when not assigned, and the upgrade panel is shown only when
 * the data allows upgrading. Missing data, a missing pilot or a missing skill logs an error and
 * returns before any view or the panel is touched.
 */
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.SkillDetailPopup;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class GamerPilotSkillDetailPopupController : BasePopupController<GamerPilotSkillDetailDataModel>
    {
        [SerializeField]
        GamerPilotModel _pilotModel;

        [SerializeField]
        GamerPilotSkillModel _skillModel;

        [SerializeField]
        GameObject _upgradePanel;

        public override void Initialize()
        {
            // These lookups run before the data checks, so they happen even when the data turns
            // out to be missing.
            if (_pilotModel == null)
            {
                _pilotModel = ComponentUtility.FindComponentBottom<GamerPilotModel>(this);
            }

            if (_skillModel == null)
            {
                _skillModel = ComponentUtility.FindComponentBottom<GamerPilotSkillModel>(this);
            }

            if (_modelData == null)
            {
                Debug.LogError("No data model given");
                return;
            }

            if (_modelData.Pilot == null)
            {
                Debug.LogError("Null Gamer Pilot");
                return;
            }

            if (_modelData.Skill == null)
            {
                Debug.LogError("Null Skill");
                return;
            }

            _upgradePanel.SetActive(_modelData.CanUpgrade);
            _pilotModel.SetModel(_modelData.Pilot);
            _skillModel.SetModel(_modelData.Skill);
        }
    }
}
