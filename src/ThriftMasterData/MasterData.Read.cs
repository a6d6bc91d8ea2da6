/*
 * Fills a MasterData object from a Thrift protocol stream. Read walks the struct one field header
 * at a time, dispatches on the numeric field ID, and stores each recognised field in the matching
 * property. Nearly every field is a container: either a map whose entries are a key followed by a
 * nested struct, or a list of such structs. Each nested struct parses itself through its own Read
 * on the same protocol. A field whose ID is unknown, or whose wire type differs from the one
 * expected, is consumed with TProtocolUtil.Skip so that the stream stays aligned. Field 1, the I32
 * Version, is the only required field, and reading ends with an exception if it never arrived.
 */
using Thrift.Protocol;

namespace ThriftMasterData {
  /// <summary>
  /// データテーブル
  /// </summary>
  public partial class MasterData : TAbstractBase, TBase
  {
    /// <summary>
    /// Consumes exactly one struct from iprot, from its begin marker through the Stop field and the
    /// end marker. The caller must position the protocol at the struct, and afterwards finds it
    /// just past it. Properties whose fields do not appear in the stream are not assigned here, so
    /// they keep whatever values they held before the call. Every recognised container field
    /// replaces its property with a newly allocated collection. If Version is missing, the
    /// exception comes only after all other fields were stored, so the object is left partly
    /// filled.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      // Records whether field 1 arrived with the I32 type. This is the only required-field check,
      // and it is made once, after the whole struct has been read.
      bool isset_version = false;
      // Reused for every field header. Its Type ends the loop or decides between reading and
      // skipping, and its ID picks the case.
      TField field;
      // Must pair with the ReadStructEnd after the loop, because protocols that track nesting
      // depend on the begin and end calls matching.
      iprot.ReadStructBegin ();
      // Runs once per field header, in whatever order the writer emitted them, until the Stop
      // marker. The order of the cases in the switch has no bearing on the order in which fields
      // are processed.
      while (true)
      {
        // Each iteration reads one header. The field's value is then consumed inside the switch,
        // either by a typed read or by Skip, and ReadFieldEnd closes it before the next header.
        field = iprot.ReadFieldBegin ();
        // A Stop header carries no value and gets no ReadFieldEnd, so the loop exits at once. An
        // empty struct, for example, yields Stop on the first iteration, leaving only the Version
        // check, which then throws.
        if (field.Type == TType.Stop) { 
          break;
        }
        // Dispatches on the field ID alone, and each case then checks the wire type. A matching ID
        // with the wrong type is therefore skipped rather than misread. IDs that have no case,
        // such as 2, 7 or 9, go to default.
        switch (field.ID)
        {
          // Field 1 is the only scalar handled in this method and the only field that sets the
          // required flag.
          case 1:
            if (field.Type == TType.I32)
            {
              // Version and the flag are set only after ReadI32 returns, so a type mismatch or a
              // failed read leaves both untouched.
              Version = iprot.ReadI32 ();
              isset_version = true;
            }
            else
            { 
              // If field 1 arrives as, say, a string, it is skipped here and isset_version stays
              // false. The final check then throws even though a field with ID 1 was present.
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 3 expects a map from I32 keys to News structs.
          case 3:
            if (field.Type == TType.Map)
            {
              {
                // The new dictionary is assigned before ReadMapBegin. If the map header or any
                // entry then fails to read, News already holds an empty or partly filled
                // dictionary instead of its prior value.
                News = new global::System.Collections.Generic.Dictionary<int, News>();
                // The map header supplies the entry count that bounds the loop. A count of zero
                // skips the loop and leaves News empty but not null.
                TMap _map1 = iprot.ReadMapBegin();
                for( int _i2 = 0; _i2 < _map1.Count; ++_i2)
                {
                  int _key3;
                  News _val4;
                  // Within each entry the key is read before the value struct, matching the wire
                  // order. Swapping these two reads would misalign every later value in the
                  // stream.
                  _key3 = iprot.ReadI32();
                  _val4 = new News();
                  // The value struct reads its own fields up to its own Stop marker from the same
                  // protocol, which leaves the stream positioned at the next key.
                  _val4.Read(iprot);
                  // Uses indexer assignment rather than Add, so a repeated key overwrites instead
                  // of throwing. If the stream holds keys 5, 8, 5, the dictionary ends with two
                  // entries, and key 5 maps to the third struct read.
                  News[_key3] = _val4;
                }
                // Closes the map after exactly Count entries have been consumed.
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              // A non-map value under ID 3 is discarded whole, and News keeps its earlier value.
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 4 fills Item from I32 keys. If field 4 occurs twice in one stream, a fresh
          // dictionary is allocated the second time, and all entries from the first occurrence are
          // discarded.
          case 4:
            if (field.Type == TType.Map)
            {
              {
                // Allocation comes before the header read, as with every container in this method.
                // A stream that fails inside this map leaves Item replaced, not preserved.
                Item = new global::System.Collections.Generic.Dictionary<int, Item>();
                TMap _map5 = iprot.ReadMapBegin();
                for( int _i6 = 0; _i6 < _map5.Count; ++_i6)
                {
                  int _key7;
                  Item _val8;
                  _key7 = iprot.ReadI32();
                  _val8 = new Item();
                  _val8.Read(iprot);
                  // Entry count and dictionary size can differ. A header count of 3 with keys 1,
                  // 1, 2 reads three structs but leaves Item.Count at 2.
                  Item[_key7] = _val8;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 5 fills Notification from I32 keys. As with the other maps, the loop always
          // performs header-count iterations, however many distinct keys result.
          case 5:
            if (field.Type == TType.Map)
            {
              {
                Notification = new global::System.Collections.Generic.Dictionary<int, Notification>();
                TMap _map9 = iprot.ReadMapBegin();
                for( int _i10 = 0; _i10 < _map9.Count; ++_i10)
                {
                  int _key11;
                  Notification _val12;
                  _key11 = iprot.ReadI32();
                  _val12 = new Notification();
                  // Each Notification struct must be fully consumed before the next key is read,
                  // because the loop trusts its Read to stop exactly at that struct's end.
                  _val12.Read(iprot);
                  Notification[_key11] = _val12;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 6 is the only map in this method keyed by strings. Each key is read with
          // ReadString instead of ReadI32.
          case 6:
            if (field.Type == TType.Map)
            {
              {
                // The dictionary uses the default string comparer, which is ordinal and
                // case-sensitive, so the keys "a" and "A" become separate entries.
                KeyValue = new global::System.Collections.Generic.Dictionary<string, KeyValue>();
                TMap _map13 = iprot.ReadMapBegin();
                for( int _i14 = 0; _i14 < _map13.Count; ++_i14)
                {
                  string _key15;
                  KeyValue _val16;
                  // The string key comes off the wire before its KeyValue struct. A repeated
                  // string overwrites the earlier entry just as repeated integer keys do.
                  _key15 = iprot.ReadString();
                  _val16 = new KeyValue();
                  _val16.Read(iprot);
                  KeyValue[_key15] = _val16;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 8 is a list rather than a map. Elements carry no keys, are stored in wire order,
          // and duplicates are kept, so a header count of 4 that reads through yields exactly 4
          // elements.
          case 8:
            if (field.Type == TType.List)
            {
              {
                FeatureUnlocks = new global::System.Collections.Generic.List<FeatureUnlocks>();
                TList _list17 = iprot.ReadListBegin();
                for( int _i18 = 0; _i18 < _list17.Count; ++_i18)
                {
                  FeatureUnlocks _elem19;
                  // A new element object is created for every iteration, so no two list positions
                  // share one instance.
                  _elem19 = new FeatureUnlocks();
                  _elem19.Read(iprot);
                  // Add appends, so positions in FeatureUnlocks match the order in which elements
                  // were written.
                  FeatureUnlocks.Add(_elem19);
                }
                // ReadListEnd must follow the last element read, mirroring ReadListBegin.
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 10 fills World from I32 keys. ID 9 has no case and would be skipped by default.
          case 10:
            if (field.Type == TType.Map)
            {
              {
                World = new global::System.Collections.Generic.Dictionary<int, World>();
                TMap _map20 = iprot.ReadMapBegin();
                for( int _i21 = 0; _i21 < _map20.Count; ++_i21)
                {
                  int _key22;
                  World _val23;
                  _key22 = iprot.ReadI32();
                  _val23 = new World();
                  _val23.Read(iprot);
                  World[_key22] = _val23;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 11 fills Region. If this ID arrives with a list or struct type instead of a map,
          // it is skipped and Region is left as it was.
          case 11:
            if (field.Type == TType.Map)
            {
              {
                Region = new global::System.Collections.Generic.Dictionary<int, Region>();
                TMap _map24 = iprot.ReadMapBegin();
                for( int _i25 = 0; _i25 < _map24.Count; ++_i25)
                {
                  int _key26;
                  Region _val27;
                  _key26 = iprot.ReadI32();
                  _val27 = new Region();
                  _val27.Read(iprot);
                  Region[_key26] = _val27;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 13 switches to 64-bit keys. Each Stage key is read with ReadI64, so the
          // dictionary is keyed by long, and lookups must pass long values.
          case 13:
            if (field.Type == TType.Map)
            {
              {
                Stage = new global::System.Collections.Generic.Dictionary<long, Stage>();
                TMap _map28 = iprot.ReadMapBegin();
                for( int _i29 = 0; _i29 < _map28.Count; ++_i29)
                {
                  long _key30;
                  Stage _val31;
                  // The key read must match the writer's I64 encoding. A narrower read would leave
                  // the rest of the entry, and everything after it, misaligned.
                  _key30 = iprot.ReadI64();
                  _val31 = new Stage();
                  _val31.Read(iprot);
                  Stage[_key30] = _val31;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 15 also reads long keys with ReadI64, this time for the Wave dictionary.
          case 15:
            if (field.Type == TType.Map)
            {
              {
                Wave = new global::System.Collections.Generic.Dictionary<long, Wave>();
                TMap _map32 = iprot.ReadMapBegin();
                for( int _i33 = 0; _i33 < _map32.Count; ++_i33)
                {
                  long _key34;
                  Wave _val35;
                  _key34 = iprot.ReadI64();
                  _val35 = new Wave();
                  _val35.Read(iprot);
                  Wave[_key34] = _val35;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // ID 68 sits between 15 and 16 in the switch, but C# matches cases by value, so its
          // position changes nothing. WaveEnemy is keyed by long like Stage and Wave.
          case 68:
            if (field.Type == TType.Map)
            {
              {
                WaveEnemy = new global::System.Collections.Generic.Dictionary<long, WaveEnemy>();
                TMap _map36 = iprot.ReadMapBegin();
                for( int _i37 = 0; _i37 < _map36.Count; ++_i37)
                {
                  long _key38;
                  WaveEnemy _val39;
                  _key38 = iprot.ReadI64();
                  _val39 = new WaveEnemy();
                  _val39.Read(iprot);
                  // A repeated 64-bit key overwrites, as with the integer-keyed maps. Keys 10 and
                  // 10L are equal here, so only the later struct remains.
                  WaveEnemy[_key38] = _val39;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 16 returns to I32 keys for CutinText.
          case 16:
            if (field.Type == TType.Map)
            {
              {
                CutinText = new global::System.Collections.Generic.Dictionary<int, CutinText>();
                TMap _map40 = iprot.ReadMapBegin();
                for( int _i41 = 0; _i41 < _map40.Count; ++_i41)
                {
                  int _key42;
                  CutinText _val43;
                  _key42 = iprot.ReadI32();
                  _val43 = new CutinText();
                  _val43.Read(iprot);
                  CutinText[_key42] = _val43;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 17 is a list. Reward keeps every element, including identical ones, in stream
          // order, and an empty list header leaves an empty list rather than null.
          case 17:
            if (field.Type == TType.List)
            {
              {
                Reward = new global::System.Collections.Generic.List<Reward>();
                TList _list44 = iprot.ReadListBegin();
                for( int _i45 = 0; _i45 < _list44.Count; ++_i45)
                {
                  Reward _elem46;
                  _elem46 = new Reward();
                  _elem46.Read(iprot);
                  // Because Reward is a list, a second field 17 in the stream does not extend it.
                  // The list is replaced entirely, since a new one is allocated at the start of
                  // the case.
                  Reward.Add(_elem46);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 18 is a list of DailyBonusCampaign structs. Each element's Read must finish
          // before the next begins, because elements are parsed back to back with no per-element
          // length.
          case 18:
            if (field.Type == TType.List)
            {
              {
                DailyBonusCampaign = new global::System.Collections.Generic.List<DailyBonusCampaign>();
                TList _list47 = iprot.ReadListBegin();
                for( int _i48 = 0; _i48 < _list47.Count; ++_i48)
                {
                  DailyBonusCampaign _elem49;
                  _elem49 = new DailyBonusCampaign();
                  _elem49.Read(iprot);
                  DailyBonusCampaign.Add(_elem49);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 19 fills DailyBonusReward as a list, so its entries are found by position or
          // search, not by key.
          case 19:
            if (field.Type == TType.List)
            {
              {
                DailyBonusReward = new global::System.Collections.Generic.List<DailyBonusReward>();
                TList _list50 = iprot.ReadListBegin();
                for( int _i51 = 0; _i51 < _list50.Count; ++_i51)
                {
                  DailyBonusReward _elem52;
                  _elem52 = new DailyBonusReward();
                  _elem52.Read(iprot);
                  DailyBonusReward.Add(_elem52);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 27 maps I32 keys to PlayerData. IDs 20 through 25 have no case and fall to
          // default.
          case 27:
            if (field.Type == TType.Map)
            {
              {
                PlayerData = new global::System.Collections.Generic.Dictionary<int, PlayerData>();
                TMap _map53 = iprot.ReadMapBegin();
                for( int _i54 = 0; _i54 < _map53.Count; ++_i54)
                {
                  int _key55;
                  PlayerData _val56;
                  _key55 = iprot.ReadI32();
                  _val56 = new PlayerData();
                  _val56.Read(iprot);
                  PlayerData[_key55] = _val56;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 28 fills Skill from I32 keys, with the same overwrite-on-repeat behaviour as the
          // other maps.
          case 28:
            if (field.Type == TType.Map)
            {
              {
                Skill = new global::System.Collections.Generic.Dictionary<int, Skill>();
                TMap _map57 = iprot.ReadMapBegin();
                for( int _i58 = 0; _i58 < _map57.Count; ++_i58)
                {
                  int _key59;
                  Skill _val60;
                  _key59 = iprot.ReadI32();
                  _val60 = new Skill();
                  _val60.Read(iprot);
                  Skill[_key59] = _val60;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 29 fills Robot. The loop bound comes from the header count, so the number of
          // structs read always equals that count, even when repeated keys make the dictionary
          // smaller.
          case 29:
            if (field.Type == TType.Map)
            {
              {
                Robot = new global::System.Collections.Generic.Dictionary<int, Robot>();
                TMap _map61 = iprot.ReadMapBegin();
                for( int _i62 = 0; _i62 < _map61.Count; ++_i62)
                {
                  int _key63;
                  Robot _val64;
                  _key63 = iprot.ReadI32();
                  _val64 = new Robot();
                  _val64.Read(iprot);
                  Robot[_key63] = _val64;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 30 fills RobotModule from I32 keys. A wrong wire type leaves RobotModule
          // untouched.
          case 30:
            if (field.Type == TType.Map)
            {
              {
                RobotModule = new global::System.Collections.Generic.Dictionary<int, RobotModule>();
                TMap _map65 = iprot.ReadMapBegin();
                for( int _i66 = 0; _i66 < _map65.Count; ++_i66)
                {
                  int _key67;
                  RobotModule _val68;
                  _key67 = iprot.ReadI32();
                  _val68 = new RobotModule();
                  _val68.Read(iprot);
                  RobotModule[_key67] = _val68;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 31 fills AIChip from I32 keys.
          case 31:
            if (field.Type == TType.Map)
            {
              {
                AIChip = new global::System.Collections.Generic.Dictionary<int, AIChip>();
                TMap _map69 = iprot.ReadMapBegin();
                for( int _i70 = 0; _i70 < _map69.Count; ++_i70)
                {
                  int _key71;
                  AIChip _val72;
                  _key71 = iprot.ReadI32();
                  _val72 = new AIChip();
                  _val72.Read(iprot);
                  AIChip[_key71] = _val72;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 35 fills LoadingTips. IDs 32 to 34 have no case and are skipped.
          case 35:
            if (field.Type == TType.Map)
            {
              {
                LoadingTips = new global::System.Collections.Generic.Dictionary<int, LoadingTips>();
                TMap _map73 = iprot.ReadMapBegin();
                for( int _i74 = 0; _i74 < _map73.Count; ++_i74)
                {
                  int _key75;
                  LoadingTips _val76;
                  _key75 = iprot.ReadI32();
                  _val76 = new LoadingTips();
                  _val76.Read(iprot);
                  LoadingTips[_key75] = _val76;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 36 is a list, so Banner preserves wire order and keeps duplicates.
          case 36:
            if (field.Type == TType.List)
            {
              {
                Banner = new global::System.Collections.Generic.List<Banner>();
                TList _list77 = iprot.ReadListBegin();
                for( int _i78 = 0; _i78 < _list77.Count; ++_i78)
                {
                  Banner _elem79;
                  _elem79 = new Banner();
                  _elem79.Read(iprot);
                  Banner.Add(_elem79);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 37 fills Gacha from I32 keys.
          case 37:
            if (field.Type == TType.Map)
            {
              {
                Gacha = new global::System.Collections.Generic.Dictionary<int, Gacha>();
                TMap _map80 = iprot.ReadMapBegin();
                for( int _i81 = 0; _i81 < _map80.Count; ++_i81)
                {
                  int _key82;
                  Gacha _val83;
                  _key82 = iprot.ReadI32();
                  _val83 = new Gacha();
                  _val83.Read(iprot);
                  Gacha[_key82] = _val83;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 38 is read as a list into GachaOffer.
          case 38:
            if (field.Type == TType.List)
            {
              {
                GachaOffer = new global::System.Collections.Generic.List<GachaOffer>();
                TList _list84 = iprot.ReadListBegin();
                for( int _i85 = 0; _i85 < _list84.Count; ++_i85)
                {
                  GachaOffer _elem86;
                  _elem86 = new GachaOffer();
                  _elem86.Read(iprot);
                  GachaOffer.Add(_elem86);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // ID 26 appears after 38 in the switch, which has no effect on matching. GachaBucket is
          // read as a list whenever ID 26 arrives, wherever it sits in the stream.
          case 26:
            if (field.Type == TType.List)
            {
              {
                GachaBucket = new global::System.Collections.Generic.List<GachaBucket>();
                TList _list87 = iprot.ReadListBegin();
                for( int _i88 = 0; _i88 < _list87.Count; ++_i88)
                {
                  GachaBucket _elem89;
                  _elem89 = new GachaBucket();
                  _elem89.Read(iprot);
                  GachaBucket.Add(_elem89);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 39 fills GachaWeight from I32 keys.
          case 39:
            if (field.Type == TType.Map)
            {
              {
                GachaWeight = new global::System.Collections.Generic.Dictionary<int, GachaWeight>();
                TMap _map90 = iprot.ReadMapBegin();
                for( int _i91 = 0; _i91 < _map90.Count; ++_i91)
                {
                  int _key92;
                  GachaWeight _val93;
                  _key92 = iprot.ReadI32();
                  _val93 = new GachaWeight();
                  _val93.Read(iprot);
                  GachaWeight[_key92] = _val93;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 45 fills EpRewards. IDs 40 to 44 have no case.
          case 45:
            if (field.Type == TType.Map)
            {
              {
                EpRewards = new global::System.Collections.Generic.Dictionary<int, EpRewards>();
                TMap _map94 = iprot.ReadMapBegin();
                for( int _i95 = 0; _i95 < _map94.Count; ++_i95)
                {
                  int _key96;
                  EpRewards _val97;
                  _key96 = iprot.ReadI32();
                  _val97 = new EpRewards();
                  _val97.Read(iprot);
                  EpRewards[_key96] = _val97;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 46 fills LeaderboardRewards from I32 keys.
          case 46:
            if (field.Type == TType.Map)
            {
              {
                LeaderboardRewards = new global::System.Collections.Generic.Dictionary<int, LeaderboardRewards>();
                TMap _map98 = iprot.ReadMapBegin();
                for( int _i99 = 0; _i99 < _map98.Count; ++_i99)
                {
                  int _key100;
                  LeaderboardRewards _val101;
                  _key100 = iprot.ReadI32();
                  _val101 = new LeaderboardRewards();
                  _val101.Read(iprot);
                  LeaderboardRewards[_key100] = _val101;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 47 fills Event from I32 keys.
          case 47:
            if (field.Type == TType.Map)
            {
              {
                Event = new global::System.Collections.Generic.Dictionary<int, Event>();
                TMap _map102 = iprot.ReadMapBegin();
                for( int _i103 = 0; _i103 < _map102.Count; ++_i103)
                {
                  int _key104;
                  Event _val105;
                  _key104 = iprot.ReadI32();
                  _val105 = new Event();
                  _val105.Read(iprot);
                  Event[_key104] = _val105;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 48 fills EventDetail. It is a separate dictionary from Event, and nothing in
          // this method links their keys.
          case 48:
            if (field.Type == TType.Map)
            {
              {
                EventDetail = new global::System.Collections.Generic.Dictionary<int, EventDetail>();
                TMap _map106 = iprot.ReadMapBegin();
                for( int _i107 = 0; _i107 < _map106.Count; ++_i107)
                {
                  int _key108;
                  EventDetail _val109;
                  _key108 = iprot.ReadI32();
                  _val109 = new EventDetail();
                  _val109.Read(iprot);
                  EventDetail[_key108] = _val109;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 52 is a list into Achievement. IDs 49 to 51 are skipped.
          case 52:
            if (field.Type == TType.List)
            {
              {
                Achievement = new global::System.Collections.Generic.List<Achievement>();
                TList _list110 = iprot.ReadListBegin();
                for( int _i111 = 0; _i111 < _list110.Count; ++_i111)
                {
                  Achievement _elem112;
                  _elem112 = new Achievement();
                  _elem112.Read(iprot);
                  Achievement.Add(_elem112);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 54 is a list into PlayerLevel. ID 53 is skipped.
          case 54:
            if (field.Type == TType.List)
            {
              {
                PlayerLevel = new global::System.Collections.Generic.List<PlayerLevel>();
                TList _list113 = iprot.ReadListBegin();
                for( int _i114 = 0; _i114 < _list113.Count; ++_i114)
                {
                  PlayerLevel _elem115;
                  _elem115 = new PlayerLevel();
                  _elem115.Read(iprot);
                  PlayerLevel.Add(_elem115);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 55 is a list into RobotLevel.
          case 55:
            if (field.Type == TType.List)
            {
              {
                RobotLevel = new global::System.Collections.Generic.List<RobotLevel>();
                TList _list116 = iprot.ReadListBegin();
                for( int _i117 = 0; _i117 < _list116.Count; ++_i117)
                {
                  RobotLevel _elem118;
                  _elem118 = new RobotLevel();
                  _elem118.Read(iprot);
                  RobotLevel.Add(_elem118);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 56 is a list into SkillLevel.
          case 56:
            if (field.Type == TType.List)
            {
              {
                SkillLevel = new global::System.Collections.Generic.List<SkillLevel>();
                TList _list119 = iprot.ReadListBegin();
                for( int _i120 = 0; _i120 < _list119.Count; ++_i120)
                {
                  SkillLevel _elem121;
                  _elem121 = new SkillLevel();
                  _elem121.Read(iprot);
                  SkillLevel.Add(_elem121);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 57 fills CoreModule from I32 keys.
          case 57:
            if (field.Type == TType.Map)
            {
              {
                CoreModule = new global::System.Collections.Generic.Dictionary<int, CoreModule>();
                TMap _map122 = iprot.ReadMapBegin();
                for( int _i123 = 0; _i123 < _map122.Count; ++_i123)
                {
                  int _key124;
                  CoreModule _val125;
                  _key124 = iprot.ReadI32();
                  _val125 = new CoreModule();
                  _val125.Read(iprot);
                  CoreModule[_key124] = _val125;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 58 is a list into CoreModuleAssignment. Being a list, it can hold several
          // elements that are equal in content.
          case 58:
            if (field.Type == TType.List)
            {
              {
                CoreModuleAssignment = new global::System.Collections.Generic.List<CoreModuleAssignment>();
                TList _list126 = iprot.ReadListBegin();
                for( int _i127 = 0; _i127 < _list126.Count; ++_i127)
                {
                  CoreModuleAssignment _elem128;
                  _elem128 = new CoreModuleAssignment();
                  _elem128.Read(iprot);
                  CoreModuleAssignment.Add(_elem128);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 61 is a list into TimeCost. IDs 59 and 60 have no case.
          case 61:
            if (field.Type == TType.List)
            {
              {
                TimeCost = new global::System.Collections.Generic.List<TimeCost>();
                TList _list129 = iprot.ReadListBegin();
                for( int _i130 = 0; _i130 < _list129.Count; ++_i130)
                {
                  TimeCost _elem131;
                  _elem131 = new TimeCost();
                  _elem131.Read(iprot);
                  TimeCost.Add(_elem131);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 63 fills StoreBanner from I32 keys. ID 62 is skipped.
          case 63:
            if (field.Type == TType.Map)
            {
              {
                StoreBanner = new global::System.Collections.Generic.Dictionary<int, StoreBanner>();
                TMap _map132 = iprot.ReadMapBegin();
                for( int _i133 = 0; _i133 < _map132.Count; ++_i133)
                {
                  int _key134;
                  StoreBanner _val135;
                  _key134 = iprot.ReadI32();
                  _val135 = new StoreBanner();
                  _val135.Read(iprot);
                  StoreBanner[_key134] = _val135;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 64 fills Store from I32 keys.
          case 64:
            if (field.Type == TType.Map)
            {
              {
                Store = new global::System.Collections.Generic.Dictionary<int, Store>();
                TMap _map136 = iprot.ReadMapBegin();
                for( int _i137 = 0; _i137 < _map136.Count; ++_i137)
                {
                  int _key138;
                  Store _val139;
                  _key138 = iprot.ReadI32();
                  _val139 = new Store();
                  _val139.Read(iprot);
                  Store[_key138] = _val139;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 66 fills StoreBucket from I32 keys. ID 65 is skipped.
          case 66:
            if (field.Type == TType.Map)
            {
              {
                StoreBucket = new global::System.Collections.Generic.Dictionary<int, StoreBucket>();
                TMap _map140 = iprot.ReadMapBegin();
                for( int _i141 = 0; _i141 < _map140.Count; ++_i141)
                {
                  int _key142;
                  StoreBucket _val143;
                  _key142 = iprot.ReadI32();
                  _val143 = new StoreBucket();
                  _val143.Read(iprot);
                  StoreBucket[_key142] = _val143;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 67 is a list into StoreBucketItem.
          case 67:
            if (field.Type == TType.List)
            {
              {
                StoreBucketItem = new global::System.Collections.Generic.List<StoreBucketItem>();
                TList _list144 = iprot.ReadListBegin();
                for( int _i145 = 0; _i145 < _list144.Count; ++_i145)
                {
                  StoreBucketItem _elem146;
                  _elem146 = new StoreBucketItem();
                  _elem146.Read(iprot);
                  StoreBucketItem.Add(_elem146);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 69 is a list into VIPLevel. ID 68 is handled earlier in the switch.
          case 69:
            if (field.Type == TType.List)
            {
              {
                VIPLevel = new global::System.Collections.Generic.List<VIPLevel>();
                TList _list147 = iprot.ReadListBegin();
                for( int _i148 = 0; _i148 < _list147.Count; ++_i148)
                {
                  VIPLevel _elem149;
                  _elem149 = new VIPLevel();
                  _elem149.Read(iprot);
                  VIPLevel.Add(_elem149);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 70 fills CutinCharacter from I32 keys.
          case 70:
            if (field.Type == TType.Map)
            {
              {
                CutinCharacter = new global::System.Collections.Generic.Dictionary<int, CutinCharacter>();
                TMap _map150 = iprot.ReadMapBegin();
                for( int _i151 = 0; _i151 < _map150.Count; ++_i151)
                {
                  int _key152;
                  CutinCharacter _val153;
                  _key152 = iprot.ReadI32();
                  _val153 = new CutinCharacter();
                  _val153.Read(iprot);
                  CutinCharacter[_key152] = _val153;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 71 fills Emotion from I32 keys.
          case 71:
            if (field.Type == TType.Map)
            {
              {
                Emotion = new global::System.Collections.Generic.Dictionary<int, Emotion>();
                TMap _map154 = iprot.ReadMapBegin();
                for( int _i155 = 0; _i155 < _map154.Count; ++_i155)
                {
                  int _key156;
                  Emotion _val157;
                  _key156 = iprot.ReadI32();
                  _val157 = new Emotion();
                  _val157.Read(iprot);
                  Emotion[_key156] = _val157;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 72 fills Faction from I32 keys.
          case 72:
            if (field.Type == TType.Map)
            {
              {
                Faction = new global::System.Collections.Generic.Dictionary<int, Faction>();
                TMap _map158 = iprot.ReadMapBegin();
                for( int _i159 = 0; _i159 < _map158.Count; ++_i159)
                {
                  int _key160;
                  Faction _val161;
                  _key160 = iprot.ReadI32();
                  _val161 = new Faction();
                  _val161.Read(iprot);
                  Faction[_key160] = _val161;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 73 fills StageSecretStore with I32 keys read by ReadI32, unlike Stage, whose
          // keys are 64-bit.
          case 73:
            if (field.Type == TType.Map)
            {
              {
                StageSecretStore = new global::System.Collections.Generic.Dictionary<int, StageSecretStore>();
                TMap _map162 = iprot.ReadMapBegin();
                for( int _i163 = 0; _i163 < _map162.Count; ++_i163)
                {
                  int _key164;
                  StageSecretStore _val165;
                  _key164 = iprot.ReadI32();
                  _val165 = new StageSecretStore();
                  _val165.Read(iprot);
                  StageSecretStore[_key164] = _val165;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 74 is a list into CostPattern.
          case 74:
            if (field.Type == TType.List)
            {
              {
                CostPattern = new global::System.Collections.Generic.List<CostPattern>();
                TList _list166 = iprot.ReadListBegin();
                for( int _i167 = 0; _i167 < _list166.Count; ++_i167)
                {
                  CostPattern _elem168;
                  _elem168 = new CostPattern();
                  _elem168.Read(iprot);
                  CostPattern.Add(_elem168);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 75 fills the CoreVersion map. It does not touch Version or the required flag,
          // which only field 1 sets.
          case 75:
            if (field.Type == TType.Map)
            {
              {
                CoreVersion = new global::System.Collections.Generic.Dictionary<int, CoreVersion>();
                TMap _map169 = iprot.ReadMapBegin();
                for( int _i170 = 0; _i170 < _map169.Count; ++_i170)
                {
                  int _key171;
                  CoreVersion _val172;
                  _key171 = iprot.ReadI32();
                  _val172 = new CoreVersion();
                  _val172.Read(iprot);
                  CoreVersion[_key171] = _val172;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 76 fills RobotGrade from I32 keys.
          case 76:
            if (field.Type == TType.Map)
            {
              {
                RobotGrade = new global::System.Collections.Generic.Dictionary<int, RobotGrade>();
                TMap _map173 = iprot.ReadMapBegin();
                for( int _i174 = 0; _i174 < _map173.Count; ++_i174)
                {
                  int _key175;
                  RobotGrade _val176;
                  _key175 = iprot.ReadI32();
                  _val176 = new RobotGrade();
                  _val176.Read(iprot);
                  RobotGrade[_key175] = _val176;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 77 fills CoreSubmodule from I32 keys.
          case 77:
            if (field.Type == TType.Map)
            {
              {
                CoreSubmodule = new global::System.Collections.Generic.Dictionary<int, CoreSubmodule>();
                TMap _map177 = iprot.ReadMapBegin();
                for( int _i178 = 0; _i178 < _map177.Count; ++_i178)
                {
                  int _key179;
                  CoreSubmodule _val180;
                  _key179 = iprot.ReadI32();
                  _val180 = new CoreSubmodule();
                  _val180.Read(iprot);
                  CoreSubmodule[_key179] = _val180;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 78 fills Manufacturer from I32 keys.
          case 78:
            if (field.Type == TType.Map)
            {
              {
                Manufacturer = new global::System.Collections.Generic.Dictionary<int, Manufacturer>();
                TMap _map181 = iprot.ReadMapBegin();
                for( int _i182 = 0; _i182 < _map181.Count; ++_i182)
                {
                  int _key183;
                  Manufacturer _val184;
                  _key183 = iprot.ReadI32();
                  _val184 = new Manufacturer();
                  _val184.Read(iprot);
                  Manufacturer[_key183] = _val184;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 79 fills RobotClass from I32 keys.
          case 79:
            if (field.Type == TType.Map)
            {
              {
                RobotClass = new global::System.Collections.Generic.Dictionary<int, RobotClass>();
                TMap _map185 = iprot.ReadMapBegin();
                for( int _i186 = 0; _i186 < _map185.Count; ++_i186)
                {
                  int _key187;
                  RobotClass _val188;
                  _key187 = iprot.ReadI32();
                  _val188 = new RobotClass();
                  _val188.Read(iprot);
                  RobotClass[_key187] = _val188;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 80 fills ASCStoreItem from I32 keys.
          case 80:
            if (field.Type == TType.Map)
            {
              {
                ASCStoreItem = new global::System.Collections.Generic.Dictionary<int, ASCStoreItem>();
                TMap _map189 = iprot.ReadMapBegin();
                for( int _i190 = 0; _i190 < _map189.Count; ++_i190)
                {
                  int _key191;
                  ASCStoreItem _val192;
                  _key191 = iprot.ReadI32();
                  _val192 = new ASCStoreItem();
                  _val192.Read(iprot);
                  ASCStoreItem[_key191] = _val192;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 81 fills AIChipModule. It is a dictionary separate from AIChip, read from its
          // own field ID.
          case 81:
            if (field.Type == TType.Map)
            {
              {
                AIChipModule = new global::System.Collections.Generic.Dictionary<int, AIChipModule>();
                TMap _map193 = iprot.ReadMapBegin();
                for( int _i194 = 0; _i194 < _map193.Count; ++_i194)
                {
                  int _key195;
                  AIChipModule _val196;
                  _key195 = iprot.ReadI32();
                  _val196 = new AIChipModule();
                  _val196.Read(iprot);
                  AIChipModule[_key195] = _val196;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 82 fills CashStoreItem from I32 keys.
          case 82:
            if (field.Type == TType.Map)
            {
              {
                CashStoreItem = new global::System.Collections.Generic.Dictionary<int, CashStoreItem>();
                TMap _map197 = iprot.ReadMapBegin();
                for( int _i198 = 0; _i198 < _map197.Count; ++_i198)
                {
                  int _key199;
                  CashStoreItem _val200;
                  _key199 = iprot.ReadI32();
                  _val200 = new CashStoreItem();
                  _val200.Read(iprot);
                  CashStoreItem[_key199] = _val200;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 83 fills ASC from I32 keys.
          case 83:
            if (field.Type == TType.Map)
            {
              {
                ASC = new global::System.Collections.Generic.Dictionary<int, ASC>();
                TMap _map201 = iprot.ReadMapBegin();
                for( int _i202 = 0; _i202 < _map201.Count; ++_i202)
                {
                  int _key203;
                  ASC _val204;
                  _key203 = iprot.ReadI32();
                  _val204 = new ASC();
                  _val204.Read(iprot);
                  ASC[_key203] = _val204;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 85 fills SkillEffect. ID 84 has no case.
          case 85:
            if (field.Type == TType.Map)
            {
              {
                SkillEffect = new global::System.Collections.Generic.Dictionary<int, SkillEffect>();
                TMap _map205 = iprot.ReadMapBegin();
                for( int _i206 = 0; _i206 < _map205.Count; ++_i206)
                {
                  int _key207;
                  SkillEffect _val208;
                  _key207 = iprot.ReadI32();
                  _val208 = new SkillEffect();
                  _val208.Read(iprot);
                  SkillEffect[_key207] = _val208;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 86 fills FreeCampaignEnergy from I32 keys.
          case 86:
            if (field.Type == TType.Map)
            {
              {
                FreeCampaignEnergy = new global::System.Collections.Generic.Dictionary<int, FreeCampaignEnergy>();
                TMap _map209 = iprot.ReadMapBegin();
                for( int _i210 = 0; _i210 < _map209.Count; ++_i210)
                {
                  int _key211;
                  FreeCampaignEnergy _val212;
                  _key211 = iprot.ReadI32();
                  _val212 = new FreeCampaignEnergy();
                  _val212.Read(iprot);
                  FreeCampaignEnergy[_key211] = _val212;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 87 fills ArenaLeague from I32 keys.
          case 87:
            if (field.Type == TType.Map)
            {
              {
                ArenaLeague = new global::System.Collections.Generic.Dictionary<int, ArenaLeague>();
                TMap _map213 = iprot.ReadMapBegin();
                for( int _i214 = 0; _i214 < _map213.Count; ++_i214)
                {
                  int _key215;
                  ArenaLeague _val216;
                  _key215 = iprot.ReadI32();
                  _val216 = new ArenaLeague();
                  _val216.Read(iprot);
                  ArenaLeague[_key215] = _val216;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 88 is a list into ArenaMatchmaking, kept in wire order.
          case 88:
            if (field.Type == TType.List)
            {
              {
                ArenaMatchmaking = new global::System.Collections.Generic.List<ArenaMatchmaking>();
                TList _list217 = iprot.ReadListBegin();
                for( int _i218 = 0; _i218 < _list217.Count; ++_i218)
                {
                  ArenaMatchmaking _elem219;
                  _elem219 = new ArenaMatchmaking();
                  _elem219.Read(iprot);
                  ArenaMatchmaking.Add(_elem219);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 89 is a list into ArenaBattleRewards.
          case 89:
            if (field.Type == TType.List)
            {
              {
                ArenaBattleRewards = new global::System.Collections.Generic.List<ArenaBattleRewards>();
                TList _list220 = iprot.ReadListBegin();
                for( int _i221 = 0; _i221 < _list220.Count; ++_i221)
                {
                  ArenaBattleRewards _elem222;
                  _elem222 = new ArenaBattleRewards();
                  _elem222.Read(iprot);
                  ArenaBattleRewards.Add(_elem222);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 90 fills TutorialStep from I32 keys.
          case 90:
            if (field.Type == TType.Map)
            {
              {
                TutorialStep = new global::System.Collections.Generic.Dictionary<int, TutorialStep>();
                TMap _map223 = iprot.ReadMapBegin();
                for( int _i224 = 0; _i224 < _map223.Count; ++_i224)
                {
                  int _key225;
                  TutorialStep _val226;
                  _key225 = iprot.ReadI32();
                  _val226 = new TutorialStep();
                  _val226.Read(iprot);
                  TutorialStep[_key225] = _val226;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 91 is a list into TutorialCondition.
          case 91:
            if (field.Type == TType.List)
            {
              {
                TutorialCondition = new global::System.Collections.Generic.List<TutorialCondition>();
                TList _list227 = iprot.ReadListBegin();
                for( int _i228 = 0; _i228 < _list227.Count; ++_i228)
                {
                  TutorialCondition _elem229;
                  _elem229 = new TutorialCondition();
                  _elem229.Read(iprot);
                  TutorialCondition.Add(_elem229);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 92 is a list into TutorialAction.
          case 92:
            if (field.Type == TType.List)
            {
              {
                TutorialAction = new global::System.Collections.Generic.List<TutorialAction>();
                TList _list230 = iprot.ReadListBegin();
                for( int _i231 = 0; _i231 < _list230.Count; ++_i231)
                {
                  TutorialAction _elem232;
                  _elem232 = new TutorialAction();
                  _elem232.Read(iprot);
                  TutorialAction.Add(_elem232);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 93 is a list into TutorialSequence. The list keeps element order exactly as
          // streamed.
          case 93:
            if (field.Type == TType.List)
            {
              {
                TutorialSequence = new global::System.Collections.Generic.List<TutorialSequence>();
                TList _list233 = iprot.ReadListBegin();
                for( int _i234 = 0; _i234 < _list233.Count; ++_i234)
                {
                  TutorialSequence _elem235;
                  _elem235 = new TutorialSequence();
                  _elem235.Read(iprot);
                  TutorialSequence.Add(_elem235);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 94 fills Battlefield from I32 keys.
          case 94:
            if (field.Type == TType.Map)
            {
              {
                Battlefield = new global::System.Collections.Generic.Dictionary<int, Battlefield>();
                TMap _map236 = iprot.ReadMapBegin();
                for( int _i237 = 0; _i237 < _map236.Count; ++_i237)
                {
                  int _key238;
                  Battlefield _val239;
                  _key238 = iprot.ReadI32();
                  _val239 = new Battlefield();
                  _val239.Read(iprot);
                  Battlefield[_key238] = _val239;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 95 fills Environment from I32 keys.
          case 95:
            if (field.Type == TType.Map)
            {
              {
                Environment = new global::System.Collections.Generic.Dictionary<int, Environment>();
                TMap _map240 = iprot.ReadMapBegin();
                for( int _i241 = 0; _i241 < _map240.Count; ++_i241)
                {
                  int _key242;
                  Environment _val243;
                  _key242 = iprot.ReadI32();
                  _val243 = new Environment();
                  _val243.Read(iprot);
                  Environment[_key242] = _val243;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 97 fills DailyMode. ID 96 is skipped.
          case 97:
            if (field.Type == TType.Map)
            {
              {
                DailyMode = new global::System.Collections.Generic.Dictionary<int, DailyMode>();
                TMap _map244 = iprot.ReadMapBegin();
                for( int _i245 = 0; _i245 < _map244.Count; ++_i245)
                {
                  int _key246;
                  DailyMode _val247;
                  _key246 = iprot.ReadI32();
                  _val247 = new DailyMode();
                  _val247.Read(iprot);
                  DailyMode[_key246] = _val247;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 98 fills DeckLimit from I32 keys.
          case 98:
            if (field.Type == TType.Map)
            {
              {
                DeckLimit = new global::System.Collections.Generic.Dictionary<int, DeckLimit>();
                TMap _map248 = iprot.ReadMapBegin();
                for( int _i249 = 0; _i249 < _map248.Count; ++_i249)
                {
                  int _key250;
                  DeckLimit _val251;
                  _key250 = iprot.ReadI32();
                  _val251 = new DeckLimit();
                  _val251.Read(iprot);
                  DeckLimit[_key250] = _val251;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 99 fills SurvivalRegion from I32 keys.
          case 99:
            if (field.Type == TType.Map)
            {
              {
                SurvivalRegion = new global::System.Collections.Generic.Dictionary<int, SurvivalRegion>();
                TMap _map252 = iprot.ReadMapBegin();
                for( int _i253 = 0; _i253 < _map252.Count; ++_i253)
                {
                  int _key254;
                  SurvivalRegion _val255;
                  _key254 = iprot.ReadI32();
                  _val255 = new SurvivalRegion();
                  _val255.Read(iprot);
                  SurvivalRegion[_key254] = _val255;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 100 fills SurvivalStage with I32 keys, unlike the long-keyed Stage map.
          case 100:
            if (field.Type == TType.Map)
            {
              {
                SurvivalStage = new global::System.Collections.Generic.Dictionary<int, SurvivalStage>();
                TMap _map256 = iprot.ReadMapBegin();
                for( int _i257 = 0; _i257 < _map256.Count; ++_i257)
                {
                  int _key258;
                  SurvivalStage _val259;
                  _key258 = iprot.ReadI32();
                  _val259 = new SurvivalStage();
                  _val259.Read(iprot);
                  SurvivalStage[_key258] = _val259;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 101 fills Pilot from I32 keys.
          case 101:
            if (field.Type == TType.Map)
            {
              {
                Pilot = new global::System.Collections.Generic.Dictionary<int, Pilot>();
                TMap _map260 = iprot.ReadMapBegin();
                for( int _i261 = 0; _i261 < _map260.Count; ++_i261)
                {
                  int _key262;
                  Pilot _val263;
                  _key262 = iprot.ReadI32();
                  _val263 = new Pilot();
                  _val263.Read(iprot);
                  Pilot[_key262] = _val263;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 102 fills PilotModule from I32 keys.
          case 102:
            if (field.Type == TType.Map)
            {
              {
                PilotModule = new global::System.Collections.Generic.Dictionary<int, PilotModule>();
                TMap _map264 = iprot.ReadMapBegin();
                for( int _i265 = 0; _i265 < _map264.Count; ++_i265)
                {
                  int _key266;
                  PilotModule _val267;
                  _key266 = iprot.ReadI32();
                  _val267 = new PilotModule();
                  _val267.Read(iprot);
                  PilotModule[_key266] = _val267;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 103 fills Organization from I32 keys.
          case 103:
            if (field.Type == TType.Map)
            {
              {
                Organization = new global::System.Collections.Generic.Dictionary<int, Organization>();
                TMap _map268 = iprot.ReadMapBegin();
                for( int _i269 = 0; _i269 < _map268.Count; ++_i269)
                {
                  int _key270;
                  Organization _val271;
                  _key270 = iprot.ReadI32();
                  _val271 = new Organization();
                  _val271.Read(iprot);
                  Organization[_key270] = _val271;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 104 fills Race from I32 keys.
          case 104:
            if (field.Type == TType.Map)
            {
              {
                Race = new global::System.Collections.Generic.Dictionary<int, Race>();
                TMap _map272 = iprot.ReadMapBegin();
                for( int _i273 = 0; _i273 < _map272.Count; ++_i273)
                {
                  int _key274;
                  Race _val275;
                  _key274 = iprot.ReadI32();
                  _val275 = new Race();
                  _val275.Read(iprot);
                  Race[_key274] = _val275;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 105 fills ComboBoost from I32 keys.
          case 105:
            if (field.Type == TType.Map)
            {
              {
                ComboBoost = new global::System.Collections.Generic.Dictionary<int, ComboBoost>();
                TMap _map276 = iprot.ReadMapBegin();
                for( int _i277 = 0; _i277 < _map276.Count; ++_i277)
                {
                  int _key278;
                  ComboBoost _val279;
                  _key278 = iprot.ReadI32();
                  _val279 = new ComboBoost();
                  _val279.Read(iprot);
                  ComboBoost[_key278] = _val279;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 106 is a list into Affinity.
          case 106:
            if (field.Type == TType.List)
            {
              {
                Affinity = new global::System.Collections.Generic.List<Affinity>();
                TList _list280 = iprot.ReadListBegin();
                for( int _i281 = 0; _i281 < _list280.Count; ++_i281)
                {
                  Affinity _elem282;
                  _elem282 = new Affinity();
                  _elem282.Read(iprot);
                  Affinity.Add(_elem282);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 108 fills PilotGrade. ID 107 has no case.
          case 108:
            if (field.Type == TType.Map)
            {
              {
                PilotGrade = new global::System.Collections.Generic.Dictionary<int, PilotGrade>();
                TMap _map283 = iprot.ReadMapBegin();
                for( int _i284 = 0; _i284 < _map283.Count; ++_i284)
                {
                  int _key285;
                  PilotGrade _val286;
                  _key285 = iprot.ReadI32();
                  _val286 = new PilotGrade();
                  _val286.Read(iprot);
                  PilotGrade[_key285] = _val286;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 109 fills RobotSkill from I32 keys.
          case 109:
            if (field.Type == TType.Map)
            {
              {
                RobotSkill = new global::System.Collections.Generic.Dictionary<int, RobotSkill>();
                TMap _map287 = iprot.ReadMapBegin();
                for( int _i288 = 0; _i288 < _map287.Count; ++_i288)
                {
                  int _key289;
                  RobotSkill _val290;
                  _key289 = iprot.ReadI32();
                  _val290 = new RobotSkill();
                  _val290.Read(iprot);
                  RobotSkill[_key289] = _val290;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 110 fills PilotSkill from I32 keys.
          case 110:
            if (field.Type == TType.Map)
            {
              {
                PilotSkill = new global::System.Collections.Generic.Dictionary<int, PilotSkill>();
                TMap _map291 = iprot.ReadMapBegin();
                for( int _i292 = 0; _i292 < _map291.Count; ++_i292)
                {
                  int _key293;
                  PilotSkill _val294;
                  _key293 = iprot.ReadI32();
                  _val294 = new PilotSkill();
                  _val294.Read(iprot);
                  PilotSkill[_key293] = _val294;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 111 fills GridPattern from I32 keys.
          case 111:
            if (field.Type == TType.Map)
            {
              {
                GridPattern = new global::System.Collections.Generic.Dictionary<int, GridPattern>();
                TMap _map295 = iprot.ReadMapBegin();
                for( int _i296 = 0; _i296 < _map295.Count; ++_i296)
                {
                  int _key297;
                  GridPattern _val298;
                  _key297 = iprot.ReadI32();
                  _val298 = new GridPattern();
                  _val298.Read(iprot);
                  GridPattern[_key297] = _val298;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 112 fills Strategy from I32 keys.
          case 112:
            if (field.Type == TType.Map)
            {
              {
                Strategy = new global::System.Collections.Generic.Dictionary<int, Strategy>();
                TMap _map299 = iprot.ReadMapBegin();
                for( int _i300 = 0; _i300 < _map299.Count; ++_i300)
                {
                  int _key301;
                  Strategy _val302;
                  _key301 = iprot.ReadI32();
                  _val302 = new Strategy();
                  _val302.Read(iprot);
                  Strategy[_key301] = _val302;
                }
                iprot.ReadMapEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Field 113 is a list into ProductGoTo. It is the highest ID handled, so any larger ID
          // falls to default.
          case 113:
            if (field.Type == TType.List)
            {
              {
                ProductGoTo = new global::System.Collections.Generic.List<ProductGoTo>();
                TList _list303 = iprot.ReadListBegin();
                for( int _i304 = 0; _i304 < _list303.Count; ++_i304)
                {
                  ProductGoTo _elem305;
                  _elem305 = new ProductGoTo();
                  _elem305.Read(iprot);
                  ProductGoTo.Add(_elem305);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip (iprot, field.Type);
            }
            break;
          // Unknown IDs, such as 2 or 114, are consumed whole by Skip, nested containers included.
          // A stream carrying extra fields therefore still reads, and those fields are simply
          // dropped.
          default: 
            TProtocolUtil.Skip (iprot, field.Type);
            break;
        }
        // Closes every field that was read or skipped, including one skipped for a type mismatch.
        // Only the Stop header bypasses this call.
        iprot.ReadFieldEnd ();
      }
      // Runs before the required check, so the protocol has consumed the whole struct even when
      // the exception follows.
      iprot.ReadStructEnd ();
      // Throws INVALID_DATA when field 1 never arrived as an I32. By then every other recognised
      // field has been assigned, so a caller that catches this exception holds a partly filled
      // object.
      if (!isset_version)
        throw new TProtocolException (TProtocolException.INVALID_DATA);
    }

  }

}
