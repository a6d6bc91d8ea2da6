/*
 * Serializes a MasterData instance onto a Thrift protocol as a single struct. It opens the struct,
 * writes the 32-bit version as field 1 with no condition, then walks the collection properties in
 * ascending field-ID order. A collection is emitted only when it is non-null and its __isset flag
 * is true. Each emitted collection is framed by a map or list header whose count is taken from the
 * collection before its entries, and every element serializes itself by calling its own Write on
 * the same protocol, so nested structs land inline in one stream. A stop marker and the struct end
 * close the output; one shared TField object carries the header data for every field.
 */
namespace ThriftMasterData {
  public partial class MasterData : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase {
    /// <summary>
    /// Writes straight to the protocol with no buffering and nothing caught. If a protocol call or
    /// a nested Write throws partway, the fields already emitted stay in the stream and no stop
    /// marker or struct end follows. A caller that needs all-or-nothing output has to write into a
    /// scratch buffer and copy it only after this returns.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      // The struct name goes only to WriteStructBegin. The binary and compact protocols put no
      // bytes on the wire for it, so their output is decided by the field IDs, types and values
      // below, not by this string.
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MasterData");
      oprot.WriteStructBegin(struc);
      // This TField instance is shared by every field in the method. Each block sets Name, Type
      // and ID again before WriteFieldBegin. A new block that left one of the three unset would
      // silently reuse the previous field's value.
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      field.Name = "version";
      field.Type = Thrift.Protocol.TType.I32;
      // Field 1 is the only one written without a null or __isset check. An int cannot be null, so
      // version always appears, even when nothing ever set it, as whatever value the property
      // holds at that moment.
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      // WriteI32 encodes the value as the 32-bit integer that the I32 type in the field header
      // promised. The reader decodes the value according to that header type, so the two must
      // agree.
      oprot.WriteI32(this.Version);
      oprot.WriteFieldEnd();
      // Both conditions must hold for the field to appear. A null collection is skipped rather
      // than dereferenced. A non-null collection whose __isset flag is false is also left out, so
      // the flag, not the reference alone, decides whether a reader sees this field.
      if (News != null && __isset.news) {
        field.Name = "news";
        field.Type = Thrift.Protocol.TType.Map;
        // IDs are written in ascending order, and the sequence has gaps such as 2, 7 and 9.
        // Readers match fields by ID and type, so gaps cost nothing. The compact protocol encodes
        // each ID as a delta from the previous one, and ascending order keeps most of those
        // headers to one byte.
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          // The map header carries the key type, the value type and News.Count, read once before
          // the loop. The reader takes exactly that many key/value pairs. For example, three
          // entries give a count of 3 followed by three I32 keys, each paired with a nested
          // struct.
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, News.Count));
          // Keys come out in the collection's own enumeration order. Thrift maps carry no
          // ordering, so a reader must not rely on the order, and two writes of equal data may
          // differ in byte order.
          foreach (int _iter874 in News.Keys) {
            oprot.WriteI32(_iter874);
            // The value writes itself as a complete nested struct, with its own begin, fields,
            // stop marker and end, on the same protocol. A null value here would throw after its
            // key was already written, leaving the stream inside the map.
            News[_iter874].Write(oprot);
          }
          // WriteMapEnd and the WriteFieldEnd after it close in the reverse order of opening.
          // Protocols that keep nesting state, such as the JSON one, rely on every begin having
          // its matching end.
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Item has the same I32-keyed map shape as news. A flagged collection that is empty still
      // produces the field with a zero-count header and no pairs, which a reader can tell apart
      // from the field being omitted.
      if (Item != null && __isset.item) {
        field.Name = "item";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Item.Count));
          foreach (int _iter875 in Item.Keys) {
            oprot.WriteI32(_iter875);
            Item[_iter875].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // A reader that does not know ID 5 can still skip this field, because the map header states
      // both element types and the count. That is why each header must describe the entries that
      // actually follow.
      if (Notification != null && __isset.notification) {
        field.Name = "notification";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Notification.Count));
          foreach (int _iter876 in Notification.Keys) {
            oprot.WriteI32(_iter876);
            Notification[_iter876].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // keyValue is the only map here keyed by strings. The header declares TType.String and each
      // key goes through WriteString, which the binary protocol encodes as a length followed by
      // UTF-8 bytes. Changing the key type means changing the header and the write call together.
      if (KeyValue != null && __isset.keyValue) {
        field.Name = "keyValue";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.String, Thrift.Protocol.TType.Struct, KeyValue.Count));
          foreach (string _iter877 in KeyValue.Keys) {
            oprot.WriteString(_iter877);
            KeyValue[_iter877].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // featureUnlocks is a list rather than a map. Its header gives only the element type and
      // count, and no keys are written. Elements keep the collection's order, which is the order a
      // reader rebuilds.
      if (FeatureUnlocks != null && __isset.featureUnlocks) {
        field.Name = "featureUnlocks";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, FeatureUnlocks.Count));
          // The loop variable's type has the same name as the property. In the declaration C#
          // resolves FeatureUnlocks as the element type, and after in it resolves as the property,
          // so both uses compile without qualification.
          foreach (FeatureUnlocks _iter878 in FeatureUnlocks)
          {
            _iter878.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The count in the header and the loop both read World, at different moments. If World were
      // changed while Write runs, the header count and the number of pairs written could disagree,
      // and the reader would misparse everything after this field.
      if (World != null && __isset.world) {
        field.Name = "world";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, World.Count));
          foreach (int _iter879 in World.Keys) {
            oprot.WriteI32(_iter879);
            World[_iter879].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Region != null && __isset.region) {
        field.Name = "region";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Region.Count));
          foreach (int _iter880 in Region.Keys) {
            oprot.WriteI32(_iter880);
            Region[_iter880].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // stage uses 64-bit keys. The header says I64 and each key goes through WriteI64, which
      // takes eight bytes in the binary protocol. Writing the keys with WriteI32 while the header
      // still said I64 would misalign every following byte for the reader.
      if (Stage != null && __isset.stage) {
        field.Name = "stage";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I64, Thrift.Protocol.TType.Struct, Stage.Count));
          foreach (long _iter881 in Stage.Keys) {
            oprot.WriteI64(_iter881);
            Stage[_iter881].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // wave is keyed by 64-bit values, like stage and waveEnemy. For key values that fit in 32
      // bits, the compact protocol's zigzag varint makes I64 and I32 keys equally short, so the
      // wider key costs little there.
      if (Wave != null && __isset.wave) {
        field.Name = "wave";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I64, Thrift.Protocol.TType.Struct, Wave.Count));
          foreach (long _iter882 in Wave.Keys) {
            oprot.WriteI64(_iter882);
            Wave[_iter882].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // When wave was written, cutinText at ID 16 is one past it, so the compact header holds a
      // delta of 1. If wave was skipped, the delta is counted from the last field actually
      // emitted, 13 or lower, for a delta of 3 or more.
      if (CutinText != null && __isset.cutinText) {
        field.Name = "cutinText";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, CutinText.Count));
          foreach (int _iter883 in CutinText.Keys) {
            oprot.WriteI32(_iter883);
            CutinText[_iter883].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // reward's elements are written back to back with no length prefix. The reader finds where
      // one element ends from that element's own stop marker, so each nested Write must emit its
      // fields completely.
      if (Reward != null && __isset.reward) {
        field.Name = "reward";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Reward.Count));
          foreach (Reward _iter884 in Reward)
          {
            _iter884.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // A list keeps duplicates. Two equal elements in DailyBonusCampaign are both written and
      // both counted in the header, whereas the map fields emit one entry per key their Keys
      // collection yields.
      if (DailyBonusCampaign != null && __isset.dailyBonusCampaign) {
        field.Name = "dailyBonusCampaign";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, DailyBonusCampaign.Count));
          foreach (DailyBonusCampaign _iter885 in DailyBonusCampaign)
          {
            _iter885.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The next emitted ID after 19 is 26, for gachaBucket. In the compact protocol a delta of 7
      // still fits the one-byte header form, which covers deltas from 1 to 15.
      if (DailyBonusReward != null && __isset.dailyBonusReward) {
        field.Name = "dailyBonusReward";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 19;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, DailyBonusReward.Count));
          foreach (DailyBonusReward _iter886 in DailyBonusReward)
          {
            _iter886.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (GachaBucket != null && __isset.gachaBucket) {
        field.Name = "gachaBucket";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 26;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, GachaBucket.Count));
          foreach (GachaBucket _iter887 in GachaBucket)
          {
            _iter887.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Each entry is written as its key by WriteI32, then its value's Write. That key-then-value
      // pairing is the order the reader expects, so swapping the two calls inside the loop would
      // break decoding of this and every later field.
      if (PlayerData != null && __isset.playerData) {
        field.Name = "playerData";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 27;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, PlayerData.Count));
          foreach (int _iter888 in PlayerData.Keys) {
            oprot.WriteI32(_iter888);
            PlayerData[_iter888].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // skill and the later skillEffect, robotSkill and pilotSkill are separate fields with their
      // own IDs: 28, 85, 109 and 110. Each is emitted or skipped only on its own null check and
      // flag, independent of the others.
      if (Skill != null && __isset.skill) {
        field.Name = "skill";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 28;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Skill.Count));
          foreach (int _iter889 in Skill.Keys) {
            oprot.WriteI32(_iter889);
            Skill[_iter889].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // With 250 entries in Robot, the header says 250 and exactly 250 I32 keys follow. Each key
      // is followed by its nested struct, whose fields and stop marker sit between that key and
      // the next.
      if (Robot != null && __isset.robot) {
        field.Name = "robot";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 29;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Robot.Count));
          foreach (int _iter890 in Robot.Keys) {
            oprot.WriteI32(_iter890);
            Robot[_iter890].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (RobotModule != null && __isset.robotModule) {
        field.Name = "robotModule";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 30;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, RobotModule.Count));
          foreach (int _iter891 in RobotModule.Keys) {
            oprot.WriteI32(_iter891);
            RobotModule[_iter891].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The field name string matches the spelling of the __isset member, aIChip. The binary and
      // compact protocols never put names on the wire, so only ID 31 and the Map type identify
      // this field to a reader.
      if (AIChip != null && __isset.aIChip) {
        field.Name = "aIChip";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 31;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, AIChip.Count));
          foreach (int _iter892 in AIChip.Keys) {
            oprot.WriteI32(_iter892);
            AIChip[_iter892].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // ID 35 follows 31 only when aIChip was written. If an earlier field was skipped the delta
      // grows. The compact protocol falls back to a longer header, with the full ID, once the
      // delta exceeds 15 or the ID goes down.
      if (LoadingTips != null && __isset.loadingTips) {
        field.Name = "loadingTips";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 35;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, LoadingTips.Count));
          foreach (int _iter893 in LoadingTips.Keys) {
            oprot.WriteI32(_iter893);
            LoadingTips[_iter893].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // banner at 36 is a list and gacha at 37 is a map. Adjacent IDs do not share a collection
      // kind, so each block declares its own header type and field type.
      if (Banner != null && __isset.banner) {
        field.Name = "banner";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 36;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Banner.Count));
          foreach (Banner _iter894 in Banner)
          {
            _iter894.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Gacha != null && __isset.gacha) {
        field.Name = "gacha";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 37;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Gacha.Count));
          foreach (int _iter895 in Gacha.Keys) {
            oprot.WriteI32(_iter895);
            Gacha[_iter895].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (GachaOffer != null && __isset.gachaOffer) {
        field.Name = "gachaOffer";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 38;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, GachaOffer.Count));
          foreach (GachaOffer _iter896 in GachaOffer)
          {
            _iter896.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // gachaWeight is placed between gachaOffer and epRewards purely by ID order. Nothing in this
      // method links the gacha collections to each other; each one is emitted or skipped on its
      // own flag.
      if (GachaWeight != null && __isset.gachaWeight) {
        field.Name = "gachaWeight";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 39;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, GachaWeight.Count));
          foreach (int _iter897 in GachaWeight.Keys) {
            oprot.WriteI32(_iter897);
            GachaWeight[_iter897].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (EpRewards != null && __isset.epRewards) {
        field.Name = "epRewards";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 45;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, EpRewards.Count));
          foreach (int _iter898 in EpRewards.Keys) {
            oprot.WriteI32(_iter898);
            EpRewards[_iter898].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (LeaderboardRewards != null && __isset.leaderboardRewards) {
        field.Name = "leaderboardRewards";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 46;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, LeaderboardRewards.Count));
          foreach (int _iter899 in LeaderboardRewards.Keys) {
            oprot.WriteI32(_iter899);
            LeaderboardRewards[_iter899].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // event is a C# keyword, so the isset member is referenced as @event. The @ only escapes the
      // name in source, and the field name set on the next line is plain event.
      if (Event != null && __isset.@event) {
        field.Name = "event";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 47;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Event.Count));
          foreach (int _iter900 in Event.Keys) {
            oprot.WriteI32(_iter900);
            Event[_iter900].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (EventDetail != null && __isset.eventDetail) {
        field.Name = "eventDetail";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 48;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, EventDetail.Count));
          foreach (int _iter901 in EventDetail.Keys) {
            oprot.WriteI32(_iter901);
            EventDetail[_iter901].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // achievement, playerLevel, robotLevel and skillLevel use IDs 52, 54, 55 and 56 and are all
      // lists. Each writes a struct-typed list header, then its elements in stored order.
      if (Achievement != null && __isset.achievement) {
        field.Name = "achievement";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 52;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Achievement.Count));
          foreach (Achievement _iter902 in Achievement)
          {
            _iter902.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (PlayerLevel != null && __isset.playerLevel) {
        field.Name = "playerLevel";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 54;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, PlayerLevel.Count));
          foreach (PlayerLevel _iter903 in PlayerLevel)
          {
            _iter903.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (RobotLevel != null && __isset.robotLevel) {
        field.Name = "robotLevel";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 55;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, RobotLevel.Count));
          foreach (RobotLevel _iter904 in RobotLevel)
          {
            _iter904.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (SkillLevel != null && __isset.skillLevel) {
        field.Name = "skillLevel";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 56;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, SkillLevel.Count));
          foreach (SkillLevel _iter905 in SkillLevel)
          {
            _iter905.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // coreModule is a keyed map, while coreModuleAssignment right after it is a plain list. The
      // two are serialized independently, and no consistency between them is checked here.
      if (CoreModule != null && __isset.coreModule) {
        field.Name = "coreModule";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 57;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, CoreModule.Count));
          foreach (int _iter906 in CoreModule.Keys) {
            oprot.WriteI32(_iter906);
            CoreModule[_iter906].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (CoreModuleAssignment != null && __isset.coreModuleAssignment) {
        field.Name = "coreModuleAssignment";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 58;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, CoreModuleAssignment.Count));
          foreach (CoreModuleAssignment _iter907 in CoreModuleAssignment)
          {
            _iter907.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (TimeCost != null && __isset.timeCost) {
        field.Name = "timeCost";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 61;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, TimeCost.Count));
          foreach (TimeCost _iter908 in TimeCost)
          {
            _iter908.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (StoreBanner != null && __isset.storeBanner) {
        field.Name = "storeBanner";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 63;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, StoreBanner.Count));
          foreach (int _iter909 in StoreBanner.Keys) {
            oprot.WriteI32(_iter909);
            StoreBanner[_iter909].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Store != null && __isset.store) {
        field.Name = "store";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 64;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Store.Count));
          foreach (int _iter910 in Store.Keys) {
            oprot.WriteI32(_iter910);
            Store[_iter910].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The store fields at 63, 64, 66 and 67 mix maps and a list. storeBucketItem at 67 is a
      // list, so its header carries no key type even though its neighbors do.
      if (StoreBucket != null && __isset.storeBucket) {
        field.Name = "storeBucket";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 66;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, StoreBucket.Count));
          foreach (int _iter911 in StoreBucket.Keys) {
            oprot.WriteI32(_iter911);
            StoreBucket[_iter911].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (StoreBucketItem != null && __isset.storeBucketItem) {
        field.Name = "storeBucketItem";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 67;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, StoreBucketItem.Count));
          foreach (StoreBucketItem _iter912 in StoreBucketItem)
          {
            _iter912.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // waveEnemy is the third and last I64-keyed map, after stage and wave. As with them, the I64
      // in the header and the WriteI64 call on each key must stay paired.
      if (WaveEnemy != null && __isset.waveEnemy) {
        field.Name = "waveEnemy";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 68;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I64, Thrift.Protocol.TType.Struct, WaveEnemy.Count));
          foreach (long _iter913 in WaveEnemy.Keys) {
            oprot.WriteI64(_iter913);
            WaveEnemy[_iter913].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // vIPLevel, at ID 69, is a list between two maps. Each block is self-contained, so
      // reordering blocks would not break decoding by ID. With the compact protocol, though, a
      // descending ID forces the longer header form.
      if (VIPLevel != null && __isset.vIPLevel) {
        field.Name = "vIPLevel";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 69;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, VIPLevel.Count));
          foreach (VIPLevel _iter914 in VIPLevel)
          {
            _iter914.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (CutinCharacter != null && __isset.cutinCharacter) {
        field.Name = "cutinCharacter";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 70;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, CutinCharacter.Count));
          foreach (int _iter915 in CutinCharacter.Keys) {
            oprot.WriteI32(_iter915);
            CutinCharacter[_iter915].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Emotion != null && __isset.emotion) {
        field.Name = "emotion";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 71;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Emotion.Count));
          foreach (int _iter916 in Emotion.Keys) {
            oprot.WriteI32(_iter916);
            Emotion[_iter916].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Faction != null && __isset.faction) {
        field.Name = "faction";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 72;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Faction.Count));
          foreach (int _iter917 in Faction.Keys) {
            oprot.WriteI32(_iter917);
            Faction[_iter917].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // stageSecretStore is keyed by 32-bit ints, while stage uses 64-bit keys. The key width is
      // set per field in its own header and write call, not shared between fields with related
      // names.
      if (StageSecretStore != null && __isset.stageSecretStore) {
        field.Name = "stageSecretStore";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 73;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, StageSecretStore.Count));
          foreach (int _iter918 in StageSecretStore.Keys) {
            oprot.WriteI32(_iter918);
            StageSecretStore[_iter918].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (CostPattern != null && __isset.costPattern) {
        field.Name = "costPattern";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 74;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, CostPattern.Count));
          foreach (CostPattern _iter919 in CostPattern)
          {
            _iter919.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // coreVersion is a map of structs like its neighbors and a separate field from version at ID
      // 1. That one is written unconditionally; this one appears only when its own flag is set.
      if (CoreVersion != null && __isset.coreVersion) {
        field.Name = "coreVersion";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 75;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, CoreVersion.Count));
          foreach (int _iter920 in CoreVersion.Keys) {
            oprot.WriteI32(_iter920);
            CoreVersion[_iter920].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (RobotGrade != null && __isset.robotGrade) {
        field.Name = "robotGrade";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 76;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, RobotGrade.Count));
          foreach (int _iter921 in RobotGrade.Keys) {
            oprot.WriteI32(_iter921);
            RobotGrade[_iter921].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (CoreSubmodule != null && __isset.coreSubmodule) {
        field.Name = "coreSubmodule";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 77;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, CoreSubmodule.Count));
          foreach (int _iter922 in CoreSubmodule.Keys) {
            oprot.WriteI32(_iter922);
            CoreSubmodule[_iter922].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Manufacturer != null && __isset.manufacturer) {
        field.Name = "manufacturer";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 78;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Manufacturer.Count));
          foreach (int _iter923 in Manufacturer.Keys) {
            oprot.WriteI32(_iter923);
            Manufacturer[_iter923].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (RobotClass != null && __isset.robotClass) {
        field.Name = "robotClass";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 79;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, RobotClass.Count));
          foreach (int _iter924 in RobotClass.Keys) {
            oprot.WriteI32(_iter924);
            RobotClass[_iter924].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // aSCStoreItem, aIChipModule, cashStoreItem and aSC, at IDs 80 to 83, are all I32-keyed
      // maps. Changing their name strings would not alter binary output, but it would change what
      // a protocol that emits names writes.
      if (ASCStoreItem != null && __isset.aSCStoreItem) {
        field.Name = "aSCStoreItem";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 80;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, ASCStoreItem.Count));
          foreach (int _iter925 in ASCStoreItem.Keys) {
            oprot.WriteI32(_iter925);
            ASCStoreItem[_iter925].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (AIChipModule != null && __isset.aIChipModule) {
        field.Name = "aIChipModule";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 81;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, AIChipModule.Count));
          foreach (int _iter926 in AIChipModule.Keys) {
            oprot.WriteI32(_iter926);
            AIChipModule[_iter926].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (CashStoreItem != null && __isset.cashStoreItem) {
        field.Name = "cashStoreItem";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 82;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, CashStoreItem.Count));
          foreach (int _iter927 in CashStoreItem.Keys) {
            oprot.WriteI32(_iter927);
            CashStoreItem[_iter927].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ASC != null && __isset.aSC) {
        field.Name = "aSC";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 83;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, ASC.Count));
          foreach (int _iter928 in ASC.Keys) {
            oprot.WriteI32(_iter928);
            ASC[_iter928].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (SkillEffect != null && __isset.skillEffect) {
        field.Name = "skillEffect";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 85;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, SkillEffect.Count));
          foreach (int _iter929 in SkillEffect.Keys) {
            oprot.WriteI32(_iter929);
            SkillEffect[_iter929].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (FreeCampaignEnergy != null && __isset.freeCampaignEnergy) {
        field.Name = "freeCampaignEnergy";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 86;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, FreeCampaignEnergy.Count));
          foreach (int _iter930 in FreeCampaignEnergy.Keys) {
            oprot.WriteI32(_iter930);
            FreeCampaignEnergy[_iter930].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The three arena fields use IDs 87 to 89: league is a map, and matchmaking and battle
      // rewards are lists. Each depends only on its own null check and flag, so any subset of them
      // may appear.
      if (ArenaLeague != null && __isset.arenaLeague) {
        field.Name = "arenaLeague";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 87;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, ArenaLeague.Count));
          foreach (int _iter931 in ArenaLeague.Keys) {
            oprot.WriteI32(_iter931);
            ArenaLeague[_iter931].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ArenaMatchmaking != null && __isset.arenaMatchmaking) {
        field.Name = "arenaMatchmaking";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 88;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ArenaMatchmaking.Count));
          foreach (ArenaMatchmaking _iter932 in ArenaMatchmaking)
          {
            _iter932.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ArenaBattleRewards != null && __isset.arenaBattleRewards) {
        field.Name = "arenaBattleRewards";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 89;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ArenaBattleRewards.Count));
          foreach (ArenaBattleRewards _iter933 in ArenaBattleRewards)
          {
            _iter933.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // tutorialStep is a map, while the following tutorialCondition, tutorialAction and
      // tutorialSequence are lists. For those lists, element order in the collection is the only
      // ordering the wire keeps.
      if (TutorialStep != null && __isset.tutorialStep) {
        field.Name = "tutorialStep";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 90;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, TutorialStep.Count));
          foreach (int _iter934 in TutorialStep.Keys) {
            oprot.WriteI32(_iter934);
            TutorialStep[_iter934].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (TutorialCondition != null && __isset.tutorialCondition) {
        field.Name = "tutorialCondition";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 91;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, TutorialCondition.Count));
          foreach (TutorialCondition _iter935 in TutorialCondition)
          {
            _iter935.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (TutorialAction != null && __isset.tutorialAction) {
        field.Name = "tutorialAction";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 92;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, TutorialAction.Count));
          foreach (TutorialAction _iter936 in TutorialAction)
          {
            _iter936.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (TutorialSequence != null && __isset.tutorialSequence) {
        field.Name = "tutorialSequence";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 93;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, TutorialSequence.Count));
          foreach (TutorialSequence _iter937 in TutorialSequence)
          {
            _iter937.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Battlefield != null && __isset.battlefield) {
        field.Name = "battlefield";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 94;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Battlefield.Count));
          foreach (int _iter938 in Battlefield.Keys) {
            oprot.WriteI32(_iter938);
            Battlefield[_iter938].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Environment != null && __isset.environment) {
        field.Name = "environment";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 95;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Environment.Count));
          foreach (int _iter939 in Environment.Keys) {
            oprot.WriteI32(_iter939);
            Environment[_iter939].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // dailyMode at 97 comes after environment at 95. If environment was skipped but battlefield
      // at 94 was written, the compact delta here is 3; if both were written, it is 2.
      if (DailyMode != null && __isset.dailyMode) {
        field.Name = "dailyMode";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 97;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, DailyMode.Count));
          foreach (int _iter940 in DailyMode.Keys) {
            oprot.WriteI32(_iter940);
            DailyMode[_iter940].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (DeckLimit != null && __isset.deckLimit) {
        field.Name = "deckLimit";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 98;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, DeckLimit.Count));
          foreach (int _iter941 in DeckLimit.Keys) {
            oprot.WriteI32(_iter941);
            DeckLimit[_iter941].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (SurvivalRegion != null && __isset.survivalRegion) {
        field.Name = "survivalRegion";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 99;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, SurvivalRegion.Count));
          foreach (int _iter942 in SurvivalRegion.Keys) {
            oprot.WriteI32(_iter942);
            SurvivalRegion[_iter942].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (SurvivalStage != null && __isset.survivalStage) {
        field.Name = "survivalStage";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 100;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, SurvivalStage.Count));
          foreach (int _iter943 in SurvivalStage.Keys) {
            oprot.WriteI32(_iter943);
            SurvivalStage[_iter943].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The pilot fields pilot, pilotModule, pilotGrade and pilotSkill use IDs 101, 102, 108 and
      // 110. Between 106 and 108 no ID is written by this method, which readers matching by ID
      // accept.
      if (Pilot != null && __isset.pilot) {
        field.Name = "pilot";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 101;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Pilot.Count));
          foreach (int _iter944 in Pilot.Keys) {
            oprot.WriteI32(_iter944);
            Pilot[_iter944].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (PilotModule != null && __isset.pilotModule) {
        field.Name = "pilotModule";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 102;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, PilotModule.Count));
          foreach (int _iter945 in PilotModule.Keys) {
            oprot.WriteI32(_iter945);
            PilotModule[_iter945].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Organization != null && __isset.organization) {
        field.Name = "organization";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 103;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Organization.Count));
          foreach (int _iter946 in Organization.Keys) {
            oprot.WriteI32(_iter946);
            Organization[_iter946].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Race != null && __isset.race) {
        field.Name = "race";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 104;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Race.Count));
          foreach (int _iter947 in Race.Keys) {
            oprot.WriteI32(_iter947);
            Race[_iter947].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ComboBoost != null && __isset.comboBoost) {
        field.Name = "comboBoost";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 105;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, ComboBoost.Count));
          foreach (int _iter948 in ComboBoost.Keys) {
            oprot.WriteI32(_iter948);
            ComboBoost[_iter948].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // affinity is the last list before productGoTo. Its elements are written through their own
      // Write, in the order the collection yields them.
      if (Affinity != null && __isset.affinity) {
        field.Name = "affinity";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 106;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Affinity.Count));
          foreach (Affinity _iter949 in Affinity)
          {
            _iter949.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (PilotGrade != null && __isset.pilotGrade) {
        field.Name = "pilotGrade";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 108;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, PilotGrade.Count));
          foreach (int _iter950 in PilotGrade.Keys) {
            oprot.WriteI32(_iter950);
            PilotGrade[_iter950].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (RobotSkill != null && __isset.robotSkill) {
        field.Name = "robotSkill";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 109;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, RobotSkill.Count));
          foreach (int _iter951 in RobotSkill.Keys) {
            oprot.WriteI32(_iter951);
            RobotSkill[_iter951].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (PilotSkill != null && __isset.pilotSkill) {
        field.Name = "pilotSkill";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 110;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, PilotSkill.Count));
          foreach (int _iter952 in PilotSkill.Keys) {
            oprot.WriteI32(_iter952);
            PilotSkill[_iter952].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (GridPattern != null && __isset.gridPattern) {
        field.Name = "gridPattern";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 111;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, GridPattern.Count));
          foreach (int _iter953 in GridPattern.Keys) {
            oprot.WriteI32(_iter953);
            GridPattern[_iter953].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Strategy != null && __isset.strategy) {
        field.Name = "strategy";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 112;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Strategy.Count));
          foreach (int _iter954 in Strategy.Keys) {
            oprot.WriteI32(_iter954);
            Strategy[_iter954].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // productGoTo at 113 is the highest ID written. Any block for a larger ID placed after it
      // keeps the ascending order that the compact headers benefit from.
      if (ProductGoTo != null && __isset.productGoTo) {
        field.Name = "productGoTo";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 113;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ProductGoTo.Count));
          foreach (ProductGoTo _iter955 in ProductGoTo)
          {
            _iter955.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // WriteFieldStop writes the marker that ends the reader's field loop; without it, the reader
      // would take the next bytes in the stream as another field header. It is written even when
      // only version was emitted, so the smallest output is the version field followed by the stop
      // marker.
      oprot.WriteFieldStop();
      // WriteStructEnd pairs with WriteStructBegin. In the compact protocol it restores the last
      // field ID saved at struct start, so when this struct is nested inside another, the outer
      // struct's ID deltas continue from the right value.
      oprot.WriteStructEnd();
    }
  }
}
