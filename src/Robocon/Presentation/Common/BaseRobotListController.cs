using BridaFen.Common;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Base of the robot lists: it rebuilds the list (filters, sort, then the items) when it is
    /// enabled and whenever a filter or the sort changes. Subclasses choose which robots are
    /// listed and how an item is made.
    /// </summary>
    public abstract class BaseRobotListController : MonoBehaviour
    {
        /// <summary>
        /// Makes the list items under the list's content.
        /// </summary>
        [SerializeField]
        protected PrefabAutomaticInstantiator _loader;

        [SerializeField]
        protected GamerRobotSortModel _sortModel;

        [SerializeField]
        protected ManufacturerFilterModel _orgFilterModel;

        [SerializeField]
        protected RobotClassFilterModel _robotClassFilterModel;

        [SerializeField]
        protected RobotClassFilterModel _robotClassQuickFilterModel;

        /// <summary>
        /// The player, read again on each rebuild.
        /// </summary>
        protected Gamer _gamer;

        protected virtual void Awake()
        {
            if (_sortModel != null)
            {
                _sortModel.Subscribe(OnSortChanged);
            }
            if (_orgFilterModel != null)
            {
                _orgFilterModel.Subscribe(OnManufacturerFilterChanged);
            }
            if (_robotClassFilterModel != null)
            {
                _robotClassFilterModel.Subscribe(OnRobotClassFilterChanged);
            }
            if (_robotClassQuickFilterModel != null)
            {
                _robotClassQuickFilterModel.Subscribe(OnRobotClassFilterChanged);
            }
        }

        protected virtual void OnEnable()
        {
            UpdateList();
        }

        protected virtual void OnDestroy()
        {
            if (_sortModel != null)
            {
                _sortModel.Unsubscribe(OnSortChanged);
            }
            if (_orgFilterModel != null)
            {
                _orgFilterModel.Unsubscribe(OnManufacturerFilterChanged);
            }
            if (_robotClassFilterModel != null)
            {
                _robotClassFilterModel.Unsubscribe(OnRobotClassFilterChanged);
            }
            if (_robotClassQuickFilterModel != null)
            {
                _robotClassQuickFilterModel.Unsubscribe(OnRobotClassFilterChanged);
            }
        }

        /// <summary>
        /// Rebuilds the list from the player's current data. Does nothing before the player is
        /// known or without a loader.
        /// </summary>
        public void UpdateList()
        {
            _gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            if (_gamer == null || _loader == null)
            {
                return;
            }

            UpdateFilters();
            UpdateSort();
            PopulateList();
        }

        protected abstract void UpdateFilters();

        protected abstract void UpdateSort();

        protected abstract void PopulateList();

        private void OnSortChanged(SortModel<GamerRobotSortType> model)
        {
            RefreshIfActive();
        }

        private void OnManufacturerFilterChanged(ManufacturerFilterModel model)
        {
            RefreshIfActive();
        }

        private void OnRobotClassFilterChanged(RobotClassFilterModel model)
        {
            RefreshIfActive();
        }

        /// <summary>
        /// A hidden list is rebuilt when it is shown again.
        /// </summary>
        private void RefreshIfActive()
        {
            if (isActiveAndEnabled)
            {
                UpdateList();
            }
        }
    }
}
