/*
 * Answers lookups on the loaded master data tables: single rows by id, rows grouped by a shared
 * field, the lowest-grade pilot or robot of each family, stages by reward or region, and a
 * time-to-cost conversion. Most grouped lookups keep their results in per-kind dictionaries that
 * are created on the first call and emptied once they already hold ten entries, so each holds at
 * most ten keys. Callers receive the cached list or dictionary itself, so changes they make to it
 * show in later calls with the same key. A few indexes by id are built once from the whole table
 * on first use, and later changes to that table do not reach them. The AI chip filter set lives
 * here as well, added and removed per filter kind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using System.Linq;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Common;
using static BridaFen.Robocon.Domain.Model.Const;

namespace ThriftMasterData
{
  public partial class MasterData : TAbstractBase, TBase
  {
    /// <summary>
    /// Scans the whole GachaBucket table for rows with this bucket id and caches the list under a
    /// "gbid:" key. An id with no rows is cached as an empty list, so a later call returns it
    /// without scanning again.
    /// </summary>
    public List<GachaBucket> GetGachaBucketByBucketID(int id)
    {
      if (_gachaBucketsByGeneratedKey == null)
      {
        _gachaBucketsByGeneratedKey = new Dictionary<string, List<GachaBucket>>();
      }
      var key = GetGachaBucketDictionaryKey(id);
      if (_gachaBucketsByGeneratedKey.ContainsKey(key))
      {
        return _gachaBucketsByGeneratedKey[key];
      }
      var retVal = new List<GachaBucket>();
      foreach(GachaBucket bucket in GachaBucket)
      {
        if (bucket.GachaBucketId == id)
        {
          retVal.Add(bucket);
        }
      }
      // Count + 1 > 10 is true once ten keys are held, so the eleventh distinct key clears all ten
      // and then becomes the only entry.
      if (_gachaBucketsByGeneratedKey.Count + 1 > 10)
      {
        _gachaBucketsByGeneratedKey.Clear();
      }
      _gachaBucketsByGeneratedKey.Add(key, retVal);
      return retVal;
    }
    private string GetGachaBucketDictionaryKey(int id)
    {
      string retVal = $"gbid:{id}";
      return retVal;
    }


    /// <summary>
    /// Works like GetGachaBucketByBucketID, matching GachaOffer rows on GachaId and caching under a
    /// "gid:" key. That prefix is also used for tutorial keys, but those live in separate
    /// dictionaries and cannot collide.
    /// </summary>
    public List<GachaOffer> GetGachaOffersByGachaID(int id)
    {
      if (_gachaOffersByGeneratedKey == null)
      {
        _gachaOffersByGeneratedKey = new Dictionary<string, List<GachaOffer>>();
      }
      var key = GetGachaOfferDictionaryKey(id);
      if (_gachaOffersByGeneratedKey.ContainsKey(key))
      {
        return _gachaOffersByGeneratedKey[key];
      }

      var retVal = new List<GachaOffer>();
      foreach (GachaOffer offer in GachaOffer)
      {
        if (offer.GachaId == id)
        {
          retVal.Add(offer);
        }
      }
      if (_gachaOffersByGeneratedKey.Count + 1 > 10)
      {
        _gachaOffersByGeneratedKey.Clear();
      }
      _gachaOffersByGeneratedKey.Add(key, retVal);
      return retVal;
    }

    private string GetGachaOfferDictionaryKey(int gachaId)
    {
      string retVal = "gid:" + gachaId;
      return retVal;
    }

    /// <summary>
    /// The id index is built from the full GachaOffer table on the first call and never rebuilt.
    /// Dictionary.Add throws if two offers share an Id.
    /// </summary>
    public GachaOffer GetGachaOfferByID(int id)
    {
      if (_gachaOffersById == null)
      {
        _gachaOffersById = new Dictionary<int, GachaOffer>();
        foreach (GachaOffer offer in GachaOffer)
        {
          _gachaOffersById.Add(offer.Id, offer);
        }
      }
      if (_gachaOffersById.ContainsKey(id))
      {
        return _gachaOffersById[id];
      }
      return null;
    }

    /// <summary>
    /// Returns only news that is live and marked for the news list. The list is built fresh on
    /// every call and is never cached.
    /// </summary>
    public List<News> GetActiveNews(bool sort = true)
    {
      List<News> retVal = new List<News>();

      foreach (News news in News.Values)
      {
        if (news.IsLive && news.NewsList)
        {
          retVal.Add(news);
        }
      }

      if (sort)
      {
        retVal.Sort(NewsSort);
      }
      return retVal;
    }

    /// <summary>
    /// Keeps live announcements that the current Gamer has not read. A sort puts the highest
    /// AnnouncementDisplayOrder first, for example orders 1, 5 and 3 become 5, 3, 1.
    /// </summary>
    public List<News> GetNewsAnnouncements(bool sort = true)
    {
      // Reads the current Gamer from the model manager on every call, so the unread check reflects
      // the latest read state.
      var gamer = SuperNovaModelManager.Instance.Get<Gamer>();

      List<News> retVal = new List<News>();
      foreach (News news in News.Values)
      {
        if (news.IsLive && news.Announcement && gamer.IsNewsUnread(news.Id))
        {
          retVal.Add(news);
        }
      }

      if (sort)
      {
        retVal.Sort( (x, y) => y.AnnouncementDisplayOrder.CompareTo(x.AnnouncementDisplayOrder));        
      }

      return retVal;
    }

    /// <summary>
    /// Comparison for GetActiveNews. Null items sort before non-null ones. When exactly one of the
    /// two items is unread, that one comes first. Otherwise, whether both are unread or both are
    /// read, the newer StartAt comes first and Title breaks ties.
    /// </summary>
    private int NewsSort(News a, News b)
    {
      Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
      if (a == null && b == null)
      {
        return 0;
      }
      if (a == null)
      {
        return -1;
      }
      if (b == null)
      {
        return 1;
      }
      // This block is entered when at least one of the two is read. If both are read, neither
      // inner test returns, and the order falls through to StartAt.
      if (!gamer.IsNewsUnread(a.Id) || !gamer.IsNewsUnread(b.Id))
      {
        if (gamer.IsNewsUnread(a.Id))
        {
          return -1;
        }
        if (gamer.IsNewsUnread(b.Id))
        {
          return 1;
        }
      }
      int retVal = b.StartAt.CompareTo(a.StartAt);
      if (retVal != 0)
      {
        return retVal;
      }
      return a.Title.CompareTo(b.Title);
    }

    /// <summary>
    /// Looks a notification up by name with an ordinal, case-sensitive comparison and keeps the
    /// first match. Only hits are cached, so a name with no match scans the table on every call.
    /// </summary>
    public Notification GetNotificationByName(string name)
    {
      if (_notificationsByGeneratedKey == null)
      {
        _notificationsByGeneratedKey = new Dictionary<string, Notification>();
      }
      var key = GetNotificationDictionaryKey(name);
      if (_notificationsByGeneratedKey.ContainsKey(key))
      {
        return _notificationsByGeneratedKey[key];
      }

      Notification retVal = null;
      foreach (Notification notification in Notification.Values)
      {
        if (notification.Name.Equals(name))
        {
          retVal = notification;
          break;
        }
      }
      if(retVal == null)
      {
        return null;
      }
      if (_notificationsByGeneratedKey.Count + 1 > 10)
      {
        _notificationsByGeneratedKey.Clear();
      }
      _notificationsByGeneratedKey.Add(key, retVal);
      
      return retVal;
    }

    private string GetNotificationDictionaryKey(string name)
    {
      string retVal = $"n:{name}";
      return retVal;
    }

    /// <summary>
    /// Takes one pilot per family from GetUniquePilotsDictionary and orders them with sortComparer
    /// when one is given. Without a comparer, the list follows the dictionary's enumeration order.
    /// </summary>
    public List<Pilot> GetUniquePilots(HashSet<Func<Pilot, bool>> filters = null, Comparer <Pilot> sortComparer = null)
    {
      Dictionary<int, Pilot> uniquePilots = GetUniquePilotsDictionary(filters);
      var retVal = uniquePilots.Values.ToList();
      if (sortComparer != null)
      {
        retVal.Sort(sortComparer);
      }
      return retVal;
    }

    /// <summary>
    /// A family enters the result only through a pilot that passes every filter. After that, any
    /// later pilot of the same family with a lower Grade replaces the held pilot. For example,
    /// grades 3 then 1 leave grade 1, while grades 1 then 3 keep grade 1.
    /// </summary>
    public Dictionary<int, Pilot> GetUniquePilotsDictionary(HashSet<Func<Pilot, bool>> filters = null)
    {
      var uniquePilots = new Dictionary<int, Pilot>();

      foreach (Pilot pilot in Pilot.Values)
      {
        if (uniquePilots.ContainsKey(pilot.FamilyId))
        {
          if (uniquePilots[pilot.FamilyId].Grade > pilot.Grade)
          {
            uniquePilots[pilot.FamilyId] = pilot;
          }
        }
        else
        {
          if (FilterPilot(filters, pilot))
          {
            uniquePilots.Add(pilot.FamilyId, pilot);
          }
        }
      }
      return uniquePilots;
    }

    /// <summary>
    /// Builds the full, unfiltered per-family dictionary on every call and returns that family's
    /// pilot, or null if the family has none.
    /// </summary>
    public Pilot GetUniquePilot(int familyId)
    {
      var allUnique = this.GetUniquePilotsDictionary();
      if (allUnique.ContainsKey(familyId) == false)
      {
        return null;
      }

      return allUnique[familyId];
    }

    /// <summary>
    /// A null filter set passes every pilot. Otherwise all filters must return true, and the first
    /// false one stops the check, so an empty set also passes.
    /// </summary>
    private bool FilterPilot(HashSet<Func<Pilot, bool>> filters, Pilot pilot)
    {
      if (filters == null)
      {
        return true;
      }

      foreach (Func<Pilot, bool> filter in filters)
      {
        if (filter(pilot) == false)
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Returns all pilots of one family sorted by ascending Grade, cached by familyId under the
    /// ten-key limit.
    /// </summary>
    public List<Pilot> GetPilotsByFamily(int familyId)
    {
      if (_cachedPilotsByFamilyId == null)
      {
        _cachedPilotsByFamilyId = new Dictionary<int, List<Pilot>>();
      }
      if (_cachedPilotsByFamilyId.ContainsKey(familyId))
      {
        return _cachedPilotsByFamilyId[familyId];
      }

      var retValue = new List<Pilot>();
      foreach (Pilot pilot in Pilot.Values)
      {
        if (pilot.FamilyId == familyId)
        {
          retValue.Add(pilot);
        }
      }
      retValue.Sort((Pilot a, Pilot b) => a.Grade.CompareTo(b.Grade));

      if (_cachedPilotsByFamilyId.Count + 1 > 10)
      {
        _cachedPilotsByFamilyId.Clear();
      }
      _cachedPilotsByFamilyId.Add(familyId, retValue);
      return retValue;
    }

    /// <summary>
    /// The typed getters below all return null for an unknown id instead of throwing as the
    /// dictionary indexer would.
    /// </summary>
    public Robot GetRobot(int productID)
    {
      if (!Robot.ContainsKey(productID))
      {
        return null;
      }
      return Robot[productID];
    }

    public RobotModule GetRobotModule(int productID)
    {
      if (!RobotModule.ContainsKey(productID))
      {
        return null;
      }
      return RobotModule[productID];
    }

    public CoreModule GetCoreModule(int productID)
    {
      if (!CoreModule.ContainsKey(productID))
      {
        return null;
      }
      return CoreModule[productID];
    }

    public CoreSubmodule GetCoreSubModule(int productID)
    {
      if (!CoreSubmodule.ContainsKey(productID))
      {
        return null;
      }
      return CoreSubmodule[productID];
    }

    public Item GetItem(int productID)
    {
      if (!Item.ContainsKey(productID))
      {
        return null;
      }
      return Item[productID];
    }

    public ASC GetASC(int productID)
    {
      if (!ASC.ContainsKey(productID))
      {
        return null;
      }
      return ASC[productID];
    }

    public Pilot GetPilot(int productID)
    {
      if (!Pilot.ContainsKey(productID))
      {
        return null;
      }
      return Pilot[productID];
    }

    public PilotModule GetPilotModule(int productID)
    {
      if (!PilotModule.ContainsKey(productID))
      {
        return null;
      }
      return PilotModule[productID];
    }

    /// <summary>
    /// Converts the enum to its int value and forwards to the int overload.
    /// </summary>
    public List<ProductGoTo> GetProductGoTos(ProductType productType, int productId, bool sortByDestType = true)
    {
      return GetProductGoTos((int)productType, productId, sortByDestType);
    }

    /// <summary>
    /// Selects active go-to entries for one product. An empty or missing table gives a new empty
    /// list. Sorting is by DestType, then DestId, then DestComment, and the result is a new list
    /// built on every call.
    /// </summary>
    public List<ProductGoTo> GetProductGoTos(int productType, int productId, bool sortByDestType = true)
    {
      if (ProductGoTo == null || ProductGoTo.Count == 0)
      {
        return new List<ProductGoTo>();
      }

      IEnumerable<ProductGoTo> productGoTos = ProductGoTo.Where(pgt => pgt.ProductType == productType && pgt.ProductId == productId && pgt.IsActive);
      if (sortByDestType)
      {
        productGoTos = productGoTos.OrderBy(pgt => pgt.DestType).ThenBy(pgt => pgt.DestId).ThenBy(pgt => pgt.DestComment);
      }
      return productGoTos.ToList();
    }

    /// <summary>
    /// Groups Reward rows by RewardId, with the same ten-key caching as the other grouped lookups.
    /// </summary>
    public List<Reward> GetRewardsByID(int id)
    {
      if (_rewardsByRewardid == null)
      {
        _rewardsByRewardid = new Dictionary<int, List<Reward>>();
      }
      if (_rewardsByRewardid.ContainsKey(id))
      {
        return _rewardsByRewardid[id];
      }
      var retVal = new List<Reward>();
      foreach (Reward reward in Reward)
      {
        if (reward.RewardId == id)
        {
          retVal.Add(reward);
        }
      }
      if (10 < _rewardsByRewardid.Count + 1)
      {
        _rewardsByRewardid.Clear();
      }
      _rewardsByRewardid.Add(id, retVal);
      return retVal;
    }

    /// <summary>
    /// A linear scan that returns the first row matching all four fields, or null. Nothing is
    /// cached.
    /// </summary>
    public Reward GetReward(int rewardId, int productId, int productType, int quantity)
    {
      for (int i = 0; i < Reward.Count; i++)
      {
        Reward reward = Reward[i];
        if (reward.RewardId != rewardId)
        {
          continue;
        }
        if (reward.ProductId != productId)
        {
          continue;
        }
        if (reward.ProductType != productType)
        {
          continue;
        }
        if (reward.Quantity != quantity)
        {
          continue;
        }
        return reward;
      }
      return null;
    }

    /// <summary>
    /// Works like GetUniquePilots for robots, applying the optional comparer to one robot per
    /// family.
    /// </summary>
    public List<Robot> GetUniqueRobots(HashSet<Func<Robot, bool>> filters = null, Comparer <Robot> sortComparer = null)
    {
      Dictionary<int, Robot> uniqueRobots = GetUniqueRobotsDictionary(filters);
      var retVal = uniqueRobots.Values.ToList();
      if (sortComparer != null)
      {
        retVal.Sort(sortComparer);
      }
      return retVal;
    }

    /// <summary>
    /// Differs from the pilot version in one way: a lower-grade robot replaces the held one only if
    /// it also passes the filters. Each kept robot is therefore the lowest-grade robot that passes,
    /// among those seen after the family's first passing robot.
    /// </summary>
    public Dictionary<int, Robot> GetUniqueRobotsDictionary(HashSet<Func<Robot, bool>> filters = null)
    {
      var uniqueRobots = new Dictionary<int, Robot>();

      foreach (Robot robot in Robot.Values)
      {
        if (uniqueRobots.ContainsKey(robot.FamilyId))
        {
          if (uniqueRobots[robot.FamilyId].Grade > robot.Grade && FilterRobot(filters, robot))
          {
            uniqueRobots[robot.FamilyId] = robot;
          }
        }
        else
        {
          if (FilterRobot(filters, robot))
          {
            uniqueRobots.Add(robot.FamilyId, robot);
          }
        }
      }
      return uniqueRobots;
    }

    /// <summary>
    /// Uses the unfiltered dictionary, which is rebuilt on each call.
    /// </summary>
    public Robot GetUniqueRobot(int familyId)
    {
      var allUnique = this.GetUniqueRobotsDictionary();
      if(allUnique.ContainsKey(familyId) == false)
      {
        return null;
      }

      return allUnique[familyId];
    }

    private bool FilterRobot(HashSet<Func<Robot, bool>> filters, Robot robot)
    {
      if (filters == null)
      {
        return true;
      }

      foreach (Func<Robot, bool> filter in filters)
      {
        if (filter(robot) == false)
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Returns all robots of a family sorted by ascending Grade, cached under the ten-key limit.
    /// GetRobot(familyId, grade, enemy) depends on this list.
    /// </summary>
    public List<Robot> GetRobotsByFamily(int familyId)
    {
      if (_robotsByFamilyId == null)
      {
        _robotsByFamilyId = new Dictionary<int, List<Robot>>();
      }
      if (_robotsByFamilyId.ContainsKey(familyId))
      {
        return _robotsByFamilyId[familyId];
      }

      var retValue = new List<Robot>();
      foreach (Robot robot in Robot.Values)
      {
        if (robot.FamilyId == familyId)
        {
          retValue.Add(robot);
        }
      }
      retValue.Sort((Robot a, Robot b) => a.Grade.CompareTo(b.Grade));

      if (_robotsByFamilyId.Count + 1 > 10)
      {
        _robotsByFamilyId.Clear();
      }
      _robotsByFamilyId.Add(familyId, retValue);
      return retValue;
    }

    /// <summary>
    /// Returns the first robot in the grade-sorted family list with this grade and an EnemyOnly
    /// flag equal to enemy. For example, enemy = false skips enemy-only variants of the same grade.
    /// </summary>
    public Robot GetRobot(int familyId, int grade, bool enemy = false)
    {
      List<Robot> familyRobots = GetRobotsByFamily(familyId);
      foreach (Robot fr in familyRobots)
      {
        if (fr.Grade == grade && fr.EnemyOnly == enemy)
        {
          return fr;
        }
      }
      return null;
    }

    /// <summary>
    /// Levels at or below 0, or above the row count, give null without a scan. The fast path
    /// assumes level n sits at index n - 1, and it falls back to a full scan when it does not. For
    /// example, rows with levels 1, 2, 3 find level 2 at index 1 directly.
    /// </summary>
    public RobotLevel GetRobotLevel(int level)
    {
      if (0 >= level || level > RobotLevel.Count)
      {
        return null;
      }
      RobotLevel quick = RobotLevel[level - 1];
      if (quick.Level == level)
      {
        return quick;
      }
      foreach (RobotLevel l in RobotLevel)
      {
        if (l.Level == level)
        {
          return l;
        }
      }
      return null;
    }

    /// <summary>
    /// Maps each level to its SkillLevel row for one pattern, caching per pattern under the ten-key
    /// limit. Dictionary.Add throws if a pattern has two rows with the same Level.
    /// </summary>
    public Dictionary<int, SkillLevel> GetSkillLevelsForPattern(int patternId)
    {
      if (_skillLevelByPatternId == null)
      {
        _skillLevelByPatternId = new Dictionary<int, Dictionary<int, SkillLevel>>();
      }

      if (_skillLevelByPatternId.ContainsKey(patternId))
      {
        return _skillLevelByPatternId[patternId];
      }

      var retVal = new Dictionary<int, SkillLevel>();
      foreach (SkillLevel level in SkillLevel)
      {
        if (level.PatternId == patternId)
        {
          retVal.Add(level.Level, level);
        }
      }
      if (_skillLevelByPatternId.Count + 1 > 10)
      {
        _skillLevelByPatternId.Clear();
      }
      _skillLevelByPatternId.Add(patternId, retVal);
      return retVal;
    }

    /// <summary>
    /// Finds stages whose repeatable rewards include this product. Non-repeat rewards are ignored.
    /// The result shares _stageByKeyDictionary with GetStageByRegion, and the "t:" and "rid:" key
    /// prefixes keep the two kinds of entries apart.
    /// </summary>
    public List<Stage> GetStageByReward(ProductType type, int productId)
    {
      if (_stageByKeyDictionary == null)
      {
        _stageByKeyDictionary = new Dictionary<string, List<Stage>>();
      }
      var key = GetStageDictionaryKey(type, productId);
      if (_stageByKeyDictionary.ContainsKey(key))
      {
        return _stageByKeyDictionary[key];
      }

      var retVal = new List<Stage>();

      foreach (Stage stage in Stage.Values)
      {
        // Core modules and core submodules are not offered from stages whose region ignores core
        // modules, so those stages are left out for these two product types only.
        if ((type == ProductType.CoreModule || type == ProductType.CoreSubmodule) && stage.Region.IsCoreModuleIgnored)
        {
          continue;
        }

        Reward[] rewards = stage.Rewards;

        bool found = false;

        foreach (Reward reward in rewards)
        {
          if (!reward.Repeat)
          {
            continue;
          }

          if (reward.ProductEnumType == type && reward.ProductId == productId)
          {
            found = true;
            break;
          }
        }

        if (found)
        {
          retVal.Add(stage);
        }
      }

      _stageByKeyDictionary.Add(key, retVal);
      return retVal;
    }

    /// <summary>
    /// Collects every stage in the region, caching the list under a "rid:" key.
    /// </summary>
    public List<Stage> GetStageByRegion(int regionId)
    {
      if (_stageByKeyDictionary == null)
      {
        _stageByKeyDictionary = new Dictionary<string, List<Stage>>();
      }
      var key = GetStageDictionaryKey(regionId);
      if (_stageByKeyDictionary.ContainsKey(key))
      {
        return _stageByKeyDictionary[key];
      }

      var retVal = new List<Stage>();

      foreach (Stage stage in Stage.Values)
      {
        if (stage.RegionId == regionId)
        {
          
        }
        else
        {
          continue;
        }

        retVal.Add(stage);
      }

      _stageByKeyDictionary.Add(key, retVal);
      return retVal;
    }

    private string GetStageDictionaryKey(ProductType type, int id)
    {
        string retVal = $"t:{type};id:{id}";
        return retVal;
    }
    private string GetStageDictionaryKey(int regionId)
    {
      string retVal = $"rid:{regionId}";
      return retVal;
    }

    /// <summary>
    /// Selects stores whose banner has this size and sorts them by ascending banner DisplayOrder,
    /// caching under a "bs:" key with the ten-key limit.
    /// </summary>
    public List<Store> GetStoresByBannerSize(int size)
    {
      if (_storesByGeneratedKey == null)
      {
        _storesByGeneratedKey = new Dictionary<string, List<Store>>();
      }
      var key = GetStoreDictionaryKey(size);
      if (_storesByGeneratedKey.ContainsKey(key))
      {
        return _storesByGeneratedKey[key];
      }
      List<Store> stores = new List<Store>();
      foreach(Store store in Store.Values)
      {
        StoreBanner banner = store.Banner;
        if(banner.Size == size)
        {
          stores.Add(store);
        }
      }
      if (_storesByGeneratedKey.Count + 1 > 10)
      {
        _storesByGeneratedKey.Clear();
      }
      stores.Sort(new Comparison<Store>(this.CompareStoresByBannerOrder));
      _storesByGeneratedKey.Add(key, stores);
      return stores;
    }

    /// <summary>
    /// Null stores sort first. Otherwise the DisplayOrder difference orders them, so 2 against 5
    /// gives -3 and the store with 2 comes first.
    /// </summary>
    private int CompareStoresByBannerOrder(Store first, Store second)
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

    private string GetStoreDictionaryKey(int bannerSize)
    {
      string retVal = $"bs:{bannerSize}";
      return retVal;
    }

    /// <summary>
    /// Filters StoreBucket values on StoreId, caching per store id under the ten-key limit. The
    /// initial capacity of 10 matches that limit.
    /// </summary>
    public List<StoreBucket> GetStoreBucketsByStoreId(int storeId)
    {
      if (_storeBucketsByKey == null)
      {
        _storeBucketsByKey = new Dictionary<int, List<StoreBucket>>(10);
      }

      if (_storeBucketsByKey.ContainsKey(storeId))
      {
        return _storeBucketsByKey[storeId];
      }

      var ret = ( from sb in this.StoreBucket
                  where sb.Value.StoreId == storeId
                  select sb.Value ).ToList();

      if (_storeBucketsByKey.Count + 1 > 10)
      {
        _storeBucketsByKey.Clear();
      }
      _storeBucketsByKey.Add(storeId, ret);
      return ret;
    }

    /// <summary>
    /// The id index is built once from the whole StoreBucketItem list. A duplicate Id makes Add
    /// throw.
    /// </summary>
    public StoreBucketItem GetStoreBucketItemByID(int id)
    {
      if(_storeBucketItemsByID == null)
      {
        _storeBucketItemsByID = new Dictionary<int, StoreBucketItem>(StoreBucketItem.Count);
        for(int i = 0; i < StoreBucketItem.Count; i++)
        {
          _storeBucketItemsByID.Add(StoreBucketItem[i].Id, StoreBucketItem[i]);
        }
      }

      if (_storeBucketItemsByID.ContainsKey(id))
      {
        return _storeBucketItemsByID[id];
      }
      return null;
    }

    /// <summary>
    /// FindAll returns a new list of items for the bucket, which is then cached per bucket id.
    /// </summary>
    public List<StoreBucketItem> GetStoreBucketItemByBucketId(int bucketId)
    {
      if (_storeBucketItemsByKey == null)
      {
        _storeBucketItemsByKey = new Dictionary<int, List<StoreBucketItem>>(10);
      }

      if (_storeBucketItemsByKey.ContainsKey(bucketId))
      {
        return _storeBucketItemsByKey[bucketId];
      }

      var ret = StoreBucketItem.FindAll(bi => bi.StoreBucketId == bucketId);

      if (_storeBucketItemsByKey.Count + 1 > 10)
      {
        _storeBucketItemsByKey.Clear();
      }
      _storeBucketItemsByKey.Add(bucketId, ret);
      return ret;
    }

    /// <summary>
    /// Sums the cost over time tiers in table order, so the tiers are expected to be ascending and
    /// contiguous. Each tier the time passes adds its full span times its rate, and the tier
    /// holding the time adds only the part up to it. The total is rounded up. For example, with
    /// tiers 0–60 at rate 1 and 60–3600 at rate 0.5, 61 seconds gives 60 + 0.5 = 60.5, which
    /// becomes 61. A time beyond the last tier adds every full tier.
    /// </summary>
    public int GetASCForTime(int seconds)
    {
      double totalCost = 0.0;
      foreach (TimeCost cost in TimeCost)
      {
        if (seconds > cost.ToTime)
        {
          totalCost += (cost.ConversionRate*(cost.ToTime - cost.FromTime));
        }
        else
        {
          totalCost += (cost.ConversionRate*(seconds - cost.FromTime));
          break;
        }
      }

      return (int)Math.Ceiling(totalCost);
    }

    /// <summary>
    /// Narrows the time to int before the tier calculation.
    /// </summary>
    public int GetASCForTime(long seconds)
    {
        return GetASCForTime((int)seconds);
    }

    /// <summary>
    /// Groups tutorial actions by GroupId, keeping table order and the ten-key cache limit.
    /// </summary>
    public List<TutorialAction> GetTutorialActionsByGroupId(int groupId)
    {
      if(_tutorialActionsByGroup == null)
      {
        _tutorialActionsByGroup = new Dictionary<string, List<TutorialAction>>();
      }
      var key = GetTutorialActionsDictionaryKey(groupId);
      if(_tutorialActionsByGroup.ContainsKey(key))
      {
        return _tutorialActionsByGroup[key];
      }

      var retVal = new List<TutorialAction>();

      foreach (TutorialAction action in TutorialAction)
      {
        if (action.GroupId == groupId)
        {
          retVal.Add(action);
        }
      }

      if (_tutorialActionsByGroup.Count + 1 > 10)
      {
        _tutorialActionsByGroup.Clear();
      }
      _tutorialActionsByGroup.Add(key, retVal);

      return retVal;
    }

    private string GetTutorialActionsDictionaryKey(int groupId)
    {
      string retVal = "gid:" + groupId;
      return retVal;
    }

    /// <summary>
    /// Groups tutorial conditions by GroupId in the same way as the tutorial actions, in a separate
    /// cache.
    /// </summary>
    public List<TutorialCondition> GetTutorialConditionByGroupId(int groupId)
    {
      if(_tutorialConditionsByGroup == null)
      {
        _tutorialConditionsByGroup = new Dictionary<string, List<TutorialCondition>>();
      }

      var key = GetTutorialConditionDictionaryKey(groupId);

      if (_tutorialConditionsByGroup.ContainsKey(key))
      {
        return _tutorialConditionsByGroup[key];
      }

      var retVal = new List<TutorialCondition>();

      foreach (TutorialCondition condition in TutorialCondition)
      {
        if (condition.GroupId == groupId)
        {
          retVal.Add(condition);
        }
      }

      if (_tutorialConditionsByGroup.Count + 1 > 10)
      {
        _tutorialConditionsByGroup.Clear();
      }
      _tutorialConditionsByGroup.Add(key, retVal);

      return retVal;
    }

    private string GetTutorialConditionDictionaryKey(int groupId)
    {
      string retVal = "gid:" + groupId;
      return retVal;
    }

    /// <summary>
    /// Built once on first access. It collects items whose Type, with surrounding whitespace
    /// removed, equals XP_ITEM_TYPE exactly, so case differences do not match.
    /// </summary>
    public List<Item> XPBoosts
    {
      get
      {
        if( _xpBoostItems == null )
        {
          _xpBoostItems = new List<Item>();
          foreach (Item item in Item.Values)
          {
            if (string.Equals(item.Type.Trim(), XP_ITEM_TYPE))
            {
                _xpBoostItems.Add(item);
            }
          }
        }

        return _xpBoostItems;
      }
    }

    /// <summary>
    /// The AI chip filters switched on in the AI lists, by kind. A function is held once; one made
    /// again from the same method and chip counts as the same function.
    /// </summary>
    private Dictionary<AIChip.AIChipFilterType, HashSet<Func<AIChip, bool>>> _aiFilterFunctions;

    /// <summary>
    /// Creates the set for a filter kind on first use. Adding a function that is already held
    /// leaves the set unchanged.
    /// </summary>
    public void AddAIFilterFunction(AIChip.AIChipFilterType type, Func<AIChip, bool> filter)
    {
      if (_aiFilterFunctions == null)
      {
        _aiFilterFunctions = new Dictionary<AIChip.AIChipFilterType, HashSet<Func<AIChip, bool>>>();
      }
      if (!_aiFilterFunctions.ContainsKey(type))
      {
        _aiFilterFunctions.Add(type, new HashSet<Func<AIChip, bool>>());
      }
      _aiFilterFunctions[type].Add(filter);
    }

    /// <summary>
    /// Does nothing for a kind that has never had a filter added. Removing a function that is not
    /// held is also a no-op.
    /// </summary>
    public void RemoveAIFilterFunction(AIChip.AIChipFilterType type, Func<AIChip, bool> filter)
    {
      if (_aiFilterFunctions == null || !_aiFilterFunctions.ContainsKey(type))
      {
        return;
      }
      _aiFilterFunctions[type].Remove(filter);
    }

    /// <summary>
    /// Reports false when nothing was ever added for the kind.
    /// </summary>
    public bool ContainsAIFilterFunction(AIChip.AIChipFilterType type, Func<AIChip, bool> filter)
    {
      if (_aiFilterFunctions == null || !_aiFilterFunctions.ContainsKey(type))
      {
        return false;
      }
      return _aiFilterFunctions[type].Contains(filter);
    }

    /// <summary>
    /// One chip for each distinct range, primary target or defense rate, the first one found in
    /// the AIChip table, to offer as filter choices. EFFECT has no samples and gives null.
    /// </summary>
    public List<AIChip> GetSamples(AIChip.AIChipFilterType type)
    {
      // Picks which chip setting defines a distinct sample. The value is boxed to object so one
      // HashSet can hold any of the three setting types.
      Func<AIChip, object> setting;
      switch (type)
      {
        case ThriftMasterData.AIChip.AIChipFilterType.RANGE:
          setting = chip => chip.Range;
          break;
        case ThriftMasterData.AIChip.AIChipFilterType.PRIMARY_TARGET:
          setting = chip => chip.PrimaryTarget;
          break;
        case ThriftMasterData.AIChip.AIChipFilterType.DEFENSE_RATE:
          setting = chip => chip.DefenseRate;
          break;
        default:
          return null;
      }

      var seen = new HashSet<object>();
      var samples = new List<AIChip>();
      foreach (AIChip chip in AIChip.Values)
      {
        object value = setting(chip);
        // HashSet.Add returns false for a value it already holds, and boxed values compare by
        // Equals. Only the first chip with each distinct setting is kept, in AIChip.Values
        // enumeration order.
        if (seen.Add(value))
        {
          samples.Add(chip);
        }
      }
      return samples;
    }

    public int Version
    {
        get;
        set;
    }
  }
}
