/*
 * Holds one Strategy record and moves it to and from a Thrift protocol stream. Each property
 * setter stores the value and raises the matching flag in __isset. Write emits only flagged
 * fields, and for the name and the two lists only when they are also non-null. Read walks the
 * incoming fields by ID and assigns them through the same setters, so a round trip keeps which
 * fields were present. ToString reports the same flagged fields, and nothing here validates ids,
 * flags or list contents.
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
  /// Thrift struct for one AI scoring strategy (MasterData.Strategy, keyed by Id). MetricTypes and
  /// CriteriaTypes pair by index (ScoringMetricType, FilterCriteriaType values).
  /// </summary>
  [Serializable]
  public class Strategy : TAbstractBase, TBase
  {
    /// <summary>
    /// Backing fields keep their defaults (null, false, 0) until a setter runs. The getters never
    /// check __isset, so an unsent Id reads as 0 and an unsent list reads as null.
    /// </summary>
    private List<int> _criteriaTypes;
    private bool _forPlayer;
    private int _id;
    private List<int> _metricTypes;
    private string _name;

    /// <summary>
    /// This is a public mutable struct field, so clearing a flag here, such as __isset.name =
    /// false, makes Write and ToString skip that field without touching its value.
    /// </summary>
    public Isset __isset;

    public Strategy() {
    }

    /// <summary>
    /// Setting null still marks the field as set; Write and ToString then skip it because they also
    /// test for null.
    /// </summary>
    public List<int> CriteriaTypes {
      get {
        return _criteriaTypes;
      }
      set {
        __isset.criteriaTypes = true;
        this._criteriaTypes = value;
      }
    }

    public bool ForPlayer {
      get {
        return _forPlayer;
      }
      set {
        __isset.forPlayer = true;
        this._forPlayer = value;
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

    public List<int> MetricTypes {
      get {
        return _metricTypes;
      }
      set {
        __isset.metricTypes = true;
        this._metricTypes = value;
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

    [Serializable]
    public struct Isset {
      public bool criteriaTypes;
      public bool forPlayer;
      public bool id;
      public bool metricTypes;
      public bool name;
    }

    /// <summary>
    /// Reads fields until the Stop marker. An unknown ID, or a known ID with an unexpected wire
    /// type, is skipped rather than failing. Fields absent from the stream keep their current
    /// values and flags, so read into a fresh instance to get only what the stream holds.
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
        // Field IDs, not names, choose the target: 1 is Id, 2 is Name, 3 is ForPlayer, 4 is
        // MetricTypes and 5 is CriteriaTypes. Write uses the same numbers.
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
            if (field.Type == TType.Bool) {
              ForPlayer = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.List) {
              {
                // A new list is made each time, so a second field 4 in one stream replaces the
                // first rather than appending to it. The element count comes from the list header:
                // for a header of 3, exactly three I32 values are read before ReadListEnd.
                MetricTypes = new List<int>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  int _elem2;
                  _elem2 = iprot.ReadI32();
                  MetricTypes.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.List) {
              {
                CriteriaTypes = new List<int>();
                TList _list3 = iprot.ReadListBegin();
                for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                {
                  int _elem5;
                  _elem5 = iprot.ReadI32();
                  CriteriaTypes.Add(_elem5);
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
    /// Writes flagged fields in ascending ID order, reusing one TField whose name, type and ID are
    /// overwritten before each WriteFieldBegin.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Strategy");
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
      if (__isset.forPlayer) {
        field.Name = "forPlayer";
        field.Type = TType.Bool;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(ForPlayer);
        oprot.WriteFieldEnd();
      }
      if (MetricTypes != null && __isset.metricTypes) {
        field.Name = "metricTypes";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          // The header carries MetricTypes.Count, and Read relies on it to know how many I32
          // values follow.
          oprot.WriteListBegin(new TList(TType.I32, MetricTypes.Count));
          foreach (int _iter6 in MetricTypes)
          {
            oprot.WriteI32(_iter6);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (CriteriaTypes != null && __isset.criteriaTypes) {
        field.Name = "criteriaTypes";
        field.Type = TType.List;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.I32, CriteriaTypes.Count));
          foreach (int _iter7 in CriteriaTypes)
          {
            oprot.WriteI32(_iter7);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The Stop marker ends the struct; Read's loop leaves only when it sees it.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists fields in alphabetical property order, not in wire ID order, and uses the __first flag
    /// to put ", " only between entries. An instance with nothing set prints Strategy().
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Strategy(");
      bool __first = true;
      if (CriteriaTypes != null && __isset.criteriaTypes) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CriteriaTypes: ");
        __sb.Append(CriteriaTypes);
      }
      if (__isset.forPlayer) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ForPlayer: ");
        __sb.Append(ForPlayer);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (MetricTypes != null && __isset.metricTypes) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MetricTypes: ");
        __sb.Append(MetricTypes);
      }
      if (Name != null && __isset.name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Name: ");
        __sb.Append(Name);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
