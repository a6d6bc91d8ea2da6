using BridaFen.Common;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Base of the pilot lists: it rebuilds the list (filters, sort, then the items) when it is
    /// enabled and whenever a filter or the sort changes. Subclasses choose which pilots are
    /// listed and how an item is made.
    /// </summary>
    public abstract class BasePilotListController : MonoBehaviour
    {
        /// <summary>
        /// Makes the list items under the list's content.
        /// </summary>
        [SerializeField]
        protected PrefabAutomaticInstantiator _loader;

        [SerializeField]
        protected GamerPilotSortModel _sortModel;

        [SerializeField]
        protected RaceFilterModel _raceFilterModel;

        [SerializeField]
        protected OrganizationFilterModel _orgFilterModel;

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
            if (_raceFilterModel != null)
            {
                _raceFilterModel.Subscribe(OnRaceFilterChanged);
            }
            if (_orgFilterModel != null)
            {
                _orgFilterModel.Subscribe(OnOrganizationFilterChanged);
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
            if (_raceFilterModel != null)
            {
                _raceFilterModel.Unsubscribe(OnRaceFilterChanged);
            }
            if (_orgFilterModel != null)
            {
                _orgFilterModel.Unsubscribe(OnOrganizationFilterChanged);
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

        private void OnSortChanged(SortModel<GamerPilotSortType> model)
        {
            RefreshIfActive();
        }

        private void OnRaceFilterChanged(RaceFilterModel model)
        {
            RefreshIfActive();
        }

        private void OnOrganizationFilterChanged(OrganizationFilterModel model)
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
