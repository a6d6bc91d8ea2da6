/*
 * Shows a detail popup for one of several master-data or player models. Initialize checks the
 * runtime type of _modelData branch by branch and hands the object to the matching serialized view
 * model; the first match wins. Unlike the collect popup, it does not toggle view groups or set a
 * product model; each kind simply has its own target.
 */
using UnityEngine;
using BridaFen.Common;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.MVP.Popups.Base;
using ThriftMasterData;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class ItemDetailPopupController : BasePopupController<Thrift.Protocol.TBase>
    {
        [SerializeField] private ItemModel _item;
        [SerializeField] private RobotModuleModel _bodyPart;
        [SerializeField] private RobotBodyModel _robot;
        [SerializeField] private CoreModuleModel _CoreModule;
        [SerializeField] private CoreSubModuleModel _CoresubModeule;
        [SerializeField] private ASCStoreItemModel _ASCStoreItemModel;
        [SerializeField] private ASCModel _ASCModel;
        [SerializeField] private PilotModel _pilotModel;
        [SerializeField] private PilotModuleModel _pilotModuleModel;

        public override void Initialize()
        {
            if (_modelData is Robot)
            {
                var data = _modelData as Robot;
                this._robot.SetModel(data);
            }
            else if (_modelData is Pilot)
            {
                var data = _modelData as Pilot;
                this._pilotModel.SetModel(data);
            }
            else if (_modelData is CoreModule)
            {
                var data = _modelData as CoreModule;
                // A bare master-data core module is shown with no player robot attached.
                this._CoreModule.SetModel(data, null);
            }
            else if (_modelData is Item)
            {
                var data = _modelData as Item;
                this._item.SetModel(data);
            }
            else if (_modelData is RobotModule)
            {
                var data = _modelData as RobotModule;
                this._bodyPart.SetModel(data);
            }
            else if (_modelData is PilotModule)
            {
                var data = _modelData as PilotModule;
                this._pilotModuleModel.SetModel(data);
            }
            else if (_modelData is CoreSubmodule)
            {
                var data = _modelData as CoreSubmodule;
                this._CoresubModeule.SetModel(data);
            }
			else if (_modelData is CoreModule || _modelData is CoreModuleAssignment)
			{
				var cma = _modelData as CoreModuleAssignment;
				CoreModule data = _modelData as CoreModule;

				if (cma != null) 
				{
					MasterData master = SuperNovaModelManager.Instance.Get<MasterData> ();
					data = master.CoreModule [cma.CoreModule];
				}

				GamerRobot gamerRobot = null;
				if (cma != null)
				{
					Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer> ();
					gamerRobot = gamer.GamerRobotForFamilyId (cma.FamilyId);
				}
				this._CoreModule.SetModel (data, gamerRobot);
				}


            else if (_modelData is ASCStoreItem)
            {
                var data = _modelData as ASCStoreItem;
                this._ASCStoreItemModel.SetModel(data);
            }
            else if (_modelData is ASC)
            {
                var data = _modelData as ASC;
                this._ASCModel.SetModel(data);
            }
        }

        /// <summary>
        /// Sets every non-null object in the array active or inactive. A null array is ignored.
        /// </summary>
        private void ActivateArray(GameObject[] array, bool active)
        {
            if (array == null)
            {
                return;
            }
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] == null)
                {
                    continue;
                }
                array[i].SetActive(active);
            }
        }
    }
}
