/*
 * Builds the player's robot list from the set of active filters and a sort of up to two tiers. It
 * publishes the result to a list model and fills the loader with one item per frame through a
 * coroutine. Filters come from the inherited filter models and, when present, a deck limit, whose
 * changes trigger a rebuild. Each spawned item gets a CompleteRobot carrying status data looked up
 * by family id, plus the full list, before the process event fires for it.
 */
using System.Collections;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using UnityEngine;
using System.Collections.Generic;
using System;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Domain.Model;
using UnityEngine.Events;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotListController : BaseRobotListController
    {
        [SerializeField] private GamerRobotListModel _gamerRobotListModel;
        /// <summary>
        /// Invoked for nothing in the shown code; _onProcessInstance fires once per spawned item
        /// instead.
        /// </summary>
        [SerializeField] private UnityEvent _onFinishEvent;
        /// <summary>
        /// Fired with each item after its models are filled.
        /// </summary>
        [SerializeField] private GameObjectUnityEvent _onProcessInstance;
        /// <summary>
        /// When set, this list is treated as a deck or squad list: its limit filter applies and the
        /// player's collection filters do not.
        /// </summary>
        [SerializeField] private DeckLimitModel _deckLimitModel;

        /// <summary>
        /// The coroutine currently filling the loader, kept so a new populate can stop it.
        /// </summary>
        private Coroutine _loadingRoutine;

        /// <summary>
        /// Parallel to _sortOrders: entry i of that list is the ascending flag for comparer i.
        /// </summary>
        private List<Comparer<GamerRobot>> _sortComparers;
        private List<bool> _sortOrders;
        private List<GamerRobot> _lastDisplayed;

        /// <summary>
        /// Status per robot family id; a matching entry is attached to each item's CompleteRobot.
        /// </summary>
        public Dictionary<int, RobotInfo> RobotsStatus;

        protected override void Awake()
        {
            base.Awake();
            // Subscribing here makes the list rebuild through UpdateList whenever the deck limit
            // changes.
            if (_deckLimitModel != null) {
                _deckLimitModel.Subscribe(OnDeckLimitUpdate);
            }
        }

        private void OnDeckLimitUpdate(DeckLimitModel model) {
            UpdateList();
        }

        private HashSet<Func<GamerRobot, bool>> _robotFilters = new HashSet<Func<GamerRobot, bool>>();

        protected override void UpdateFilters() {
            // Rebuilt from scratch on each call, so a filter whose model has gone is dropped.
            _robotFilters.Clear();

            // Each filter is added only when its model is assigned; the filter methods themselves
            // pass everything while their model is empty.
            if (_robotClassFilterModel != null) {
                _robotFilters.Add(FilterByRobotClass);
            }
            if (_orgFilterModel != null) {
                _robotFilters.Add(FilterByManufacturer);
            }
            if (_robotClassQuickFilterModel != null) {
                _robotFilters.Add(FilterByRobotClassQuick);
            }
            if (_deckLimitModel == null) {
                // The player's robot filters (the collection's manufacturer choice) are the collection's; a squad's list sees every robot.
                _robotFilters.UnionWith(_gamer.RobotFilterFunctions);
            }
            // The limit's own filter is added only while a limit is actually set.
            if (_deckLimitModel != null && !_deckLimitModel.IsEmpty) {
                _robotFilters.Add(_deckLimitModel.DeckLimit.Filter);
            }
        }

        protected override void UpdateSort()
        {
            if (_sortModel == null) {
                return;
            }

            // Both lists are rebuilt on each call. A sort type with no comparer is left out
            // entirely, so its ascending flag is dropped with it. For example, primary LEVEL
            // ascending and secondary NAME descending give comparers [Level, Name] with orders
            // [true, false]; if the primary type is unmapped, NAME becomes the only tier.
            _sortComparers = new List<Comparer<GamerRobot>>();
            _sortOrders = new List<bool>();
            Comparer<GamerRobot> primary = GetComparerForSortType(_sortModel.PrimarySortType);
            if (primary != null) {
                _sortComparers.Add(primary);
                _sortOrders.Add(_sortModel.PrimaryIsAscending);
            }

            Comparer<GamerRobot> secondary = GetComparerForSortType(_sortModel.SecondarySortType);
            if (secondary != null) {
                _sortComparers.Add(secondary);
                _sortOrders.Add(_sortModel.SecondaryIsAscending);
            }
        }

        protected override void PopulateList()
        {
            // The comparer is built from the current sort lists, which UpdateSort leaves untouched
            // when there is no sort model.
            var comparer = new MultiTierComparer<GamerRobot>(_sortComparers, _sortOrders);
            List<GamerRobot> robots = _gamer.GetGamerRobots(_robotFilters, comparer);
            // The list model gets the full filtered result before any item is spawned.
            if (_gamerRobotListModel != null)
            {
                _gamerRobotListModel.SetModel(robots);
            }
            // Stops a previous load first so two coroutines never fill the same loader.
            if (_loadingRoutine != null) {
                StopCoroutine(_loadingRoutine);
            }
            _loadingRoutine = StartCoroutine(LoadCycle(robots));
        }

        private bool FilterByRobotClass(GamerRobot gamerRobot) {
            // An empty class selection lets every robot through; otherwise the robot's class must
            // be one of the selected classes.
            if (_robotClassFilterModel.IsEmpty) {
                return true;
            }
            if (_robotClassFilterModel.RobotClasses.Contains(gamerRobot.Master.Clazz)) {
                return true;
            }
            return false;
        }

        private bool FilterByRobotClassQuick(GamerRobot gamerRobot) {
            // Same rule as FilterByRobotClass, but read from the quick-filter model.
            if (_robotClassQuickFilterModel.IsEmpty) {
                return true;
            }
            if (_robotClassQuickFilterModel.RobotClasses.Contains(gamerRobot.Master.Clazz)) {
                return true;
            }
            return false;
        }

        private bool FilterByManufacturer(GamerRobot gamerRobot) {
            // An empty manufacturer selection passes every robot; otherwise the robot's
            // manufacturer must be selected.
            if (_orgFilterModel.IsEmpty) {
                return true;
            }
            if (_orgFilterModel.Manufacturers.Contains(gamerRobot.Master.Manufacturer)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a new comparer per call, and null for any sort type not listed.
        /// </summary>
        private Comparer<GamerRobot> GetComparerForSortType(GamerRobotSortType sortType) {
            switch (sortType) {
                case GamerRobotSortType.AGILITY:
                    return new GamerRobotAgilityComparer();
                case GamerRobotSortType.ATTACK:
                    return new GamerRobotAttackComparer();
                case GamerRobotSortType.DEFENSE:
                    return new GamerRobotDefenseComparer();
                case GamerRobotSortType.GRADE:
                    return new GamerRobotGradeComparer();
                case GamerRobotSortType.HP:
                    return new GamerRobotHpComparer();
                case GamerRobotSortType.LEVEL:
                    return new GamerRobotLevelComparer();
                case GamerRobotSortType.MOBILITY:
                    return new GamerRobotMobilityComparer();
                case GamerRobotSortType.NAME:
                    return new GamerRobotNameComparer();
                case GamerRobotSortType.NEWEST:
                    return new GamerRobotNewestComparer();
                case GamerRobotSortType.RANGE:
                    return new GamerRobotRangeComparer();
            }
            return null;
        }

        private IEnumerator LoadCycle(List<GamerRobot> robots) {
            // Clears old items, waits one frame, then spawns one robot per frame, so long lists
            // appear gradually.
            _loader.ClearContent();
            yield return null;
            foreach (GamerRobot robot in robots) {
                InstantiateGamerRobot(robot, robots);
                yield return null;
            }
        }

        private void InstantiateGamerRobot(GamerRobot robot, List<GamerRobot> allRobots) {
            GameObject instance = _loader.InstantiateResource();
            // If the loader yields no instance, this robot is skipped and the loop goes on.
            if (instance == null) {
                return;
            }

            // Set the robot on the CompleteRobotModel
            CompleteRobotModel localModel = instance.FindComponentBottom<CompleteRobotModel>(true);
            if (localModel != null) {
                ThriftMasterData.Robot robotBase = robot.Master;
                int familyId = robotBase.FamilyId;
                RobotInfo robotRequired = null;
                // robotRequired stays null when no status map is set or the family has no entry.
                if (RobotsStatus != null && RobotsStatus.ContainsKey(familyId)) {
                    robotRequired = RobotsStatus[familyId];
                }
                var completeRobot = new CompleteRobot(robot, 0, 0, null, robotRequired);
                localModel.SetModel(completeRobot);
            }

            if (robot.Master != null) {
                // Names the GameObject after the robot, e.g. "[Name]", for finding it in the
                // hierarchy.
                instance.name = string.Format("[{0}]", robot.Master.Name);
            }
            // Each item gets the whole list, which item controllers such as
            // GamerRobotEditButtonController read to build their carousel.
            var gamerRobotListModel = instance.FindComponentBottom<GamerRobotListModel>(true);
            if (gamerRobotListModel != null) {
                gamerRobotListModel.SetModel(allRobots);
            }
            
            // Fired last, after the item's models are filled.
            TriggerOnProcess(instance);
        }

        private void TriggerOnProcess(GameObject instance) {
            if (_onProcessInstance == null) {
                return;
            }
            _onProcessInstance.Invoke(instance);
        }
    }
}
