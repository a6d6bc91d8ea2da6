/*
 * Holds one daily bonus campaign, an integer id plus a title and a description, and moves it to
 * and from a Thrift protocol. Setters mark fields in __isset, and Read assigns through them. Write
 * and ToString include the integer whenever its flag is set, but include a string only when its
 * flag is set and its value is non-null.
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
  /// Thrift struct for one daily login bonus campaign.
  /// </summary>
  [Serializable]
  public class DailyBonusCampaign : TAbstractBase, TBase
  {
    private int _campaignId;
    private string _description;
    private string _title;

    /// <summary>
    /// Flags stay set once raised. Read does not reset them, so reading into a reused instance
    /// keeps earlier values for any field the new data lacks.
    /// </summary>
    public Isset __isset;

    public DailyBonusCampaign() {
    }

    public int CampaignId {
      get {
        return _campaignId;
      }
      set {
        __isset.campaignId = true;
        this._campaignId = value;
      }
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
      public bool campaignId;
      public bool description;
      public bool title;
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
        // Wire ids are 1 campaignId, 2 title, 3 description, so title comes before description on
        // the wire although the properties are declared the other way round.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              CampaignId = iprot.ReadI32();
            } else { 
              // A field 1 with any type other than I32 is skipped, leaving CampaignId and its flag
              // as they were.
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // A string is read only under the String wire type. An empty string is kept, and
            // because it is non-null, Write sends it back out.
            if (field.Type == TType.String) {
              Title = iprot.ReadString();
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
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("DailyBonusCampaign");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.campaignId) {
        field.Name = "campaignId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CampaignId);
        oprot.WriteFieldEnd();
      }
      // Assigning Title = null still raises the flag through the setter, so the null check is what
      // keeps such a title out of the output. For example, a null Title with CampaignId 7 writes
      // only field 1.
      if (Title != null && __isset.title) {
        field.Name = "title";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Title);
        oprot.WriteFieldEnd();
      }
      if (Description != null && __isset.description) {
        field.Name = "description";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Description);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      // Uses the same presence rules as Write, but lists fields in property-name order:
      // CampaignId, Description, Title.
      StringBuilder __sb = new StringBuilder("DailyBonusCampaign(");
      bool __first = true;
      if (__isset.campaignId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CampaignId: ");
        __sb.Append(CampaignId);
      }
      if (Description != null && __isset.description) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Description: ");
        __sb.Append(Description);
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
