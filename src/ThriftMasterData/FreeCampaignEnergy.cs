/*
 * Holds two integer hours, StartHour and EndHour, and moves them to and from a Thrift protocol.
 * Each property setter raises a matching flag in __isset. Read assigns through those setters, so
 * only fields found on the input get flagged. Write and ToString emit only flagged fields. A value
 * never read or set stays 0 with its flag false, which keeps an unset hour apart from an hour
 * explicitly set to 0.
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
  /// Thrift struct for one daily window (UTC hours) of free campaign energy.
  /// </summary>
  [Serializable]
  public class FreeCampaignEnergy : TAbstractBase, TBase
  {
    private int _endHour;
    private int _startHour;

    /// <summary>
    /// Public, so callers can inspect or clear the flags directly; clearing one makes Write drop
    /// that field even though its value remains in the backing field.
    /// </summary>
    public Isset __isset;

    public FreeCampaignEnergy() {
    }

    public int EndHour {
      get {
        return _endHour;
      }
      set {
        __isset.endHour = true;
        this._endHour = value;
      }
    }

    public int StartHour {
      get {
        return _startHour;
      }
      set {
        __isset.startHour = true;
        this._startHour = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool endHour;
      public bool startHour;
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
        // Fields are matched by id, with StartHour as 1 and EndHour as 2. A known id with an
        // unexpected wire type is skipped rather than read, as is any unknown id, so data with
        // added fields still parses.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              StartHour = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              EndHour = iprot.ReadI32();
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
      TStruct struc = new TStruct("FreeCampaignEnergy");
      oprot.WriteStructBegin(struc);
      // One TField is reused, so each block sets Name, Type and ID before WriteFieldBegin; a block
      // that set only some of them would carry over the previous field's values.
      TField field = new TField();
      if (__isset.startHour) {
        field.Name = "startHour";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(StartHour);
        oprot.WriteFieldEnd();
      }
      if (__isset.endHour) {
        field.Name = "endHour";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EndHour);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("FreeCampaignEnergy(");
      bool __first = true;
      if (__isset.endHour) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("EndHour: ");
        __sb.Append(EndHour);
      }
      if (__isset.startHour) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("StartHour: ");
        __sb.Append(StartHour);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
