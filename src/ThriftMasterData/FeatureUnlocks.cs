/*
 * Holds one feature-unlock row as a Thrift struct: a feature key, a display name, and the player
 * level and VIP level tied to it. Read takes Feature and DisplayName from string fields 1 and 2
 * and the two levels from I32 fields 3 and 4; Write emits them under the same IDs. Each setter
 * raises a flag in __isset. The strings are written and printed only when flagged and non-null,
 * and the levels whenever flagged, including a level of 0.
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
  /// Thrift struct for one feature and the player and VIP level that unlock it.
  /// </summary>
  [Serializable]
  public class FeatureUnlocks : TAbstractBase, TBase
  {
    private string _displayName;
    private string _feature;
    private int _playerLevel;
    private int _vipLevel;

    /// <summary>
    /// Because the levels are ints, these flags are what tell a level given as 0 apart from a level
    /// absent in the data.
    /// </summary>
    public Isset __isset;

    public FeatureUnlocks() {
    }

    public string DisplayName {
      get {
        return _displayName;
      }
      set {
        __isset.displayName = true;
        this._displayName = value;
      }
    }

    public string Feature {
      get {
        return _feature;
      }
      set {
        __isset.feature = true;
        this._feature = value;
      }
    }

    public int PlayerLevel {
      get {
        return _playerLevel;
      }
      set {
        __isset.playerLevel = true;
        this._playerLevel = value;
      }
    }

    public int VipLevel {
      get {
        return _vipLevel;
      }
      set {
        __isset.vipLevel = true;
        this._vipLevel = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool displayName;
      public bool feature;
      public bool playerLevel;
      public bool vipLevel;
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
        // Wire IDs run Feature, DisplayName, PlayerLevel, VipLevel, which differs from the
        // alphabetical order of the fields above.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              Feature = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              DisplayName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            // A level sent with another integer width, such as I64, is skipped rather than
            // converted, leaving the level 0 and unflagged.
            if (field.Type == TType.I32) {
              PlayerLevel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              VipLevel = iprot.ReadI32();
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
      TStruct struc = new TStruct("FeatureUnlocks");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A Feature assigned null is flagged yet left out here, so reading the output back leaves
      // Feature null and unflagged.
      if (Feature != null && __isset.feature) {
        field.Name = "feature";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Feature);
        oprot.WriteFieldEnd();
      }
      if (DisplayName != null && __isset.displayName) {
        field.Name = "displayName";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(DisplayName);
        oprot.WriteFieldEnd();
      }
      // Levels need only the flag, so a PlayerLevel of 0 set by hand is written as an explicit 0.
      if (__isset.playerLevel) {
        field.Name = "playerLevel";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PlayerLevel);
        oprot.WriteFieldEnd();
      }
      if (__isset.vipLevel) {
        field.Name = "vipLevel";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(VipLevel);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("FeatureUnlocks(");
      bool __first = true;
      // Example: with Feature "x" and VipLevel 3 set, ToString gives FeatureUnlocks(Feature: x,
      // VipLevel: 3), in property-name order.
      if (DisplayName != null && __isset.displayName) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("DisplayName: ");
        __sb.Append(DisplayName);
      }
      if (Feature != null && __isset.feature) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Feature: ");
        __sb.Append(Feature);
      }
      if (__isset.playerLevel) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("PlayerLevel: ");
        __sb.Append(PlayerLevel);
      }
      if (__isset.vipLevel) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("VipLevel: ");
        __sb.Append(VipLevel);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
