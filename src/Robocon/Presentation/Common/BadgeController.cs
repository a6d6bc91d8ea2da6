/*
 * Connects badge kinds to the badge service's status checks. BadgeModel holds one badge kind set
 * in the inspector. It raises its change event at Awake and whenever the badge service notifies
 * it, and a kind of NONE marks it as empty. The controllers drop empty models and ask the service
 * whether the badge applies, either for the kind alone or for the kind together with a second
 * model such as a robot, pilot, daily mode or world.
 */
using System;
using UnityEngine;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Services;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Presentation.Scripts.StoryModeScene;

namespace BridaFen.Robocon.Presentation.Common
{
    public class BadgeModel : MonoEventModel<BadgeModel>
    {
        [SerializeField]
        private BadgeService.Badge _badge;

        /// <summary>
        /// Raises once at Awake so controllers get the current state without waiting for a service
        /// notification.
        /// </summary>
        private void Awake()
        {
            BadgeService.instance.Subscribe(ModelUpdated);
            ModelUpdated();
        }

        private void OnDestroy()
        {
            BadgeService.instance.UnSubscribe(ModelUpdated);
        }

        public void ModelUpdated()
        {
            RaiseEvent(this);
        }

        public override bool IsEmpty
        {
            get
            {
                return _badge == BadgeService.Badge.NONE;
            }
        }

        public BadgeService.Badge Badge
        {
            get
            {
                return _badge;
            }
        }

    }

    public abstract class BaseBadgeController : EnableInteractiveController<BadgeModel>
    {
        /// <summary>
        /// Empty models, those with badge NONE, are dropped before the base update runs.
        /// </summary>
        protected bool CheckModel(BadgeModel model)
        {
            if (model.IsEmpty)
            {
                return false;
            }
            return true;
        }

        protected override void OnModelUpdate(BadgeModel model)
        {
            if (!CheckModel(model))
            {
                return;
            }
            base.OnModelUpdate(model);
        }
    }

    public abstract class BaseBadgeController<T> : EnableInteractiveController<BadgeModel, T> where T : MonoEventModel<T>
    {
        protected bool CheckModel(BadgeModel model)
        {
            if (model.IsEmpty)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// An empty second model also stops the update.
        /// </summary>
        protected bool CheckModel(T model)
        {
            if (model.IsEmpty)
            {
                return false;
            }
            return true;
        }

        protected override void OnModelUpdate(BadgeModel model)
        {
            if (!CheckModel(model))
            {
                return;
            }
            base.OnModelUpdate(model);
        }

        /// <summary>
        /// The default check for subclasses that do not override it; it passes the second model to
        /// the service.
        /// </summary>
        protected override bool IsConditionMet(BadgeModel model, T model2)
        {
            return BadgeService.instance.GetStatusFor(model.Badge, model2);
        }

        protected override void OnModelUpdate(T model2)
        {
            if (!CheckModel(model2))
            {
                return;
            }
            base.OnModelUpdate(model2);
        }
    }

    public class BadgeController : BaseBadgeController
    {
        protected override bool IsConditionMet(BadgeModel model)
        {
            // Asks the service about the badge kind alone, with no second model.
            return BadgeService.instance.GetStatusFor(model.Badge);
        }
    }

    public class DailyModeBadgeController : BaseBadgeController<DailyModeModel>
    {
        /// <summary>
        /// Calls the service with the concrete type, so overload resolution sees DailyModeModel
        /// rather than the generic parameter.
        /// </summary>
        protected override bool IsConditionMet(BadgeModel model, DailyModeModel model2)
        {
            return BadgeService.instance.GetStatusFor(model.Badge, model2);
        }
    }
    public class GamerPilotBadgeController : BaseBadgeController<GamerPilotModel>
    {
        /// <summary>
        /// Same call with the concrete GamerPilotModel type.
        /// </summary>
        protected override bool IsConditionMet(BadgeModel model, GamerPilotModel model2)
        {
            return BadgeService.instance.GetStatusFor(model.Badge, model2);
        }
    }
    public class GamerRobotBadgeController : BaseBadgeController<GamerRobotModel>
    {
        /// <summary>
        /// Same call with the concrete GamerRobotModel type.
        /// </summary>
        protected override bool IsConditionMet(BadgeModel model, GamerRobotModel model2)
        {
            return BadgeService.instance.GetStatusFor(model.Badge, model2);
        }
    }
    /// <summary>
    /// The badges read from a story map's world (its regions, the worlds beside it), a stage button, a gacha
    /// and a store: the service's answer for the model beside the kind.
    /// </summary>
    public class WorldBadgeController : BaseBadgeController<WorldModel> { }
    /// <summary>
    /// Uses the base default check with stage button models.
    /// </summary>
    public class StageButtonBadgeController : BaseBadgeController<StageButtonModel> { }
    public class ServerGachaBadgeController : BaseBadgeController<ServerGachaModel> { }
    /// <summary>
    /// Uses the base default check with store models.
    /// </summary>
    public class StoreBadgeController : BaseBadgeController<StoreModel> { }
}
