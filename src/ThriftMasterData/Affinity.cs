/*
 * Holds one id and a list of doubles and moves them through a Thrift protocol. Read fills the
 * properties from field 1 (i32) and field 2 (list of doubles). Write and ToString then cover only
 * the fields whose __isset flag is on, and the property setters are what raise those flags.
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
  /// Thrift struct for one affinity: its damage multiplier against each affinity, by affinity id.
  /// </summary>
  [Serializable]
  public class Affinity : TAbstractBase, TBase
  {
    private int _id;
    private List<double> _mults;

    /// <summary>
    /// One presence flag per field. A field that is never set, or is missing from the input, keeps
    /// its default value and a false flag, so Write leaves it out instead of sending 0 or null.
    /// </summary>
    public Isset __isset;

    public Affinity() {
    }

    public int Id {
      get {
        return _id;
      }
      // Any assignment marks the field present, even Id = 0, so an explicit 0 is written while a
      // never-set Id is not.
      set {
        __isset.id = true;
        this._id = value;
      }
    }

    public List<double> Mults {
      get {
        return _mults;
      }
      set {
        __isset.mults = true;
        this._mults = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool id;
      public bool mults;
    }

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
            if (field.Type == TType.List) {
              {
                // A fresh list is made each time field 2 arrives, so a repeated field 2 replaces
                // the earlier list instead of adding to it. The element count comes from the list
                // header.
                Mults = new List<double>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  double _elem2;
                  _elem2 = iprot.ReadDouble();
                  Mults.Add(_elem2);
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

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Affinity");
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
      // A null list is skipped even when its flag is set. Assigning Mults = null still raises the
      // flag through the setter.
      if (Mults != null && __isset.mults) {
        field.Name = "mults";
        field.Type = TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Double, Mults.Count));
          foreach (double _iter3 in Mults)
          {
            oprot.WriteDouble(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// __first keeps the comma off the first printed field. With only Id = 2 set, the result is
    /// Affinity(Id: 2).
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Affinity(");
      bool __first = true;
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (Mults != null && __isset.mults) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Mults: ");
        __sb.Append(Mults);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
