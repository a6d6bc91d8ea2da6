/*
 * Holds one core version record with a display string and an integer cost, and moves it to and
 * from a Thrift protocol stream. Setters raise __isset flags, and Write and ToString act only on
 * flagged fields.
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
  /// Thrift struct for one core (OS) version of robots: its label and upgrade cost.
  /// </summary>
  [Serializable]
  public class CoreVersion : TAbstractBase, TBase
  {
    private int _cost;
    private string _display;

    public Isset __isset;

    public CoreVersion() {
    }

    public int Cost {
      get {
        return _cost;
      }
      set {
        __isset.cost = true;
        this._cost = value;
      }
    }

    public string Display {
      get {
        return _display;
      }
      set {
        __isset.display = true;
        this._display = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool cost;
      public bool display;
    }

    /// <summary>
    /// Display has ID 1 and Cost has ID 2, the reverse of their declaration order.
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
            if (field.Type == TType.String) {
              Display = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Cost = iprot.ReadI32();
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
      TStruct struc = new TStruct("CoreVersion");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A null Display is left out of the output even if its flag was raised by assigning null.
      if (Display != null && __isset.display) {
        field.Name = "display";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Display);
        oprot.WriteFieldEnd();
      }
      if (__isset.cost) {
        field.Name = "cost";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Cost);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Cost comes before Display here because entries are alphabetical. With only Cost=100 set, the
    /// result is "CoreVersion(Cost: 100)".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("CoreVersion(");
      bool __first = true;
      if (__isset.cost) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Cost: ");
        __sb.Append(Cost);
      }
      if (Display != null && __isset.display) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Display: ");
        __sb.Append(Display);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
