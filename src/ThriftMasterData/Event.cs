/*
 * Holds one event row as a Thrift struct: an id, an active flag, start and end times as 32-bit
 * integers, and a top-image string. Read and Write move these through fields 1 to 5. The integers
 * and the bool are kept by their __isset flag alone, while the string must also be non-null. State
 * adds a derived phase by comparing those times with the client's view of server Unix time. It
 * does this each time it is read, so callers get a fresh answer rather than a stored one.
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
  /// Thrift struct for one arena event and its schedule.
  /// </summary>
  [Serializable]
  public class Event : TAbstractBase, TBase
  {
    private int _endAt;
    private int _id;
    private bool _isActive;
    private int _startAt;
    private string _topImage;

    /// <summary>
    /// The setters raise these flags, so after Read they mark exactly the fields that arrived with
    /// the right wire type.
    /// </summary>
    public Isset __isset;

    public Event() {
    }

    public int EndAt {
      get {
        return _endAt;
      }
      set {
        __isset.endAt = true;
        this._endAt = value;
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

    public bool IsActive {
      get {
        return _isActive;
      }
      set {
        __isset.isActive = true;
        this._isActive = value;
      }
    }

    public int StartAt {
      get {
        return _startAt;
      }
      set {
        __isset.startAt = true;
        this._startAt = value;
      }
    }

    public string TopImage {
      get {
        return _topImage;
      }
      set {
        __isset.topImage = true;
        this._topImage = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool endAt;
      public bool id;
      public bool isActive;
      public bool startAt;
      public bool topImage;
    }

    /// <summary>
    /// From server time (Unix seconds): PRE_START before StartAt, IN_PROGRESS from StartAt until
    /// EndAt, CLOSING from EndAt on. Read again on each access, so it moves on as time passes.
    /// </summary>
    public BridaFen.Robocon.Domain.Model.Const.EventState State {
      get {
        // IsActive is not consulted, so the phase depends only on time. Unset StartAt and EndAt
        // read as 0, so any positive now gives CLOSING.
        long now = BridaFen.Supernova.Client.ServerTime.CurrentServerUnixTime;
        if (now < StartAt) {
          return BridaFen.Robocon.Domain.Model.Const.EventState.PRE_START;
        }
        // Example: with StartAt 1000 and EndAt 2000, now 999 gives PRE_START and 1500 gives
        // IN_PROGRESS. A now of 2000 already gives CLOSING because the end bound is exclusive. If
        // EndAt is not after StartAt, IN_PROGRESS is never returned.
        if (now < EndAt) {
          return BridaFen.Robocon.Domain.Model.Const.EventState.IN_PROGRESS;
        }
        return BridaFen.Robocon.Domain.Model.Const.EventState.CLOSING;
      }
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
            // Field 2 must be a bool on the wire; any other type is skipped, and IsActive stays
            // false and unflagged.
            if (field.Type == TType.Bool) {
              IsActive = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              // Times are read as I32, so they are limited to the signed 32-bit range.
              StartAt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              EndAt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              TopImage = iprot.ReadString();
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
      TStruct struc = new TStruct("Event");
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
      // An explicit false is still written when its flag is set, so a reader can tell it apart
      // from an absent field.
      if (__isset.isActive) {
        field.Name = "isActive";
        field.Type = TType.Bool;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsActive);
        oprot.WriteFieldEnd();
      }
      if (__isset.startAt) {
        field.Name = "startAt";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(StartAt);
        oprot.WriteFieldEnd();
      }
      if (__isset.endAt) {
        field.Name = "endAt";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EndAt);
        oprot.WriteFieldEnd();
      }
      // Only the string field is guarded against null: assigning null to TopImage raises the flag
      // but writes nothing.
      if (TopImage != null && __isset.topImage) {
        field.Name = "topImage";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(TopImage);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Event(");
      bool __first = true;
      // ToString orders fields by property name, not by ID.
      if (__isset.endAt) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("EndAt: ");
        __sb.Append(EndAt);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.isActive) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IsActive: ");
        __sb.Append(IsActive);
      }
      if (__isset.startAt) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("StartAt: ");
        __sb.Append(StartAt);
      }
      if (TopImage != null && __isset.topImage) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("TopImage: ");
        __sb.Append(TopImage);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
