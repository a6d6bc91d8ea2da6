/*
 * Builds a list of robots from master data, filtered by the enabled filters and ordered by up to
 * two sort keys, then instantiates one robot entry per frame. UpdateFilters and UpdateSort prepare
 * the filter set and the comparer lists. PopulateList then uses them to fetch unique robots and
 * start loading. A new populate stops any load still running, so only the latest list is shown.
 */
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common;
using BridaFen.MVP.Common;
using ThriftMasterData;
using UnityEngine;
using BridaFen.Robocon.App.Common;

namespace BridaFen.Robocon.Presentation.Common
{
	public class RobotBodyListController : BaseRobotListController {
	
		[SerializeField] private bool _hideEnemyRobots = false;
		[SerializeField] private bool _hideGamerRobots = false;

		private Coroutine _loadingRoutine = null;
		/// <summary>
		/// Each filter is written so that true keeps the robot; the set holds method delegates, so
		/// adding the same method twice keeps one entry.
		/// </summary>
		private HashSet<System.Func<Robot, bool>> _robotFilters = new HashSet<System.Func<Robot, bool>>();
		private List<System.Collections.Generic.Comparer<Robot>> _sortComparers = null;
		private List<bool> _sortOrders = null;

		protected override void UpdateFilters () {
			_robotFilters.Clear ();

			if (_hideEnemyRobots) {
				_robotFilters.Add (FilterByEnemy);
			}

			if (_hideGamerRobots) {
				_robotFilters.Add (FilterByGamer);
			}

			// A filter model that is bound but empty lets every robot through, so these filters
			// are added whenever their model is wired.
			if (_robotClassFilterModel != null) {
				_robotFilters.Add (FilterByRobotClass);
			}

			if (_orgFilterModel != null) {
				_robotFilters.Add (FilterByManufacturer);
			}

			if (_robotClassQuickFilterModel != null) {
				_robotFilters.Add (FilterByRobotClassQuick);
			}
		}

		protected override void UpdateSort() {
			if(_sortModel == null) {
				return;
			}
			// The lists are rebuilt rather than cleared, and orders stay index-aligned with
			// comparers. A sort type with no comparer is skipped together with its order.
			_sortComparers = new List<System.Collections.Generic.Comparer<Robot>>();
			_sortOrders = new List<bool>();

			System.Collections.Generic.Comparer<Robot> c1 = GetComparerForSortType(_sortModel.PrimarySortType);
			if(c1 != null) {
				_sortComparers.Add(c1);
				_sortOrders.Add(_sortModel.PrimaryIsAscending);
			}
			System.Collections.Generic.Comparer<Robot> c2 = GetComparerForSortType(_sortModel.SecondarySortType);
			if(c2 != null) {
				_sortComparers.Add(c2);
				_sortOrders.Add(_sortModel.SecondaryIsAscending);
			}
		}

		protected override void PopulateList () {
			MasterData md = SuperNovaModelManager.Instance.Get<MasterData> ();
			MultiTierComparer<Robot> comparer = new MultiTierComparer<Robot>(_sortComparers, _sortOrders);
			List<Robot> robots = md.GetUniqueRobots (_robotFilters, comparer);

			// Stopping the previous routine keeps two load cycles from adding entries to the same
			// content at once.
			if( _loadingRoutine != null ) {
				StopCoroutine( _loadingRoutine );
			}

			_loadingRoutine = StartCoroutine (LoadCycle (robots));
		}

		private bool FilterByRobotClass(Robot robot) {
			if (_robotClassFilterModel.IsEmpty) {
				return true;
			}

			if (_robotClassFilterModel.RobotClasses.Contains (robot.Clazz)) {
				return true;
			} else {
				return false;

			}
		}

		private bool FilterByRobotClassQuick(Robot robot) {
			if (_robotClassQuickFilterModel.IsEmpty) {
				return true;
			}

			if (_robotClassQuickFilterModel.RobotClasses.Contains (robot.Clazz)) {
				return true;
			} else {
				return false;

			}
		}

		private bool FilterByEnemy(Robot robot) {
			return !robot.EnemyOnly;
		}

		private bool FilterByManufacturer(Robot robot) {
			if(_orgFilterModel.IsEmpty) {
				return true;
			}

			if(_orgFilterModel.Manufacturers.Contains (robot.Manufacturer)) {
				return true;
			} else {
				return false;
			}
		}
		
		private bool FilterByGamer(Robot robot) {
			// Hides a robot whose family id already appears among the gamer's robot bodies.
			return !_gamer.RobotBodys.ContainsKey( robot.FamilyId );
		}

		private System.Collections.Generic.Comparer<Robot> GetComparerForSortType(GamerRobotSortType sortType) {
			switch(sortType) {
				case GamerRobotSortType.AGILITY:
					return new RobotAgilityComparer();
				case GamerRobotSortType.ATTACK:
					return new RobotAttackComparer();
				case GamerRobotSortType.DEFENSE:
					return new RobotDefenseComparer();
				case GamerRobotSortType.GRADE:
					return new RobotGradeComparer();
				case GamerRobotSortType.HP:
					return new RobotHpComparer();
				case GamerRobotSortType.MOBILITY:
					return new RobotMobilityComparer();
				case GamerRobotSortType.NAME:
					return new RobotNameComparer();
				case GamerRobotSortType.RANGE:
					return new RobotRangeComparer();
				case GamerRobotSortType.PERCENT_UNLOCKABLE:
					return new RobotPercentUnlockableComparer(_gamer);

				default: 
					return null;
			}
		}

		private IEnumerator LoadCycle(List<Robot> robots) {
			_loader.ClearContent ();
			// The yield after clearing and after each robot spreads instantiation over frames, one
			// robot per frame.
			yield return null;
			foreach(Robot robot in robots) {
				InstantiateRobot ( robot );
				yield return null;
			}
		}
		
		private void InstantiateRobot(Robot robot) {
			GameObject robotObject = _loader.InstantiateResource ();
			RobotBodyModel bodyModel = ComponentUtility.FindComponentBottom<RobotBodyModel> ( robotObject, true );
			// If no RobotBodyModel is found on the instance, the instance stays in the list
			// without data.
			if (bodyModel == null) {
				return;
			}
			bodyModel.name = string.Format ("[{0}]", robot.Name);
			bodyModel.SetModel(robot);
		}
	}
}
