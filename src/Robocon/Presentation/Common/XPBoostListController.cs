/*
 * Builds one prefab instance per XP boost item in master data and keeps each bound to the player
 * and the current robot. It listens to a GamerModel and a GamerRobotModel and refreshes on either
 * update and on enable. Instances are created only while the list is empty, so later refreshes
 * reuse them and only reassign models by position. Each instance gets its item, the player's owned
 * copy of it, and, when a robot is set, the robot models its button, use controller and rate view
 * need.
 */
using BridaFen.MVP.Common;
using BridaFen.MVP.ResourceLoader;
using ThriftMasterData;
using System.Collections.Generic;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common {
    public class XPBoostListController : MonoEventController<GamerModel, GamerRobotModel> {
        [SerializeField]
        private PrefabInstantiator _instantiator = null;

        [SerializeField]
        private GamerRobotModel _secondaryModel;

        /// <summary>
        /// Instances in creation order; the i-th entry is paired with the i-th XP boost item.
        /// </summary>
        private List<GameObject> _currentList = new List<GameObject>();

        protected override void OnModelUpdate(GamerModel gamer) {
            UpdateItems ();
        }

        protected override void OnModelUpdate(GamerRobotModel model) {
            UpdateItems ();
        }

        protected override void OnEnable() {
            base.OnEnable ();
            UpdateItems ();
        }

        private void UpdateItems() {
            //Load all items
            var masterData = BridaFen.Common.SuperNovaModelManager.Instance.Get<MasterData> ();
            var items = masterData.XPBoosts;

            // Content is cleared and rebuilt only on the first fill; afterwards, items added to or
            // removed from master data do not change how many instances exist.
            if (_currentList.Count <= 0) {
                _instantiator.ClearContent ();

                //Instantiate
                for(int i = 0; i < items.Count; i++) {
                    var instance = InstantiatePrefab(items[i] as Item);
                    if(instance != null)
                        _currentList.Add (instance);
                }
            }

            //Assign models
            for(int i = 0; i < Mathf.Min(items.Count, _currentList.Count); i++) {
                AssignModels (_currentList[i], items[i] as Item);
            }
        }

        private GameObject InstantiatePrefab(Item xpBoostItem) {
            if (_instantiator == null)
                return null;

            var instance = _instantiator.InstantiateResource ();
            if (instance == null)
                return null;

            return instance;
        }

        private void AssignModels(GameObject instance, Item xpBoostItem) {
            // Names the object "[Id]Name", so Id 12 named Boost gives "[12]Boost".
            instance.name = string.Format ("[{0}]{1}", xpBoostItem.Id, xpBoostItem.Name);

            //Assign Item model
            var itemModelBottom = instance.FindComponentBottom<ItemModel> ();
            if (itemModelBottom != null) {
                itemModelBottom.SetModel (xpBoostItem);

                //Assign bottom to GamerItem model
                if (CheckGamer ()) {
                    var gamerItemModelBottom = instance.FindComponentBottom<GamerItemModel> ();
                    // The player's Items dictionary is keyed by the item Id as a string; an item
                    // the player does not own gets a null model.
                    var itemID = itemModelBottom.Item.Id.ToString ();
                    if (_model.Gamer.Items.ContainsKey (itemID)) {
                        gamerItemModelBottom.SetModel (_model.Gamer.Items [itemID]);
                    } else {
                        gamerItemModelBottom.SetModel (null);
                    }
                }
            }

            //Only when the Robot model is available.
            if (!CheckRobot ())
                return;
            //Assign Robot models
            {
                var itemRobotUseControllerBottom = instance.FindComponentBottom<ItemRobotUseController> ();
                if (itemRobotUseControllerBottom != null)
                    itemRobotUseControllerBottom.Model2 = _model2;

                var xpBoostButtonControllerButtom = instance.FindComponentBottom<GamerXPBoostButtonController>();
                if (xpBoostButtonControllerButtom != null)
                    xpBoostButtonControllerButtom.Model = _model2;

                //Robot models: Item and Secondary
                var timeView = instance.FindComponentBottom<ItemTimesPerSecondView>();
                // The rate view gets both the current robot model and the serialized secondary
                // robot model.
                timeView.SetModels(_model2, _secondaryModel);
	        }
        }

        private bool CheckGamer() {
            if (_model == null)
                return false;
            if (_model.Gamer == null)
                return false;
            return true;
        }

        private bool CheckRobot() {
            if (_model2 == null)
                return false;
            if (_model2.Robot == null)
                return false;
            return true;
        }
    }
}
