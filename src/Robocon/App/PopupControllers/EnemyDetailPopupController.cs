/*
 * Shows the enemy robots of a stage. Each CompleteRobot in the array gets its own view from the
 * prefab instantiator, filled with that robot. A missing array or instantiator logs a warning and
 * leaves the popup empty, and when instantiation returns null that robot is simply skipped.
 */
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class EnemyDetailPopupController : 
        BasePopupController<CompleteRobot[]>
    {

        [SerializeField]
        PrefabInstantiator _instantiator;

        public override void Initialize()
        {
            if (_modelData == null)
            {
                Debug.LogWarningFormat("Stage is null");
                return;
            }

            if (_instantiator == null)
            {
                Debug.LogWarningFormat("Instantiator is null");
                return;
            }

            foreach (CompleteRobot robot in _modelData)
            {

                CompleteRobotModel model = _instantiator.InstantiateResource<CompleteRobotModel>();
                if (model != null)
                {
                    model.SetModel(robot);
                }
            }
        }
    }
}
