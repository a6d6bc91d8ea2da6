/*
 * Holds one manufacturer, an integer Id and a Name, read from and written to Thrift under the same
 * flag rules as the other master-data structs: setters raise __isset flags, and only flagged
 * fields are written or shown. Filter links the struct to GamerRobot, so a manufacturer can serve
 * as a robot predicate.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using BridaFen.Robocon.Domain.Model;

namespace ThriftMasterData
{
  /// <summary>
  /// Thrift struct for one robot manufacturer (MasterData.Manufacturer, keyed by Id).
  /// </summary>
  [Serializable]
  public class Manufacturer : TAbstractBase, TBase
  {
    private int _id;
    private string _name;

    public Isset __isset;

    public Manufacturer() {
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
      public bool id;
      public bool name;
    }

    /// <summary>
    /// Passed as a robot filter: lets through the robots this manufacturer makes. Two filters of
    /// one manufacturer are equal, so the filter added can be removed again.
    /// </summary>
    public bool Filter(GamerRobot robot) {
      // A robot with no Master never passes; otherwise its Master's ManufactId must equal this Id.
      // Id is read on each call, so changing it changes what the filter lets through.
      return robot.Master != null && robot.Master.ManufactId == Id;
    }

    /// <summary>
    /// Reads field 1 as I32 into Id and field 2 as String into Name until Stop. Mismatched types
    /// and unknown IDs are skipped.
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
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Manufacturer");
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
      // Name needs both its flag and a non-null value to be written, while Id needs only its flag.
      // A manufacturer whose Id was never set therefore writes no field 1, even though Id reads as
      // 0.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Manufacturer(");
      bool __first = true;
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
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
