/*
 * Holds one notification record, reads it from and writes it to a Thrift protocol, and decides
 * whether it may fire at a given hour. Setters raise the matching __isset flag and Read assigns
 * through the setters. Write and ToString emit only flagged fields, so the flags decide what
 * round-trips. WillBeActiveAt depends on the startHour and endHour flags as well as their values,
 * so a window only applies after both hours have been set or read.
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
  /// Thrift struct for one local-notification text (MasterData.Notification, keyed by Id, found by
  /// Name). StartHour and EndHour bound the local hours in which it may fire.
  /// </summary>
  [Serializable]
  public class Notification : TAbstractBase, TBase
  {
    private string _background;
    private int _endHour;
    private int _id;
    private string _message;
    /// <summary>
    /// Name is a plain string with no uniqueness check here; Read, Write and ToString treat it like
    /// any other optional string.
    /// </summary>
    private string _name;
    /// <summary>
    /// Hour fields are stored as given with no range check; WillBeActiveAt compares them directly
    /// with DateTime.Hour, which runs 0 to 23.
    /// </summary>
    private int _startHour;
    private string _takeToScreen;
    private string _title;

    /// <summary>
    /// Flags start all false; clearing one by hand hides the field from Write and ToString and, for
    /// the two hours, turns off the window check.
    /// </summary>
    public Isset __isset;

    public Notification() {
    }

    public string Background {
      get {
        return _background;
      }
      set {
        // Like every setter here, the flag rises even for null, but null strings are still kept
        // out of Write and ToString.
        __isset.background = true;
        this._background = value;
      }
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

    public int Id {
      get {
        return _id;
      }
      set {
        __isset.id = true;
        this._id = value;
      }
    }

    public string Message {
      get {
        return _message;
      }
      set {
        __isset.message = true;
        this._message = value;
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

    public int StartHour {
      get {
        return _startHour;
      }
      set {
        // Setting StartHour alone does not enable the window; WillBeActiveAt also needs the
        // endHour flag.
        __isset.startHour = true;
        this._startHour = value;
      }
    }

    public string TakeToScreen {
      get {
        return _takeToScreen;
      }
      set {
        __isset.takeToScreen = true;
        this._takeToScreen = value;
      }
    }

    public string Title {
      get {
        return _title;
      }
      set {
        __isset.title = true;
        this._title = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool background;
      public bool endHour;
      public bool id;
      public bool message;
      public bool name;
      public bool startHour;
      public bool takeToScreen;
      public bool title;
    }

    /// <summary>
    /// Whether a notification at the given local time falls in the hours [StartHour, EndHour). A
    /// window that passes midnight (StartHour above EndHour) wraps; equal or unset hours allow
    /// any time.
    /// </summary>
    public bool WillBeActiveAt(DateTime time) {
      // Either hour unset, or both equal, means no restriction: StartHour 8 with EndHour 8 allows
      // every hour.
      if (!__isset.startHour || !__isset.endHour || StartHour == EndHour)
        return true;
      // Uses the hour of the DateTime as passed, with no time-zone conversion, so the caller
      // decides whether it is local time.
      int hour = time.Hour;
      // Same-day window. Example: StartHour 9 and EndHour 17 allow 9 through 16 and reject 17; an
      // EndHour of 24 with StartHour 20 allows 20 through 23.
      if (StartHour < EndHour)
        return hour >= StartHour && hour < EndHour;
      // Window crossing midnight. Example: StartHour 22 and EndHour 6 allow 22, 23 and 0 through
      // 5, and reject 6 through 21.
      return hour >= StartHour || hour < EndHour;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // Loops until the stop marker, dispatching on field ID; a field with the expected ID but
      // another wire type, or an unknown ID, is skipped and leaves the property untouched.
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
            if (field.Type == TType.String) {
              Title = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              Message = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              TakeToScreen = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.String) {
              Background = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            // Hours travel as I32; whatever value arrives is stored unchecked and its flag raised.
            if (field.Type == TType.I32) {
              StartHour = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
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
      // Fields absent from the stream keep any earlier value and flag, because Read never resets
      // the instance.
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      // Writes fields in ID order, each only when flagged, and string fields only when also
      // non-null, reusing one TField throughout.
      TStruct struc = new TStruct("Notification");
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
      if (Title != null && __isset.title) {
        field.Name = "title";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Title);
        oprot.WriteFieldEnd();
      }
      if (Message != null && __isset.message) {
        field.Name = "message";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Message);
        oprot.WriteFieldEnd();
      }
      if (TakeToScreen != null && __isset.takeToScreen) {
        field.Name = "takeToScreen";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(TakeToScreen);
        oprot.WriteFieldEnd();
      }
      if (Background != null && __isset.background) {
        field.Name = "background";
        field.Type = TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Background);
        oprot.WriteFieldEnd();
      }
      // Hours are written whenever flagged, so an hour set to 0 is sent and still counts for
      // WillBeActiveAt after it is read back.
      if (__isset.startHour) {
        field.Name = "startHour";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(StartHour);
        oprot.WriteFieldEnd();
      }
      if (__isset.endHour) {
        field.Name = "endHour";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EndHour);
        oprot.WriteFieldEnd();
      }
      // The stop marker is what ends the Read loop on the receiving side.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      // Lists flagged fields alphabetically by property name, separated by commas; a null string
      // is omitted even when flagged.
      StringBuilder __sb = new StringBuilder("Notification(");
      bool __first = true;
      if (Background != null && __isset.background) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Background: ");
        __sb.Append(Background);
      }
      if (__isset.endHour) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("EndHour: ");
        __sb.Append(EndHour);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (Message != null && __isset.message) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Message: ");
        __sb.Append(Message);
      }
      if (Name != null && __isset.name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Name: ");
        __sb.Append(Name);
      }
      if (__isset.startHour) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("StartHour: ");
        __sb.Append(StartHour);
      }
      if (TakeToScreen != null && __isset.takeToScreen) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("TakeToScreen: ");
        __sb.Append(TakeToScreen);
      }
      if (Title != null && __isset.title) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Title: ");
        __sb.Append(Title);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
