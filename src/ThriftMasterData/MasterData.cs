/*
 * Holds the game's master data tables as a Thrift `TBase` object and adds query helpers over them.
 * Most helpers scan one table and filter by an id, or by an event and league pair. Where order
 * matters, they sort the matches before returning them. Several helpers keep their filtered lists
 * in small dictionaries that are created on first use and emptied all at once when they hit a size
 * cap, so a repeated query returns the same list instance until the next clear. The shared
 * instance comes from `SuperNovaModelManager`, and a blank `MasterData` is built whenever the
 * manager has none.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using Thrift;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftMasterData
{
  [Serializable]
  public partial class MasterData : TAbstractBase, TBase
  {
    /// <summary>
    /// Size caps for the lazily built lookup caches below. The methods in this class that check a
    /// cap clear the whole cache dictionary when it is full, rather than dropping a single entry.
    /// </summary>
    private const int CORE_MODULE_ASSIGNMENT_CACHE_LIMIT = 10;
    private const int COST_PATTERN_CACHE_LIMIT = 5;
    private const int CUTIN_CACHE_LIMIT = 10;
    private const int DAILYBONUSREWARD_CACHE_LIMIT = 10;
    private const int GACHA_CACHE_LIMIT = 10;
    private const int GACHA_BUCKET_CACHE_LIMIT = 10;
    private const int GACHA_OFFERS_CACHE_LIMIT = 10;
    private const int NOTIFICATION_CACHE_LIMIT = 10;
    private const int PILOT_CACHE_LIMIT = 10;
    private const int REWARD_CACHE_LIMIT = 10;
    private const int ROBOT_CACHE_LIMIT = 10;
    private const int SKILL_LEVEL_CACHE_LIMIT = 3;
    private const int STORE_CACHE_LIMIT = 10;
    private const int STORE_BUCKET_CACHE_LIMIT = 10;
    private const int STORE_BUCKET_ITEM_CACHE_LIMIT = 10;
    private const int TUTORIAL_ACTIONS_CACHE_LIMIT = 10;
    private const int TUTORIAL_CONDITION_CACHE_LIMIT = 10;
    private const string XP_ITEM_TYPE = "XP boost";

    /// <summary>
    /// Lookup caches. Each stays null until its first query and is shared by every method that
    /// reads it, so a list returned from one method may later be handed out by another.
    /// </summary>
    private Dictionary<string, List<CoreModuleAssignment>> _coreModuleAssignmentCache;
    Dictionary<int, List<CostPattern>> _costPatternById;
    Dictionary<int, List<CutinText>> _cutInsByCutinid;
    Dictionary<int, List<DailyBonusReward>> _rewardsByCampaignId;
    Dictionary<string, List<Gacha>> _gachaByGeneratedKey;
    Dictionary<string, List<GachaBucket>> _gachaBucketsByGeneratedKey;
    Dictionary<string, List<GachaOffer>> _gachaOffersByGeneratedKey;
    Dictionary<int, GachaOffer> _gachaOffersById;
    Dictionary<string, Notification> _notificationsByGeneratedKey;
    private Dictionary<int, List<Pilot>> _cachedPilotsByFamilyId;
    Dictionary<int, List<Reward>> _rewardsByRewardid;
    Dictionary<int, List<Robot>> _robotsByFamilyId;
    Dictionary<int, Dictionary<int, SkillLevel>> _skillLevelByPatternId;
    Dictionary<string, List<Stage>> _stageByKeyDictionary;
    Dictionary<string, List<Store>> _storesByGeneratedKey;
    Dictionary<int, List<StoreBucket>> _storeBucketsByKey;
    Dictionary<int, List<StoreBucketItem>> _storeBucketItemsByKey;
    Dictionary<int, StoreBucketItem> _storeBucketItemsByID;
    Dictionary<string, List<TutorialAction>> _tutorialActionsByGroup;
    Dictionary<string, List<TutorialCondition>> _tutorialConditionsByGroup;

    List<Item> _xpBoostItems;

    private Dictionary<int, News> _news;
    private Dictionary<int, Item> _item;

    private Dictionary<int, Notification> _notification;
    private Dictionary<string, KeyValue> _keyValue;
    private List<FeatureUnlocks> _featureUnlocks;

    private Dictionary<int, World> _world;
    private Dictionary<int, Region> _region;
    private Dictionary<long, Stage> _stage;
    private Dictionary<long, Wave> _wave;
    private Dictionary<long, WaveEnemy> _waveEnemy;

    private Dictionary<int, CutinText> _cutinText;

    private List<Reward> _reward;
    private List<DailyBonusCampaign> _dailyBonusCampaign;
    private List<DailyBonusReward> _dailyBonusReward;
    private Dictionary<int, PlayerData> _playerData;

    private Dictionary<int, Skill> _skill;
    private Dictionary<int, Robot> _robot;

    private Dictionary<int, RobotModule> _robotModule;
    private Dictionary<int, AIChip> _aIChip;

    private Dictionary<int, LoadingTips> _loadingTips;

    private List<Banner> _banner;

    private Dictionary<int, Gacha> _gacha;

    private List<GachaOffer> _gachaOffer;
    private List<GachaBucket> _gachaBucket;
    private Dictionary<int, GachaWeight> _gachaWeight;

    private Dictionary<int, EpRewards> _epRewards;

    private Dictionary<int, LeaderboardRewards> _leaderboardRewards;

    private Dictionary<int, Event> _event;

    private Dictionary<int, EventDetail> _eventDetail;

    private List<Achievement> _achievement;

    private List<PlayerLevel> _playerLevel;

    private List<RobotLevel> _robotLevel;
    private List<SkillLevel> _skillLevel;
    private Dictionary<int, CoreModule> _coreModule;
    private List<CoreModuleAssignment> _coreModuleAssignment;

    private List<TimeCost> _timeCost;
    private Dictionary<int, StoreBanner> _storeBanner;

    private Dictionary<int, Store> _store;

    private Dictionary<int, StoreBucket> _storeBucket;
    private List<StoreBucketItem> _storeBucketItem;
    private List<VIPLevel> _vIPLevel;
    private Dictionary<int, CutinCharacter> _cutinCharacter;
    private Dictionary<int, Emotion> _emotion;

    private Dictionary<int, Faction> _faction;
    private Dictionary<int, StageSecretStore> _stageSecretStore;

    private List<CostPattern> _costPattern;

    private Dictionary<int, CoreVersion> _coreVersion;
    private Dictionary<int, RobotGrade> _robotGrade;
    private Dictionary<int, CoreSubmodule> _coreSubmodule;
    private Dictionary<int, Manufacturer> _manufacturer;
    private Dictionary<int, RobotClass> _robotClass;
    private Dictionary<int, ASCStoreItem> _aSCStoreItem;
    private Dictionary<int, AIChipModule> _aIChipModule;
    private Dictionary<int, CashStoreItem> _cashStoreItem;
    private Dictionary<int, ASC> _aSC;
    private Dictionary<int, SkillEffect> _skillEffect;
    private Dictionary<int, FreeCampaignEnergy> _freeCampaignEnergy;
    private Dictionary<int, ArenaLeague> _arenaLeague;

    private List<ArenaMatchmaking> _arenaMatchmaking;
    private List<ArenaBattleRewards> _arenaBattleRewards;

    private Dictionary<int, TutorialStep> _tutorialStep;
    private List<TutorialCondition> _tutorialCondition;
    private List<TutorialAction> _tutorialAction;
    private List<TutorialSequence> _tutorialSequence;

    private Dictionary<int, Battlefield> _battlefield;
    private Dictionary<int, Environment> _environment;
    private Dictionary<int, DailyMode> _dailyMode;
    private Dictionary<int, DeckLimit> _deckLimit;

    private Dictionary<int, SurvivalRegion> _survivalRegion;

    private Dictionary<int, SurvivalStage> _survivalStage;

    private Dictionary<int, Pilot> _pilot;
    private Dictionary<int, PilotModule> _pilotModule;

    private Dictionary<int, Organization> _organization;
    private Dictionary<int, Race> _race;
    private Dictionary<int, ComboBoost> _comboBoost;

    private List<Affinity> _affinity;
    private Dictionary<int, PilotGrade> _pilotGrade;
    private Dictionary<int, RobotSkill> _robotSkill;
    private Dictionary<int, PilotSkill> _pilotSkill;

    private Dictionary<int, GridPattern> _gridPattern;

    private Dictionary<int, Strategy> _strategy;

    private List<ProductGoTo> _productGoTo;

    /// <summary>
    /// Thrift presence flags for this struct's fields.
    /// </summary>
    public MasterData.Isset __isset;

    public MasterData()
    {
    }

    /// <summary>
    /// Chains to the parameterless constructor, then sets `Version`.
    /// </summary>
    public MasterData(int version) : this()
    {
      this.Version = version;
    }

    /// <summary>
    /// Linear scan that returns the first campaign whose `CampaignId` matches, or null when none
    /// does.
    /// </summary>
    public DailyBonusCampaign GetDailyBonusCampaign(int id)
    {
      foreach (DailyBonusCampaign campaign in this.DailyBonusCampaign)
      {
        if (campaign.CampaignId == id)
        {
          return campaign;
        }
      }
      return null;
    }

    /// <summary>
    /// Builds a new day-to-reward map for one campaign on every call. Two rewards with the same
    /// `Day` in one campaign make `Dictionary.Add` throw `ArgumentException`.
    /// </summary>
    public Dictionary<int, DailyBonusReward> GetDailyBonusRewardTable(int campaignId)
    {
      Dictionary<int, DailyBonusReward> result = new Dictionary<int, DailyBonusReward>();
      for (var i = 0; i < this.DailyBonusReward.Count; i++)
      {
        DailyBonusReward reward = this.DailyBonusReward[i];
        if (reward.CampaignId == campaignId)
        {
          result.Add(reward.Day, reward);
        }
      }
      return result;
    }

    /// <summary>
    /// Groups items by the value of the property named `idName`, read by reflection. The property
    /// must exist and hold a `long`: a missing name gives a null `PropertyInfo`, and unboxing any
    /// other numeric type to `long` throws `InvalidCastException`.
    /// </summary>
    private static Dictionary<long, List<T>> CreateIndexTable<T>(System.Collections.IEnumerable rawData, string idName)
    {
      var table = new Dictionary<long, List<T>>();

      System.Reflection.PropertyInfo idProperty = typeof(T).GetProperty(idName);

      foreach (T item in rawData)
      {
        // The explicit `(long)` unboxes the reflected value. For example, an `int` property would
        // make this cast throw, even though the value fits.
        long id = (long)idProperty.GetValue(item, null);
        if (!table.ContainsKey(id))
        {
          table.Add(id, new List<T>());
        }
        table[id].Add(item);
      }

      return table;
    }

    /// <summary>
    /// Same grouping as `CreateIndexTable`, but it reads the dictionary's values and ignores its
    /// keys, so the same `long` property rules apply.
    /// </summary>
    private static Dictionary<long, List<T>> CreateIndexTableFromDictionary<T>(Dictionary<long, T> rawData, string idName)
    {
      var table = new Dictionary<long, List<T>>();

      System.Reflection.PropertyInfo idProperty = typeof(T).GetProperty(idName);

      foreach (var kvp in rawData)
      {
        long id = (long)idProperty.GetValue(kvp.Value, null);
        if (!table.ContainsKey(id))
        {
          table.Add(id, new List<T>());
        }
        table[id].Add(kvp.Value);
      }

      return table;
    }

    /// <summary>
    /// Returns the first entry whose `Feature` equals `featureName`, or null.
    /// </summary>
    public FeatureUnlocks GetFeatureUnlock(string featureName)
    {
      return this.FeatureUnlocks.Find(delegate(FeatureUnlocks f)
                                {
                                  return f.Feature == featureName;
                                }
      );
    }

    /// <summary>
    /// Matches the player level exactly and lets the VIP requirement be at most `vipLevel`.
    /// Example: an unlock at player level 5 with VIP 2 is returned for (5, 3) but not for (5, 1) or
    /// (6, 3).
    /// </summary>
    public List<FeatureUnlocks> GetAllFeatureUnlockByPlayerLevel(int playerLevel, int vipLevel)
    {
      return this.FeatureUnlocks.FindAll(delegate(FeatureUnlocks f)
                                  {
                                    return f.PlayerLevel == playerLevel && !(f.VipLevel > vipLevel);
                                  }
      );
    }

    public List<Item> GetItemsByType(string type)
    {
      // Copies the values into a list so that `List.FindAll` can filter them by `Type`.
      List<Item> allItems = new List<Item>(Item.Values);
      return allItems.FindAll(delegate(Item i)
                          {
                            return i.Type == type;
                          }
             );
    }

    /// <summary>
    /// Returns the value the dictionary's enumerator yields first. The code does not check the
    /// result of `MoveNext`, so an empty table leaves `Current` at its default.
    /// </summary>
    public SurvivalRegion GetFirstSurvivalRegion()
    {
      Dictionary<int, SurvivalRegion> survivalRegions = this.SurvivalRegion;
      Dictionary<int, SurvivalRegion>.Enumerator e = survivalRegions.GetEnumerator();
      e.MoveNext();
      return e.Current.Value;
    }

    public Event GetCurrentEvent()
    {
      // Returns the first event flagged `IsActive`, in dictionary enumeration order, or null when
      // none is active.
      foreach(Event e in this.Event.Values)
      {
        if(e.IsActive)
        {
          return e;
        }
      }
      return null;
    }

    public Event GetEvent(int id)
    {
      // Checks the key first, so an unknown id gives null instead of `KeyNotFoundException`.
      if(this.Event.ContainsKey(id))
      {
        return this.Event[id];
      }
      return null;
    }

    /// <summary>
    /// Collects the leagues of one event. An unknown event id gives an empty list.
    /// </summary>
    public List<ArenaLeague> GetLeagues(int eventId)
    {
      List<ArenaLeague> res = new List<ArenaLeague>();

      foreach(ArenaLeague l in this.ArenaLeague.Values)
      {
        if(l.EventId == eventId)
        {
          res.Add(l);
        }
      }

      // Sort the leagues by league Id.
      res.Sort(delegate(ArenaLeague a, ArenaLeague b)
               {
                 return a.LeagueId.CompareTo(b.LeagueId);
               }
      );

      return res;
    }

    /// <summary>
    /// Filters on both event and league, then sorts ascending by `BucketUpper`, so the lowest upper
    /// bound comes first.
    /// </summary>
    public List<LeaderboardRewards> GetLeaderBoardRewards(int eventId, int leagueId)
    {
      List<LeaderboardRewards> res = new List<LeaderboardRewards>();

      foreach(LeaderboardRewards l in this.LeaderboardRewards.Values)
      {
        if(l.EventId == eventId && l.LeagueId == leagueId)
        {
          res.Add(l);
        }
      }

      // Sort the rewards by bucket upper ranking
      res.Sort(delegate(LeaderboardRewards a, LeaderboardRewards b)
               {
                 return a.BucketUpper.CompareTo(b.BucketUpper);
               }
      );

      return res;
    }

    /// <summary>
    /// Returns the event and league's EP rewards in ascending `EpThreshold` order, which
    /// `GetNextEpReward` depends on.
    /// </summary>
    public List<EpRewards> GetEpRewards(int eventId, int leagueId)
    {
      List<EpRewards> res = new List<EpRewards>();

      foreach(EpRewards l in this.EpRewards.Values)
      {
        if(l.EventId == eventId && l.LeagueId == leagueId)
        {
          res.Add(l);
        }
      }

      // Sort the rewards by ep threshold
      res.Sort(delegate(EpRewards a, EpRewards b)
               {
                 return a.EpThreshold.CompareTo(b.EpThreshold);
               }
      );

      return res;
    }

    /// <summary>
    /// Returns the event and league's battle rewards in ascending `WinStreak` order.
    /// </summary>
    public List<ArenaBattleRewards> GetArenaBattleRewards(int eventId, int leagueId)
    {
      List<ArenaBattleRewards> res = new List<ArenaBattleRewards>();

      foreach(ArenaBattleRewards a in this.ArenaBattleRewards)
      {
        if(a.EventId == eventId && a.LeagueId == leagueId)
        {
          res.Add(a);
        }
      }

      // Sort the rewards by win streak
      res.Sort(delegate(ArenaBattleRewards a, ArenaBattleRewards b)
               {
                 return a.WinStreak.CompareTo(b.WinStreak);
               }
      );

      return res;
    }

    /// <summary>
    /// Reuses the sorted list from the overload above and returns the first entry with exactly this
    /// win streak, or null.
    /// </summary>
    public ArenaBattleRewards GetArenaBattleRewards(int eventId, int leagueId, int winstreak)
    {
      List<ArenaBattleRewards> rewards = GetArenaBattleRewards(eventId, leagueId);
        foreach(ArenaBattleRewards a in rewards)
        {
          if(a.WinStreak == winstreak)
          {
            return a;
          }
        }

      return null;
    }

    /// <summary>
    /// Because the list is ascending, the first threshold strictly above `currentEP` is the next
    /// reward. Example: thresholds 100, 200 and 300 with `currentEP` 200 give the 300 entry. With
    /// `currentEP` 300, null is returned.
    /// </summary>
    public EpRewards GetNextEpReward(int eventId, int leagueId, int currentEP)
    {
      List<EpRewards> rewards = GetEpRewards(eventId, leagueId);

      foreach(EpRewards r in rewards)
      {
        if(r.EpThreshold > currentEP)
        {
          return r;
        }
      }

      return null;
    }

    /// <summary>
    /// Cache key for the family-only query. The two key formats ("fid:3" versus "fid:3;osv:2") let
    /// both overloads share one cache without clashing.
    /// </summary>
    string GetCoreModuleAssignmentCacheKey(int familyId)
    {
      return string.Format("fid:{0}", familyId);
    }

    string GetCoreModuleAssignmentCacheKey(int familyId, int osVersion)
    {
      return string.Format("fid:{0};osv:{1}",familyId,osVersion);
    }

    /// <summary>
    /// Returns the unsorted assignments for a family, memoized per family id. The cached list
    /// itself is handed out, so callers that change it also change later results.
    /// </summary>
    public List<CoreModuleAssignment> GetCoreModuleAssignmentList(int familiId)
    {
      if (_coreModuleAssignmentCache == null)
      {
        _coreModuleAssignmentCache = new Dictionary<string, List<CoreModuleAssignment>>();
      }
      string key = GetCoreModuleAssignmentCacheKey(familiId);
      if (_coreModuleAssignmentCache.ContainsKey(key))
      {
        return _coreModuleAssignmentCache[key];
      }

      List<CoreModuleAssignment> list = new List<CoreModuleAssignment>();
      for (int i = 0; i < CoreModuleAssignment.Count; i++)
      {
        CoreModuleAssignment c = CoreModuleAssignment[i];
        if (c.FamilyId == familiId)
        {
          list.Add(c);
        }
      }
      // Because of the `+1 >=` test, the cache is cleared once it already holds 9 keys, so it
      // never holds more than 9 entries at a time.
      if (_coreModuleAssignmentCache.Count + 1 >= CORE_MODULE_ASSIGNMENT_CACHE_LIMIT)
      {
        _coreModuleAssignmentCache.Clear();
      }
      // An empty result is also cached, so a missing family is not rescanned until the next clear.
      _coreModuleAssignmentCache.Add(key, list);

      return list;
    }

    /// <summary>
    /// Filters on both family and `CoreVer`, sorts by slot, and caches under the combined key.
    /// </summary>
    public List<CoreModuleAssignment> GetCoreModuleAssignmentList(int familiId ,int osVersion)
    {
      if (_coreModuleAssignmentCache == null)
      {
        _coreModuleAssignmentCache = new Dictionary<string, List<CoreModuleAssignment>>();
      }
      string key = GetCoreModuleAssignmentCacheKey(familiId,osVersion);
      if (_coreModuleAssignmentCache.ContainsKey(key))
      {
        return _coreModuleAssignmentCache[key];
      }

      List<CoreModuleAssignment> list = new List<CoreModuleAssignment>();
      for (int i = 0; i < CoreModuleAssignment.Count; i++)
      {
        CoreModuleAssignment c = CoreModuleAssignment[i];
        if (c.FamilyId == familiId && c.CoreVer == osVersion)
        {
          list.Add(c);
        }
      }

      // Sorting happens before caching, so every later cache hit returns the slot-ordered list.
      list.Sort(CompareCoreModuleAssignmentSlot);

      // Same clearing rule as the family-only overload, and it counts keys from both overloads
      // together.
      if (_coreModuleAssignmentCache.Count + 1 >= CORE_MODULE_ASSIGNMENT_CACHE_LIMIT)
      {
        _coreModuleAssignmentCache.Clear();
      }
      _coreModuleAssignmentCache.Add(key, list);

      return list;
    }

    /// <summary>
    /// Puts nulls first and otherwise orders by ascending `Slot`, using the sign of the difference.
    /// </summary>
    int CompareCoreModuleAssignmentSlot(CoreModuleAssignment first, CoreModuleAssignment second)
    {
      if (first == null && second == null)
      {
        return 0;
      }
      if (first == null)
      {
        return -1;
      }
      if (second == null)
      {
        return 1;
      }
      return first.Slot - second.Slot;
    }

    /// <summary>
    /// Caches the full list of entries for the pattern and returns the entry matching `count`, or
    /// the nearest one below it.
    /// </summary>
    public CostPattern GetCostPatternByPatternIdAndCount(int patternId, int count)
    {
      if (_costPatternById == null)
      {
        _costPatternById = new Dictionary<int, List<CostPattern>>();
      }
      // fallback ends as the largest Count not above the requested count, and fallbackPattern holds
      // that entry. Example: counts 1, 2, 3 and a request for 5 give fallback 3, so the entry with
      // Count 3 is returned.
      int fallback = 0;
      CostPattern fallbackPattern = null;
      // Cached path: an exact Count match returns at once. Otherwise, the largest Count below the
      // request wins.
      if (_costPatternById.ContainsKey(patternId))
      {
        // A cached empty list, stored by an earlier lookup that found no entries, leads here to a
        // null result.
        List<CostPattern> list = _costPatternById[patternId];
        if (list == null)
        {
          return null;
        }
        if (list.Count <= 0)
        {
          return null;
        }
        foreach (CostPattern c in list)
        {
          if (c.Count == count)
          {
            return c;
          }
          // Only entries whose Count is below the requested count can become the fallback.
          if ((fallbackPattern == null || fallback < c.Count) && (c.Count < count))
          {
            fallback = c.Count;
            fallbackPattern = c;
          }
        }
        // If no entry is below the requested count, null is returned.
        return fallbackPattern;
      }

      // The first lookup for a pattern never returns an exact match early. With Counts 1, 2, 3 and
      // a request for 2, fallback stops at 2, and the entry with Count 2 is returned.
      List<CostPattern> list2 = new List<CostPattern>();
      foreach (CostPattern c2 in this.CostPattern)
      {
        if (c2.PatternId == patternId)
        {
          list2.Add(c2);
          if ((fallbackPattern == null || fallback < c2.Count) && (c2.Count <= count))
          {
            fallback = c2.Count;
            fallbackPattern = c2;
          }
        }
      }

      // Cleared only when it already holds 5 patterns, so at most 5 are cached. This dictionary is
      // shared with `GetCostPatternByPatternId`.
      if ((this._costPatternById.Count + 1) > COST_PATTERN_CACHE_LIMIT)
      {
        this._costPatternById.Clear();
      }
      // Caches the unsorted list even when it is empty, so later calls take the cached branch
      // above.
      this._costPatternById.Add(patternId, list2);
      if (list2 == null)
      {
        return null;
      }
      if (list2.Count <= 0)
      {
        return null;
      }
      return fallbackPattern;
    }

    /// <summary>
    /// Delegates to the player model held by `SuperNovaModelManager`, so the result depends on that
    /// player's state, not on these tables alone.
    /// </summary>
    public CostPattern GetCurrentCostPatternByPatternId(int patternId)
    {
      return SuperNovaModelManager.Instance.Get<Gamer>().GetCurrentCostPattern(patternId);
    }

    /// <summary>
    /// Returns all entries for a pattern in table order, through the same cache as
    /// `GetCostPatternByPatternIdAndCount`. A list cached by either method serves both.
    /// </summary>
    public List<CostPattern> GetCostPatternByPatternId(int patternId)
    {
      if (_costPatternById == null)
      {
        _costPatternById = new Dictionary<int, List<CostPattern>>();
      }
      if (_costPatternById.ContainsKey(patternId))
      {
        return _costPatternById[patternId];
      }

      List<CostPattern> list = new List<CostPattern>();
      foreach (CostPattern c in this.CostPattern)
      {
        if (c.PatternId == patternId)
        {
          list.Add(c);
        }
      }

      // Same cap as the count lookup: the cache is cleared when it already holds 5 patterns.
      if ((this._costPatternById.Count + 1) > COST_PATTERN_CACHE_LIMIT)
      {
        this._costPatternById.Clear();
      }
      this._costPatternById.Add(patternId, list);

      return list;
    }

    /// <summary>
    /// Collects the texts for one cut-in, sorts them by `Order`, and memoizes the sorted list.
    /// </summary>
    public List<CutinText> GetCutInsById(int id)
    {
      if (_cutInsByCutinid == null)
      {
        _cutInsByCutinid = new Dictionary<int, List<CutinText>>();
      }
      if (_cutInsByCutinid.ContainsKey(id))
      {
        return _cutInsByCutinid[id];
      }

      List<CutinText> list = new List<CutinText>();

      foreach (CutinText c in this.CutinText.Values)
      {
        if (c.CutinId == id)
        {
          list.Add(c);
        }
      }

      list.Sort(CompareCutinByOrder);
      // Cleared when it already holds 10 ids, so up to 10 are kept at once.
      if (CUTIN_CACHE_LIMIT < this._cutInsByCutinid.Count + 1)
      {
        this._cutInsByCutinid.Clear();
      }
      this._cutInsByCutinid.Add(id, list);

      return list;
    }
    /// <summary>
    /// Nulls sort first; otherwise the texts are ordered by ascending `Order`.
    /// </summary>
    int CompareCutinByOrder(CutinText first, CutinText second)
    {
      if (first == null && second == null)
      {
        return 0;
      }
      if (first == null)
      {
        return -1;
      }
      if (second == null)
      {
        return 1;
      }
      return first.Order - second.Order;
    }

    /// <summary>
    /// Returns the campaign's rewards in table order, memoized per campaign. Unlike
    /// `GetDailyBonusRewardTable`, duplicate days do not throw here.
    /// </summary>
    public List<DailyBonusReward> GetDailyCampaignRewardById(int id)
    {
      if (_rewardsByCampaignId == null)
      {
        _rewardsByCampaignId = new Dictionary<int, List<DailyBonusReward>>();
      }
      if (_rewardsByCampaignId.ContainsKey(id))
      {
        return _rewardsByCampaignId[id];
      }

      List<DailyBonusReward> list = new List<DailyBonusReward>();

      // An unknown campaign id produces an empty list, and that empty list is cached too.
      foreach (DailyBonusReward r in this.DailyBonusReward)
      {
        if (r.CampaignId == id)
        {
          list.Add(r);
        }
      }

      // Cleared when it already holds 10 campaigns.
      if (DAILYBONUSREWARD_CACHE_LIMIT < this._rewardsByCampaignId.Count + 1)
      {
        this._rewardsByCampaignId.Clear();
      }
      this._rewardsByCampaignId.Add(id, list);

      return list;
    }

    /// <summary>
    /// Returns the gachas whose banner has the requested size, sorted by banner display order and
    /// cached under a size key.
    /// </summary>
    public List<Gacha> GetGachasByBannerSize(int size)
    {
      if (_gachaByGeneratedKey == null)
      {
        _gachaByGeneratedKey = new Dictionary<string, List<Gacha>>();
      }

      string gachaKey = GetGachaDictionaryKey(size);
      if (_gachaByGeneratedKey.ContainsKey(gachaKey))
      {
        return _gachaByGeneratedKey[gachaKey];
      }

      List<Gacha> list = new List<Gacha>();
      foreach (Gacha g in Gacha.Values)
      {
        StoreBanner banner = g.Banner;
        // Reads `g.Banner.Size` directly, so every gacha scanned must have a banner.
        if (banner.Size == size)
        {
          list.Add(g);
        }
      }

      // Cleared when it already holds 10 sizes.
      if (10 < _gachaByGeneratedKey.Count + 1)
      {
        _gachaByGeneratedKey.Clear();
      }
      // Sorted before caching, so cache hits return the display-ordered list.
      list.Sort(CompareGachasByBannerOrder);
      _gachaByGeneratedKey.Add(gachaKey, list);

      return list;
    }
    /// <summary>
    /// Nulls first; otherwise ascending `Banner.DisplayOrder`, which requires both gachas to have
    /// banners.
    /// </summary>
    int CompareGachasByBannerOrder(Gacha first, Gacha second)
    {
      if (first == null && second == null)
      {
        return 0;
      }
      if (first == null)
      {
        return -1;
      }
      if (second == null)
      {
        return 1;
      }
      return first.Banner.DisplayOrder - second.Banner.DisplayOrder;
    }
    /// <summary>
    /// Example: size 2 gives the key "bs:2".
    /// </summary>
    string GetGachaDictionaryKey(int bannerSize)
    {
      return string.Format("bs:{0}", bannerSize);
    }


    #region IMetaManager method
    /// <summary>
    /// Reads the shared master data from `SuperNovaModelManager`. When it is absent, a new empty
    /// instance is returned but not stored, so each such access builds a separate object with its
    /// own caches.
    /// </summary>
    public static MasterData instance
    {
      get
      {
        var data = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
        if (data == null)
        {
          data = new MasterData();
        }
        return data;
      }
    }
  }
  #endregion
}
