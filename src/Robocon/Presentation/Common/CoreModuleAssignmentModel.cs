using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one core module slot of a robot family (the assignment of the master data) and tells,
    /// from the gamer's current state, whether it is filled and whether its module can be
    /// installed or crafted.
    /// </summary>
    public class CoreModuleAssignmentModel : MonoEventModel<CoreModuleAssignmentModel>
    {
        private CoreModuleAssignment _coreModuleAssignment;

        public override bool IsEmpty
        {
            get
            {
                return _coreModuleAssignment == null;
            }
        }

        public CoreModuleAssignment CoreModuleAssignment
        {
            get
            {
                return _coreModuleAssignment;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(CoreModuleAssignment coreModuleAssignment)
        {
            _coreModuleAssignment = coreModuleAssignment;
            RaiseEvent(this);
        }

        /// <summary>
        /// The gamer's robot of the assignment's family, or null when the gamer has none.
        /// </summary>
        public GamerRobot GamerRobot
        {
            get
            {
                if (_coreModuleAssignment == null)
                {
                    return null;
                }
                Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
                return gamer != null ? gamer.GamerRobotForFamilyId(_coreModuleAssignment.FamilyId) : null;
            }
        }

        /// <summary>
        /// True when the robot already has a module installed in this slot. Slots are 1-based.
        /// </summary>
        public bool AssignedToRobot
        {
            get
            {
                GamerRobot robot = GamerRobot;
                return robot != null && robot.IsCoreModuleAssigned(_coreModuleAssignment.Slot - 1);
            }
        }

        /// <summary>
        /// How many of the slot's module the gamer owns.
        /// </summary>
        public int UserCount
        {
            get
            {
                if (_coreModuleAssignment == null)
                {
                    return 0;
                }
                Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
                string id = _coreModuleAssignment.CoreModule.ToString();
                if (gamer == null || gamer.CoreModules == null || !gamer.CoreModules.ContainsKey(id))
                {
                    return 0;
                }
                return gamer.CoreModules[id];
            }
        }

        /// <summary>
        /// True when the gamer has the materials to craft the slot's module.
        /// </summary>
        public bool HaveMaterials
        {
            get
            {
                if (_coreModuleAssignment == null || _coreModuleAssignment.CoreModuleModel == null)
                {
                    return false;
                }
                Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
                return gamer != null && gamer.HasMaterialsToCraft(_coreModuleAssignment.CoreModuleModel);
            }
        }

        /// <summary>
        /// True when the robot's level reaches the module's minimum robot level.
        /// </summary>
        public bool LevelRequirementOK
        {
            get
            {
                GamerRobot robot = GamerRobot;
                if (robot == null || _coreModuleAssignment.CoreModuleModel == null)
                {
                    return false;
                }
                return _coreModuleAssignment.CoreModuleModel.MinRobotLevel <= robot.CurrentLevel;
            }
        }
    }
}
