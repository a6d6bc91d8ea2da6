/*
 * Holds one news record and moves it to and from a Thrift protocol stream. Every property setter
 * also raises its flag in __isset, so Read, which assigns through the setters, marks exactly the
 * fields that arrived. Write and ToString then emit only flagged fields. IsLive compares the
 * stored window against the current server clock. An instance carries no other state, and a reused
 * one keeps values and flags from any earlier Read, since Read never clears them.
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
  /// Thrift struct for one news item (MasterData.News, keyed by Id), live from StartAt (inclusive) to
  /// EndAt (exclusive, optional), unix seconds of server time.
  /// </summary>
  [Serializable]
  public class News : TAbstractBase, TBase
  {
    /// <summary>
    /// Backing fields hold the default value (false, 0 or null) until a setter runs; the matching
    /// __isset flag, not the value, tells whether a field was ever given.
    /// </summary>
    private bool _announcement;
    private int _announcementDisplayOrder;
    private long _endAt;
    private int _id;
    private string _image;
    private string _message;
    private bool _newsList;
    private long _startAt;
    private string _title;

    /// <summary>
    /// Public and mutable, so code can clear a flag to keep a field out of Write and ToString
    /// without changing the stored value; it starts all false because a struct field is
    /// zero-initialized.
    /// </summary>
    public Isset __isset;

    public News() {
    }

    public bool Announcement {
      get {
        return _announcement;
      }
      set {
        // The flag is raised before the value is stored, even when the value equals the default,
        // so assigning false still makes Write send field 8; every setter below follows the same
        // pattern.
        __isset.announcement = true;
        this._announcement = value;
      }
    }

    public int AnnouncementDisplayOrder {
      get {
        return _announcementDisplayOrder;
      }
      set {
        __isset.announcementDisplayOrder = true;
        this._announcementDisplayOrder = value;
      }
    }

    public long EndAt {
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

    public string Image {
      get {
        return _image;
      }
      set {
        // Assigning null still raises the flag, but Write and ToString also test for null, so a
        // null Image is left out of both.
        __isset.image = true;
        this._image = value;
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

    public bool NewsList {
      get {
        return _newsList;
      }
      set {
        __isset.newsList = true;
        this._newsList = value;
      }
    }

    public long StartAt {
      get {
        return _startAt;
      }
      set {
        __isset.startAt = true;
        this._startAt = value;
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

    /// <summary>
    /// One flag per property, named in lower camel case after it; Write, ToString and IsLive read
    /// these flags.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool announcement;
      public bool announcementDisplayOrder;
      public bool endAt;
      public bool id;
      public bool image;
      public bool message;
      public bool newsList;
      public bool startAt;
      public bool title;
    }

    /// <summary>
    /// True while server time is within [StartAt, EndAt); an item without EndAt stays live once
    /// started.
    /// </summary>
    public bool IsLive {
      get {
        // Read once so both comparisons use the same instant.
        long now = BridaFen.Supernova.Client.ServerTime.CurrentServerUnixTime;
        // StartAt is used whether or not it was set, so an unset start counts as 0. Example:
        // StartAt 1000 and EndAt 2000 give live for now 1000 through 1999 and not live at 2000;
        // with EndAt unset, now 5000 is live.
        return now >= StartAt && (!__isset.endAt || now < EndAt);
      }
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // Reads fields until the stop marker; they may arrive in any order, and each case assigns
      // through its setter so the flag follows.
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // A field whose wire type differs from the expected one is skipped rather than read,
            // leaving the property and its flag as they were; the same holds for every case below.
            if (field.Type == TType.I32) {
              Id = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              Title = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              Message = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              Image = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            // Timestamps are 64-bit on the wire and read as long; an I32 sent under this ID would
            // be skipped.
            if (field.Type == TType.I64) {
              StartAt = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I64) {
              EndAt = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.Bool) {
              NewsList = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Bool) {
              Announcement = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              AnnouncementDisplayOrder = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown field IDs are skipped whole, so data written with extra fields can still be
          // read.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      // Fields go out in ID order, 1 to 9, each only when flagged; a single TField is reused and
      // refilled before every WriteFieldBegin.
      TStruct struc = new TStruct("News");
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
      // String fields need both a flag and a non-null value, so a null is never handed to
      // WriteString.
      if (Title != null && __isset.title) {
        field.Name = "title";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Title);
        oprot.WriteFieldEnd();
      }
      if (Message != null && __isset.message) {
        field.Name = "message";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Message);
        oprot.WriteFieldEnd();
      }
      if (Image != null && __isset.image) {
        field.Name = "image";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Image);
        oprot.WriteFieldEnd();
      }
      if (__isset.startAt) {
        field.Name = "startAt";
        field.Type = TType.I64;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(StartAt);
        oprot.WriteFieldEnd();
      }
      if (__isset.endAt) {
        field.Name = "endAt";
        field.Type = TType.I64;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(EndAt);
        oprot.WriteFieldEnd();
      }
      if (__isset.newsList) {
        field.Name = "newsList";
        field.Type = TType.Bool;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(NewsList);
        oprot.WriteFieldEnd();
      }
      if (__isset.announcement) {
        field.Name = "announcement";
        field.Type = TType.Bool;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Announcement);
        oprot.WriteFieldEnd();
      }
      if (__isset.announcementDisplayOrder) {
        field.Name = "announcementDisplayOrder";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AnnouncementDisplayOrder);
        oprot.WriteFieldEnd();
      }
      // The stop marker ends the struct; without it Read on the other side would keep reading into
      // whatever follows.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      // Lists flagged fields in alphabetical order of property name rather than ID order,
      // comma-separated; with no flags set the result is "News()".
      StringBuilder __sb = new StringBuilder("News(");
      bool __first = true;
      if (__isset.announcement) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Announcement: ");
        __sb.Append(Announcement);
      }
      if (__isset.announcementDisplayOrder) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("AnnouncementDisplayOrder: ");
        __sb.Append(AnnouncementDisplayOrder);
      }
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
      if (Image != null && __isset.image) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Image: ");
        __sb.Append(Image);
      }
      if (Message != null && __isset.message) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Message: ");
        __sb.Append(Message);
      }
      if (__isset.newsList) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("NewsList: ");
        __sb.Append(NewsList);
      }
      if (__isset.startAt) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("StartAt: ");
        __sb.Append(StartAt);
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
