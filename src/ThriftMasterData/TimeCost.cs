/*
 * Holds one TimeCost record, made of two integer times and a double rate, and converts it to and
 * from a Thrift protocol stream. Setters flag each field in __isset, Write emits only flagged
 * fields, Read fills them by ID, and ToString lists the flagged ones. Nothing here checks any
 * relation between FromTime and ToTime, such as their order.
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
  /// Thrift struct for one band of the time-to-ASC table (MasterData.TimeCost): seconds from FromTime
  /// to ToTime cost ConversionRate ASC each.
  /// </summary>
  [Serializable]
  public class TimeCost : TAbstractBase, TBase
  {
    /// <summary>
    /// All three fields are value types, so Write tests only the __isset flag and never checks for
    /// null.
    /// </summary>
    private double _conversionRate;
    private int _fromTime;
    private int _toTime;

    public Isset __isset;

    public TimeCost() {
    }

    public double ConversionRate {
      get {
        return _conversionRate;
      }
      set {
        __isset.conversionRate = true;
        this._conversionRate = value;
      }
    }

    public int FromTime {
      get {
        return _fromTime;
      }
      set {
        __isset.fromTime = true;
        this._fromTime = value;
      }
    }

    public int ToTime {
      get {
        return _toTime;
      }
      set {
        __isset.toTime = true;
        this._toTime = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool conversionRate;
      public bool fromTime;
      public bool toTime;
    }

    /// <summary>
    /// IDs map as 1 FromTime, 2 ToTime and 3 ConversionRate. ConversionRate must arrive as a
    /// Double; an I32 sent for it is skipped and the rate stays unset.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // Unknown IDs fall to the default branch and are skipped, so streams with extra fields can
        // still be read.
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              FromTime = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              ToTime = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Double) {
              ConversionRate = iprot.ReadDouble();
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
    /// Writes FromTime, ToTime and then ConversionRate by ID, each only if its flag is set. It ends
    /// with the Stop marker that ends the reader's loop.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("TimeCost");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.fromTime) {
        field.Name = "fromTime";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FromTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.toTime) {
        field.Name = "toTime";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ToTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.conversionRate) {
        field.Name = "conversionRate";
        field.Type = TType.Double;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(ConversionRate);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Order here is alphabetical, so ConversionRate prints first. For example, a band set to 0, 60
    /// and 1.5 gives TimeCost(ConversionRate: 1.5, FromTime: 0, ToTime: 60), with the double
    /// formatted by the current culture.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("TimeCost(");
      bool __first = true;
      if (__isset.conversionRate) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ConversionRate: ");
        __sb.Append(ConversionRate);
      }
      if (__isset.fromTime) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("FromTime: ");
        __sb.Append(FromTime);
      }
      if (__isset.toTime) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ToTime: ");
        __sb.Append(ToTime);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
