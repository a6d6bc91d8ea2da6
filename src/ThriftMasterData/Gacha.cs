/*
 * Carries one gacha's master-data row (ids, texts, unlock level and end time) and moves it to and
 * from a Thrift protocol. Every setter raises its flag in __isset, and Read assigns through the
 * setters. Write and ToString include only flagged fields, and strings also only when they are
 * non-null. Four computed properties join this row to the rest of the master data: each fetches
 * the MasterData instance from the model manager on every access and looks up by StoreBannerID, Id
 * or GeneralBucketId, with nothing cached here. EndAtTime turns EndAt into a countdown against
 * server time.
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
  /// Thrift struct for one gacha: its banner, offers and general buckets.
  /// </summary>
  [Serializable]
  public class Gacha : TAbstractBase, TBase
  {
    private string _description;
    private int _endAt;
    private int _generalBucketId;
    private string _helpURL;
    private int _id;
    private string _name;
    private int _storeBannerID;
    private int _unlockLevel;

    /// <summary>
    /// Defaults to all false, so a freshly constructed Gacha writes only the stop marker.
    /// </summary>
    public Isset __isset;

    public Gacha() {
    }

    public string Description {
      get {
        return _description;
      }
      set {
        __isset.description = true;
        this._description = value;
      }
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

    public int GeneralBucketId {
      get {
        return _generalBucketId;
      }
      set {
        __isset.generalBucketId = true;
        this._generalBucketId = value;
      }
    }

    public string HelpURL {
      get {
        return _helpURL;
      }
      set {
        __isset.helpURL = true;
        this._helpURL = value;
      }
    }

    /// <summary>
    /// The key GachaOffers passes to MasterData to find this gacha's offers.
    /// </summary>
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

    public int StoreBannerID {
      get {
        return _storeBannerID;
      }
      set {
        __isset.storeBannerID = true;
        this._storeBannerID = value;
      }
    }

    public int UnlockLevel {
      get {
        return _unlockLevel;
      }
      set {
        __isset.unlockLevel = true;
        this._unlockLevel = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool description;
      public bool endAt;
      public bool generalBucketId;
      public bool helpURL;
      public bool id;
      public bool name;
      public bool storeBannerID;
      public bool unlockLevel;
    }

    /// <summary>
    /// The StoreBanner whose id is StoreBannerID, or null when master data has none.
    /// </summary>
    public StoreBanner Banner {
      // A fresh lookup happens on every read. An unset StoreBannerID is still 0 and is looked up
      // as 0.
      get {
        MasterData master = BridaFen.Common.SuperNovaModelManager.Instance.Get<MasterData>();
        StoreBanner banner;
        master.StoreBanner.TryGetValue(StoreBannerID, out banner);
        return banner;
      }
    }

    /// <summary>
    /// The offers whose GachaId is Id, from MasterData.GetGachaOffersByGachaID.
    /// </summary>
    public List<GachaOffer> GachaOffers {
      get {
        MasterData master = BridaFen.Common.SuperNovaModelManager.Instance.Get<MasterData>();
        // Queries with Id whether or not the id flag is set; what comes back on no match is
        // decided by MasterData.
        return master.GetGachaOffersByGachaID(Id);
      }
    }

    /// <summary>
    /// The bucket rows whose GachaBucketId is GeneralBucketId, from
    /// MasterData.GetGachaBucketByBucketID.
    /// </summary>
    public List<GachaBucket> GeneralBuckets {
      get {
        MasterData master = BridaFen.Common.SuperNovaModelManager.Instance.Get<MasterData>();
        // Each access asks MasterData again, so repeated reads in a loop repeat the lookup.
        return master.GetGachaBucketByBucketID(GeneralBucketId);
      }
    }

    /// <summary>
    /// Time left until EndAt (Unix seconds) by server time, zero once it has passed.
    /// </summary>
    public TimeSpan EndAtTime {
      get {
        // Example: EndAt 5000 and server time 4400 give 600 seconds, a TimeSpan of 10 minutes.
        // Server time 5200 gives -200, which Math.Max lifts to 0, so the result is never negative.
        long seconds = EndAt - BridaFen.Supernova.Client.ServerTime.CurrentServerUnixTime;
        return TimeSpan.FromSeconds(Math.Max(0L, seconds));
      }
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      // Read does not reset fields first, so on a reused instance any field missing from the input
      // keeps its earlier value and flag.
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        // Ids 1 to 8 map to Id, Name, Description, HelpURL, StoreBannerID, UnlockLevel,
        // GeneralBucketId and EndAt. A field whose wire type differs from the expected one is
        // skipped, as are unknown ids, so extra or retyped fields do not break parsing.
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
            // Strings are accepted only with the String wire type; a field 2 sent as anything else
            // is skipped and leaves Name as it was.
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              Description = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              HelpURL = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              StoreBannerID = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              UnlockLevel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              GeneralBucketId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              EndAt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Called after every field, skipped ones included, so each ReadFieldBegin is paired with
        // its end.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Gacha");
      oprot.WriteStructBegin(struc);
      // A single TField is refilled for each field, so Name, Type and ID must all be set in each
      // block.
      TField field = new TField();
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Id);
        oprot.WriteFieldEnd();
      }
      // A string that is flagged as set but holds null is left out entirely, so a null Name never
      // reaches WriteString; a reader then sees the field as absent.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      // Description and HelpURL follow the same null-and-flag rule as Name.
      if (Description != null && __isset.description) {
        field.Name = "description";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Description);
        oprot.WriteFieldEnd();
      }
      if (HelpURL != null && __isset.helpURL) {
        field.Name = "helpURL";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(HelpURL);
        oprot.WriteFieldEnd();
      }
      // Integer fields need only their flag, so a set value of 0 is still written.
      if (__isset.storeBannerID) {
        field.Name = "storeBannerID";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(StoreBannerID);
        oprot.WriteFieldEnd();
      }
      if (__isset.unlockLevel) {
        field.Name = "unlockLevel";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(UnlockLevel);
        oprot.WriteFieldEnd();
      }
      if (__isset.generalBucketId) {
        field.Name = "generalBucketId";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GeneralBucketId);
        oprot.WriteFieldEnd();
      }
      if (__isset.endAt) {
        field.Name = "endAt";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EndAt);
        oprot.WriteFieldEnd();
      }
      // Write goes in field-id order. The stop marker ends the struct and is what Read's loop
      // waits for.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Fields appear in alphabetical property order rather than id order. __first suppresses the
    /// separator before the first field printed, so an object with nothing flagged gives "Gacha()".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Gacha(");
      bool __first = true;
      if (Description != null && __isset.description) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Description: ");
        __sb.Append(Description);
      }
      // EndAt prints as the raw integer, not as the EndAtTime countdown.
      if (__isset.endAt) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("EndAt: ");
        __sb.Append(EndAt);
      }
      if (__isset.generalBucketId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("GeneralBucketId: ");
        __sb.Append(GeneralBucketId);
      }
      if (HelpURL != null && __isset.helpURL) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("HelpURL: ");
        __sb.Append(HelpURL);
      }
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
      if (__isset.storeBannerID) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("StoreBannerID: ");
        __sb.Append(StoreBannerID);
      }
      if (__isset.unlockLevel) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("UnlockLevel: ");
        __sb.Append(UnlockLevel);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
