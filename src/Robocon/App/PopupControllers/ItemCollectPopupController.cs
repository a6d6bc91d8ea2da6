/*
 * Fills a reward-collected popup from whichever model object the popup was given. Initialize tests
 * the runtime type of _modelData against each supported kind in turn, and the first match picks
 * which serialized view model receives it. Each branch also switches between the normal view
 * objects and the core-module view objects, and builds a Product from the kind and id for the
 * shared product model. A core module may come directly or as an assignment; an assignment is
 * resolved through master data and the player's robots before it is displayed.
 */
using UnityEngine;
using BridaFen.Common;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.MVP.Popups.Base;
using ThriftMasterData;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Model.Const;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class ItemCollectPopupController : BasePopupController<Thrift.Protocol.TBase>
	{
		[SerializeField] private ItemModel _item;
		[SerializeField] private RobotModuleModel _bodyPart;
		[SerializeField] private RobotBodyModel _robot;
        [SerializeField] private CoreSubModuleModel _CoreSubModule;
        [SerializeField] private CoreModuleModel _CoreModule;
        [SerializeField] private PilotModuleModel _pilotModule;
        [SerializeField] private AIChipModuleModel _aiChipModule;
        [SerializeField] private AIModel _aiChip;
        /// <summary>
        /// These objects are shown for every kind except core modules, and _CoreModuleView holds
        /// their counterparts. ActivateNormalView always sets the two arrays to opposite states.
        /// </summary>
        [SerializeField] private GameObject[] _normalView;
        [SerializeField] private GameObject[] _CoreModuleView;
        [SerializeField] private ProductModel _productModel;

        public override void Initialize()
		{
			if (_modelData is Robot)
			{
				var data = _modelData as Robot;
                this.ActivateNormalView(true);
                this.UpdateProductModel(new Presentation.Common.Product(ProductType.Robot, data.Id));
                this._robot.SetModel(data);
			}
			else if (_modelData is PilotModule)
			{
				var data = _modelData as PilotModule;
                this.ActivateNormalView(true);
                this.UpdateProductModel(new Presentation.Common.Product(ProductType.PilotModule, data.Id));
                this._pilotModule.SetModel(data);
			}
			else if (_modelData is CoreModule || _modelData is CoreModuleAssignment)
			{
				// Exactly one of cma and data is non-null here. For an assignment, data is looked
				// up in master data by the assignment's CoreModule id, so the display uses the
				// master record.
				var cma = _modelData as CoreModuleAssignment;
				CoreModule data = _modelData as CoreModule;
				if (cma != null) 
				{
					MasterData master = SuperNovaModelManager.Instance.Get<MasterData>();
					data = master.CoreModule[cma.CoreModule];
				}
                this.ActivateNormalView(false);
				// This guard covers only the product update; SetModel below still receives data
				// even when it is null.
				if (data != null)
				{
					UpdateProductModel(new Presentation.Common.Product(ProductType.CoreModule, data.Id));
				}
				// This stays null for a plain CoreModule. For an assignment it is the player's
				// robot with the assignment's FamilyId.
				GamerRobot gamerRobot = null;
				if (cma != null)
				{
					Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer> ();
					gamerRobot = gamer.GamerRobotForFamilyId(cma.FamilyId);
				}
                this._CoreModule.SetModel(data,gamerRobot);
			}
			else if (_modelData is Item)
			{
				var data = _modelData as Item;
                this.ActivateNormalView(true);
                this.UpdateProductModel(new Presentation.Common.Product(ProductType.Item, data.Id));
                this._item.SetModel(data);
			}
			else if (_modelData is RobotModule)
			{
				var data = _modelData as RobotModule;
                this.ActivateNormalView(true);
                this.UpdateProductModel(new Presentation.Common.Product(ProductType.RobotModule, data.Id));
                this._bodyPart.SetModel(data);
			}
            else if (_modelData is CoreSubmodule)
            {
                var data = _modelData as CoreSubmodule;
                this.ActivateNormalView(true);
                this.UpdateProductModel(new Presentation.Common.Product(ProductType.CoreSubmodule, data.Id));
                this._CoreSubModule.SetModel(data);
            }
            else if (_modelData is AIChipModule)
            {
                var data = _modelData as AIChipModule;
                this.ActivateNormalView(true);
                this.UpdateProductModel(new Presentation.Common.Product(ProductType.AIChipModule, data.Id));
                this._aiChipModule.SetModel(data);
            }
            else if (_modelData is AIChip)
            {
                var data = _modelData as AIChip;
                this.ActivateNormalView(true);
                this.UpdateProductModel(new Presentation.Common.Product(ProductType.AI, data.Id));
                this._aiChip.SetModel(data);
            }

        }

        /// <summary>
        /// false hides the normal objects and shows the core-module objects; true does the reverse.
        /// </summary>
        private void ActivateNormalView(bool normal)
        {
            ActivateArray(_normalView, normal);
            ActivateArray(_CoreModuleView, !normal);
        }

        /// <summary>
        /// A null array is ignored and null entries are skipped, so a partly wired prefab does not
        /// throw.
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

        /// <summary>
        /// Does nothing when no product model is wired.
        /// </summary>
        private void UpdateProductModel(Presentation.Common.Product product)
        {
            if (_productModel != null)
            {
                _productModel.SetModel(product);
            }
        }
	}
}
