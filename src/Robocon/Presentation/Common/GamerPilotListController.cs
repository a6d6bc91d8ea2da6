/*
 * Builds the gamer's pilot list. Filter and sort models are turned into predicates and comparers.
 * The gamer's pilots are queried through them and published to a list model. A coroutine then
 * instantiates one row per frame. Each row gets its own pilot model and the shared result list,
 * and is handed out through a UnityEvent. PopulateList reads the filter set and comparer lists
 * that UpdateFilters and UpdateSort build.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using BridaFen.MVP.Common;

using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common {
    /// <summary>
    /// 自機のパイロットリストを操作するコントローラー。
    /// </summary>
    public class GamerPilotListController : BasePilotListController {
	[SerializeField]
	private GamerPilotListModel _gamerPilotListModel;

	[SerializeField]
	private GameObjectUnityEvent _onProcessInstance;			// out

	/// <summary>
	/// Handle of the running LoadCycle. It is kept so the next PopulateList can stop the old cycle
	/// before starting another.
	/// </summary>
	private Coroutine _loadingRoutine;

	/// <summary>
	/// パイロットのフィルターのモデルに後尾するフィルター条件。
	/// </summary>
	private HashSet<Func<GamerPilot, bool>> _pilotFilters = new HashSet<Func<GamerPilot, bool>>();

	/// <summary>
	/// パイロットのソートのモデルに後尾するソート条件。
	/// </summary>
	private List<Comparer<GamerPilot>> _sortComparers;

	/// <summary>
	/// パイロットのソートのモデルに後尾するソートの順番。
	/// </summary>
	private List<bool> _sortOrders;

	protected override void UpdateFilters() {
	    // The filter set is rebuilt from scratch each time. A filter is added only when its model
	    // is assigned, and each filter lets every pilot through while its model is empty.
	    _pilotFilters.Clear();

	    if (this._raceFilterModel != null) {
		_pilotFilters.Add(FilterByRace);
	    }
	    if (this._orgFilterModel != null) {
		_pilotFilters.Add(FilterByOrganization);
	    }
	}

	protected override void UpdateSort() {
	    // With no sort model, any comparer lists built earlier are left untouched.
	    if (_sortModel == null) {
		return;
	    }
        
	    // Comparers and their ascending flags live in two parallel lists that are always added to
	    // in pairs, so indexes match. Example: primary NAME ascending plus a secondary type with
	    // no comparer gives one comparer and one flag.
	    this._sortComparers = new List<Comparer<GamerPilot>>();
	    this._sortOrders = new List<bool>();
        
	    Comparer<GamerPilot> primaryComparer = GetComparerForSortType(_sortModel.PrimarySortType);
	    if (primaryComparer != null) {
		this._sortComparers.Add(primaryComparer);
		this._sortOrders.Add(this._sortModel.PrimaryIsAscending);
	    }
        
	    Comparer<GamerPilot> secondaryComparer = GetComparerForSortType(this._sortModel.SecondarySortType);
	    if (secondaryComparer != null) {
		this._sortComparers.Add(secondaryComparer);
		this._sortOrders.Add(this._sortModel.SecondaryIsAscending);
	    }
	}

	protected override void PopulateList() {
	    // select filtered, sorted pilots, and merge them into a list
	    MultiTierComparer<GamerPilot> comparer = new MultiTierComparer<GamerPilot>(_sortComparers, _sortOrders);
	    // The list model is updated with the whole result at once, before any row instance exists.
	    List<GamerPilot> filteredPilots = _gamer.GetGamerPilots(_pilotFilters, comparer);

	    if (this._gamerPilotListModel != null) {
		this._gamerPilotListModel.SetModel(filteredPilots);
	    }

	    // Only one load cycle runs at a time. The old one is stopped so its remaining pilots are
	    // not instantiated into content the new cycle clears.
	    if (_loadingRoutine != null) {
		base.StopCoroutine(this._loadingRoutine);
	    }

	    this._loadingRoutine = base.StartCoroutine(LoadCycle(filteredPilots));
	}

	/// <summary>
	/// 人種で自機のパイロットのリスト情報を絞る。
	/// </summary>
	/// <returns><c>true</c>表示, <c>false</c>非表示。</returns>
	/// <param name="pilot">リスト情報を絞る自機のパイロット。</param>
	private bool FilterByRace(GamerPilot pilot) {
	    if (this._raceFilterModel.IsEmpty) {
		return true;
	    }

	    // Exact race match. An empty race filter has already returned show-all above.
	    if (this._raceFilterModel.Race == pilot.MasterPilot.Race) {
		return true;
	    }

	    return false;
	}

	/// <summary>
	/// 組織で自機のパイロットのリスト情報を絞る。
	/// </summary>
	/// <returns><c>true</c>表示, <c>false</c>非表示。</returns>
	/// <param name="pilot">リスト情報を絞る自機のパイロット。</param>
	private bool FilterByOrganization(GamerPilot pilot) {
	    if (this._orgFilterModel.IsEmpty) {
		return true;
	    }

	    // The organization filter may hold several organizations. A pilot shows when its
	    // organization is any of them.
	    if (this._orgFilterModel.Organizations.Contains(pilot.MasterPilot.Organization)) {
		return true;
	    }
	    
	    return false;
	}

	/// <summary>
	/// ソートタイプにより、自機のパイロットのリストの比較方法を取得する。
	/// </summary>
	/// <returns>ソートタイプによる、自機のパイロットのリストの比較方法。</returns>
	/// <param name="sortType">ソートタイプ。</param>
	private Comparer<GamerPilot> GetComparerForSortType(GamerPilotSortType sortType) {
	    // Unlisted sort types yield null, which UpdateSort skips, so that tier is simply left out.
	    switch (sortType) {
		    case GamerPilotSortType.AGILITY:
			return new GamerPilotAgilityComparer();
		    case GamerPilotSortType.ATTACK:
			return new GamerPilotAttackComparer();
		    case GamerPilotSortType.DEFENSE:
			return new GamerPilotDefenseComparer();
		    case GamerPilotSortType.GRADE:
			return new GamerPilotGradeComparer();
		    case GamerPilotSortType.HP:
			return new GamerPilotHpComparer();
		    case GamerPilotSortType.NAME:
			return new GamerPilotNameComparer();
		    case GamerPilotSortType.NEWEST:
			return new GamerPilotNewestComparer();
		default:
			return null;
	    }
	}
	
	/// <summary>
	/// 自機のパイロットのリスト情報を読み込むコルーチン。
	/// </summary>
	/// <returns>コルーチン。</returns>
	/// <param name="pilots">読み込む自機のパイロットのリスト。</param>
	private System.Collections.IEnumerator LoadCycle(List<GamerPilot> pilots) {
	    // Content is cleared and one frame yielded before any row is made. After that, one pilot
	    // is instantiated per frame, so 30 pilots take 31 yields to finish.
	    _loader.ClearContent();
	    yield return null;

	    foreach (var pilot in pilots) {
		this.InstantiatePilot(pilot, pilots);
		yield return null;
	    }
	}

	/// <summary>
	/// 自機のパイロットのロード設定をおこなう。
	/// </summary>
	/// <param name="pilot">自機のパイロットの基本情報。</param>
	/// <param name="allPilots">全ての自機のパイロットのリスト。</param>
	private void InstantiatePilot(GamerPilot pilot, List<GamerPilot> allPilots) {
	    // create model for the pilot
	    GameObject instance = _loader.InstantiateResource();
	    // If the loader gives no instance, only this pilot is skipped; the cycle continues with
	    // the next one.
	    if (instance == null) {
		return;
	    }
	    
	    // bind domain pilot to view model
	    GamerPilotModel model = ComponentUtility.FindComponentBottom<GamerPilotModel>(instance, true);
	    // An instance without a GamerPilotModel is left as created and never passed to the out
	    // event.
	    if (model == null) {
		return;
	    }
	    model.SetModel(pilot);

	    if (pilot.MasterPilot != null) {
		    // The object is named after the pilot in brackets. Without master data, the instance
		    // keeps its default name.
		    instance.name = string.Format("[{0}]", pilot.MasterPilot.Name);
	    }

	    // assign list of pilots to new instance
	    GamerPilotListModel listModel = ComponentUtility.FindComponentBottom<GamerPilotListModel>(instance, true);
	    if (listModel != null) {
		// Every row receives the same list object that LoadCycle iterates, not a copy.
		listModel.SetModel(allPilots);
	    }

	    this.TriggerOnProcess(instance);
	}
	
	private void TriggerOnProcess(GameObject instance) {
	    // With no listener assigned, rows are still created but not forwarded.
	    if (_onProcessInstance == null) {
		return;
	    }
	    this._onProcessInstance.Invoke(instance);
	}
    }
}
