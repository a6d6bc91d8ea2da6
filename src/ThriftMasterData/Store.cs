/*
 * Describes one store: its id, name, banner and cost-pattern ids, a minimum player level and a
 * list of daily refresh hours. Thrift Read and Write honour the __isset flags that every property
 * setter raises. Banner resolves BannerId against the shared MasterData table. GetLastRefresh and
 * NextRefreshETA both pass the current server Unix time to GetRefreshTime, which turns
 * RefreshHours into concrete restock instants on a UTC day grid.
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
  /// Thrift struct for one store (MasterData.Store, keyed by Id). RefreshHours are the UTC hours of
  /// the day at which it restocks; CostPatternId prices a paid restock.
  /// </summary>
  [Serializable]
  public class Store : TAbstractBase, TBase
  {
    private int _bannerId;
    private int _costPatternId;
    private int _id;
    private int _minPlayerLevel;
    private string _name;
    private List<int> _refreshHours;

    /// <summary>
    /// Presence flags raised by the setters. Write and ToString skip any field whose flag is false.
    /// </summary>
    public Isset __isset;

    public Store() {
    }

    public int BannerId {
      get {
        return _bannerId;
      }
      set {
        __isset.bannerId = true;
        this._bannerId = value;
      }
    }

    public int CostPatternId {
      get {
        return _costPatternId;
      }
      set {
        __isset.costPatternId = true;
        this._costPatternId = value;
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

    public int MinPlayerLevel {
      get {
        return _minPlayerLevel;
      }
      set {
        __isset.minPlayerLevel = true;
        this._minPlayerLevel = value;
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

    public List<int> RefreshHours {
      get {
        return _refreshHours;
      }
      set {
        __isset.refreshHours = true;
        this._refreshHours = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool bannerId;
      public bool costPatternId;
      public bool id;
      public bool minPlayerLevel;
      public bool name;
      public bool refreshHours;
    }

    /// <summary>
    /// The banner named by BannerId, or null when the table has none.
    /// </summary>
    public StoreBanner Banner {
      // Looks the table up on every access, with no caching, so it reflects whatever MasterData
      // the manager holds at that moment. A missing MasterData, a missing StoreBanner table or an
      // absent key all give null.
      get {
        MasterData master = BridaFen.Common.SuperNovaModelManager.Instance.Get<global::ThriftMasterData.MasterData>();
        StoreBanner banner;
        if (master == null || master.StoreBanner == null || !master.StoreBanner.TryGetValue(BannerId, out banner))
          return null;
        return banner;
      }
    }

    /// <summary>
    /// Server time (UTC) of the latest restock at or before now. A store without RefreshHours
    /// restocks once a day at 00:00 UTC.
    /// </summary>
    public DateTime GetLastRefresh() {
      // Converts the Unix seconds returned by GetRefreshTime into a DateTime by adding them to
      // ServerTime.Epoc.
      long now = BridaFen.Supernova.Client.ServerTime.CurrentServerUnixTime;
      return BridaFen.Supernova.Client.ServerTime.Epoc.AddSeconds(GetRefreshTime(now, false));
    }

    /// <summary>
    /// Time left until the next restock after now.
    /// </summary>
    public TimeSpan NextRefreshETA {
      get {
        long now = BridaFen.Supernova.Client.ServerTime.CurrentServerUnixTime;
        // GetRefreshTime with next=true returns a time strictly after now, so the span is always
        // at least one second. Exactly at a restock instant it reports the full gap to the
        // following one.
        return TimeSpan.FromSeconds(GetRefreshTime(now, true) - now);
      }
    }

    /// <summary>
    /// Unix time of the last restock at or before now, or of the first one after it.
    /// </summary>
    private long GetRefreshTime(long now, bool next) {
      // Floors now to the start of its UTC day. The double modulo keeps the offset in 0..86399
      // even when now is negative. Example: now = 90000 gives offset 3600 and dayStart 86400.
      const long Day = 86400;
      long dayStart = now - ((now % Day) + Day) % Day;
      // Works on a copy, so sorting never reorders the stored RefreshHours. Each hour is wrapped
      // into 0..23, so 25 becomes 1 and -1 becomes 23. Duplicates are kept and only repeat a
      // candidate.
      var hours = new List<int>();
      if (RefreshHours != null)
        foreach (int hour in RefreshHours)
          hours.Add(((hour % 24) + 24) % 24);
      // A null or empty list falls back to a single restock at hour 0.
      if (hours.Count == 0)
        hours.Add(0);
      hours.Sort();
      // Returns the first hour today that is strictly later than now, or else the earliest hour
      // tomorrow. Example: hours {6, 18} with now at dayStart + 20h give dayStart + 86400 + 6h.
      if (next) {
        foreach (int hour in hours)
          if (dayStart + hour * 3600L > now)
            return dayStart + hour * 3600L;
        return dayStart + Day + hours[0] * 3600L;
      }
      // Scans from the latest hour down for one at or before now, or else takes yesterday's latest
      // hour. Example: hours {6, 18} with now at dayStart + 3h give dayStart - 86400 + 18h.
      for (int i = hours.Count - 1; i >= 0; i--)
        if (dayStart + hours[i] * 3600L <= now)
          return dayStart + hours[i] * 3600L;
      return dayStart - Day + hours[hours.Count - 1] * 3600L;
    }

    /// <summary>
    /// Field ids are 1 Id, 2 Name, 3 BannerId, 4 MinPlayerLevel, 5 CostPatternId and 6
    /// RefreshHours. Mismatched types and unknown ids are skipped, leaving those properties and
    /// their flags untouched.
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
          case 3:
            if (field.Type == TType.I32) {
              BannerId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              MinPlayerLevel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              CostPatternId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.List) {
              {
                // A fresh list replaces any previous one before the elements are read. If the list
                // field appears twice, only the second copy is kept rather than the two being
                // merged.
                RefreshHours = new List<int>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  int _elem2;
                  _elem2 = iprot.ReadI32();
                  RefreshHours.Add(_elem2);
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
      TStruct struc = new TStruct("Store");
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
      // Name and RefreshHours also need a non-null value. Assigning null raises the flag, but the
      // field is still left off the wire.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (__isset.bannerId) {
        field.Name = "bannerId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BannerId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minPlayerLevel) {
        field.Name = "minPlayerLevel";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MinPlayerLevel);
        oprot.WriteFieldEnd();
      }
      if (__isset.costPatternId) {
        field.Name = "costPatternId";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CostPatternId);
        oprot.WriteFieldEnd();
      }
      if (RefreshHours != null && __isset.refreshHours) {
        field.Name = "refreshHours";
        field.Type = TType.List;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.I32, RefreshHours.Count));
          foreach (int _iter3 in RefreshHours)
          {
            oprot.WriteI32(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Properties appear alphabetically rather than in field-id order. Name and RefreshHours are
    /// shown only when they are both set and non-null.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Store(");
      bool __first = true;
      if (__isset.bannerId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("BannerId: ");
        __sb.Append(BannerId);
      }
      if (__isset.costPatternId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CostPatternId: ");
        __sb.Append(CostPatternId);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.minPlayerLevel) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MinPlayerLevel: ");
        __sb.Append(MinPlayerLevel);
      }
      if (Name != null && __isset.name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Name: ");
        __sb.Append(Name);
      }
      if (RefreshHours != null && __isset.refreshHours) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RefreshHours: ");
        __sb.Append(RefreshHours);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
