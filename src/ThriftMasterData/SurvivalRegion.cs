/*
 * Holds one SurvivalRegion record, moves it to and from a Thrift protocol stream, and resolves its
 * DeckLimitId against the shared master data. Setters raise flags in __isset, and Write and
 * ToString use those flags to decide which fields appear. Read fills the object through the same
 * setters by field ID. The DeckLimit property is computed on each access and is neither stored nor
 * serialized, so it reflects the master data at the time of the call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftMasterData
{
  /// <summary>
  /// Thrift struct for one survival region (difficulty, MasterData.SurvivalRegion, keyed by Id): its
  /// stages in order and its deck rule.
  /// </summary>
  [Serializable]
  public class SurvivalRegion : TAbstractBase, TBase
  {
    /// <summary>
    /// Fields left unset keep their defaults, so DeckLimitId reads as 0 until it is assigned or
    /// read from a stream.
    /// </summary>
    private int _deckLimitId;
    private int _id;
    private int _minPlayerLevel;
    private string _name;
    private List<int> _stageIds;

    /// <summary>
    /// The property setters set these flags and this class never clears them. Clear one directly to
    /// leave that field out of Write and ToString.
    /// </summary>
    public Isset __isset;

    public SurvivalRegion() {
    }

    public int DeckLimitId {
      get {
        return _deckLimitId;
      }
      set {
        __isset.deckLimitId = true;
        this._deckLimitId = value;
      }
    }

    public int Id {
      get {
        return _id;
      }
      set {
        __isset.id = true;
        this._id = value;
      }
    }

    public int MinPlayerLevel {
      get {
        return _minPlayerLevel;
      }
      set {
        __isset.minPlayerLevel = true;
        this._minPlayerLevel = value;
      }
    }

    public string Name {
      get {
        return _name;
      }
      set {
        __isset.name = true;
        this._name = value;
      }
    }

    /// <summary>
    /// StageIds returns the stored list itself, so callers that add to it change what Write will
    /// emit.
    /// </summary>
    public List<int> StageIds {
      get {
        return _stageIds;
      }
      set {
        __isset.stageIds = true;
        this._stageIds = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool deckLimitId;
      public bool id;
      public bool minPlayerLevel;
      public bool name;
      public bool stageIds;
    }

    /// <summary>
    /// The deck rule named by DeckLimitId, or null.
    /// </summary>
    public DeckLimit DeckLimit {
      // Fetches MasterData from the model manager on every call and indexes its DeckLimit table by
      // DeckLimitId. A null table and a missing key both give null, so callers must handle null.
      // An unset DeckLimitId is looked up as key 0.
      get {
        MasterData master = BridaFen.Common.SuperNovaModelManager.Instance.Get<global::ThriftMasterData.MasterData>();
        DeckLimit limit;
        if (master.DeckLimit == null || !master.DeckLimit.TryGetValue(DeckLimitId, out limit))
          return null;
        return limit;
      }
    }

    /// <summary>
    /// Unknown IDs and wrong wire types are skipped, and absent fields keep their prior values and
    /// flags. IDs map as 1 Id, 2 Name, 3 MinPlayerLevel, 4 DeckLimitId and 5 StageIds.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              Id = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              MinPlayerLevel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              DeckLimitId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.List) {
              {
                // Each field 5 builds a fresh list sized by the header count, so a repeated
                // occurrence replaces the earlier one. A header of 0 leaves an empty list that is
                // still flagged as set.
                StageIds = new List<int>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  int _elem2;
                  _elem2 = iprot.ReadI32();
                  StageIds.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits flagged fields in ID order through one reused TField, and Name and StageIds must also
    /// be non-null. Only DeckLimitId is written; the DeckLimit property never is.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("SurvivalRegion");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Id);
        oprot.WriteFieldEnd();
      }
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (__isset.minPlayerLevel) {
        field.Name = "minPlayerLevel";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MinPlayerLevel);
        oprot.WriteFieldEnd();
      }
      if (__isset.deckLimitId) {
        field.Name = "deckLimitId";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DeckLimitId);
        oprot.WriteFieldEnd();
      }
      if (StageIds != null && __isset.stageIds) {
        field.Name = "stageIds";
        field.Type = TType.List;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        {
          // The header count must match the number of I32 values that follow, since Read loops
          // exactly that many times.
          oprot.WriteListBegin(new TList(TType.I32, StageIds.Count));
          foreach (int _iter3 in StageIds)
          {
            oprot.WriteI32(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Without this Stop marker, Read's loop would go on taking further bytes as fields.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints flagged fields alphabetically. For example, a region with only Id 7 and
    /// MinPlayerLevel 10 set gives SurvivalRegion(Id: 7, MinPlayerLevel: 10).
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("SurvivalRegion(");
      bool __first = true;
      if (__isset.deckLimitId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("DeckLimitId: ");
        __sb.Append(DeckLimitId);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.minPlayerLevel) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MinPlayerLevel: ");
        __sb.Append(MinPlayerLevel);
      }
      if (Name != null && __isset.name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Name: ");
        __sb.Append(Name);
      }
      if (StageIds != null && __isset.stageIds) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("StageIds: ");
        __sb.Append(StageIds);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
