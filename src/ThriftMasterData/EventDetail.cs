/*
 * Holds one event-detail row as a Thrift struct with a single string, EventTipsURL, carried in
 * field 1. Read skips every other field and any non-string under ID 1. Write and ToString include
 * the value only when the setter has flagged it and it is non-null.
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
  /// Thrift struct for the details of one event, keyed by the event's id.
  /// </summary>
  [Serializable]
  public class EventDetail : TAbstractBase, TBase
  {
    private string _eventTipsURL;

    public Isset __isset;

    public EventDetail() {
    }

    public string EventTipsURL {
      get {
        return _eventTipsURL;
      }
      set {
        __isset.eventTipsURL = true;
        this._eventTipsURL = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool eventTipsURL;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // The loop stops at the Stop field, so an empty struct leaves EventTipsURL null and its
        // flag false.
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              EventTipsURL = iprot.ReadString();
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
      TStruct struc = new TStruct("EventDetail");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A flagged null is dropped here, so a round trip turns it into an unset field.
      if (EventTipsURL != null && __isset.eventTipsURL) {
        field.Name = "eventTipsURL";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(EventTipsURL);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("EventDetail(");
      bool __first = true;
      if (EventTipsURL != null && __isset.eventTipsURL) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("EventTipsURL: ");
        __sb.Append(EventTipsURL);
      }
      // With nothing set, the result is EventDetail().
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
