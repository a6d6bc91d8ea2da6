/*
 * Three views switch one target object on or off from a CoreModuleAssignmentModel. The craft-ready
 * view shows it only for an unassigned, unowned, craftable module that has materials and meets the
 * level requirement. The install-ready view shows it for an unassigned, owned module that meets
 * the level requirement, and the capped view for one that fails it. All three hide the target when
 * the model fails its checks, and do nothing if no target is assigned.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Services;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
	public class CoreModuleCraftReadyIndicationView : BaseCoreModuleAssignmentView
	{
		[SerializeField] private GameObject _target;

		protected override void OnAllChecked(CoreModuleAssignmentModel model)
		{
		    // Every early exit hides the target, so a state shown earlier never lingers.
		    if (model.AssignedToRobot)
		    {
		        ShowTarget(false);
		        return;
		    }
		    // Owning one or more hides the craft hint; e.g. UserCount 1 returns here.
		    if (model.UserCount > 0)
		    {
		        ShowTarget(false);
		        return;
		    }
			
		    var craftable = model.CoreModuleAssignment.CoreModuleModel.IsCraftable;
		    if (!craftable)
		    {
		        ShowTarget(false);
		        return;
		    }
			
		    // Both conditions must hold; having materials without meeting the level requirement
		    // still hides it.
		    if (model.HaveMaterials && model.LevelRequirementOK)
		    {
		        ShowTarget(true);
		    }
		    else
		    {
		        ShowTarget(false);
		    }
		}

		protected override void OnModelNotChecked(CoreModuleAssignmentModel model)
		{
			ShowTarget(false);
		}

		private void ShowTarget(bool show)
		{
			if (_target == null)
			{
				return;
			}
			_target.SetActive(show);
		}
	};

	public class CoreModuleInstallReadyIndicationView : BaseCoreModuleAssignmentView
	{
		[SerializeField] private GameObject _target;

		protected override void OnAllChecked(CoreModuleAssignmentModel model)
		{
		    if (model.AssignedToRobot)
		    {
		        ShowTarget(false);
		        return;
		    }
		    // A UserCount of zero or less means there is nothing to install.
		    if (model.UserCount <= 0)
		    {
		        ShowTarget(false);
		        return;
		    }
		    if (model.LevelRequirementOK)
		    {
		        ShowTarget(true);
		    }
		    else
		    {
		        ShowTarget(false);
		    }
		}

		protected override void OnModelNotChecked(CoreModuleAssignmentModel model)
		{
			ShowTarget(false);
		}

		private void ShowTarget(bool show)
		{
			if (_target == null)
			{
				return;
			}
			_target.SetActive(show);
		}
	};

    public class CoreModuleReadyButCappedIndicationView : BaseCoreModuleAssignmentView
    {
        [SerializeField] private GameObject _target;

        protected override void OnAllChecked(CoreModuleAssignmentModel model)
        {
            if (model.AssignedToRobot)
            {
                ShowTarget(false);
                return;
            }
            if (model.UserCount <= 0)
            {
                ShowTarget(false);
                return;
            }

            // The inverse of the install-ready view: for an owned, unassigned module exactly one
            // of the two is shown, depending on LevelRequirementOK.
            if (!model.LevelRequirementOK)
            {
                ShowTarget(true);
            }
            else
            {
                ShowTarget(false);
            }
        }

        protected override void OnModelNotChecked(CoreModuleAssignmentModel model)
        {
            ShowTarget(false);
        }

        private void ShowTarget(bool show)
        {
            if (_target == null)
            {
                return;
            }
            _target.SetActive(show);
        }
    };
}
