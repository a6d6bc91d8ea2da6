/*
 * Holds one reward line read from a Thrift protocol stream and writes it back, recording in
 * __isset which fields have been assigned. Every property setter raises its flag, and Read assigns
 * through those setters. Write and ToString emit only flagged fields, so a field never read or
 * assigned stays out of both. The lookup properties and Grade resolve ProductId against the shared
 * MasterData instance, which is fetched from the model manager on each access rather than stored
 * on the reward.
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
  /// Thrift struct for one reward line (MasterData.Reward); lines with the same RewardId form one
  /// reward. ProductType is a Const.ProductType value.
  /// </summary>
  [Serializable]
  public class Reward : TAbstractBase, TBase
  {
    /// <summary>
    /// Backing fields start at 0, false or null, so a default value alone does not show whether the
    /// field was ever supplied; __isset records that.
    /// </summary>
    private string _elementName;
    private int _productId;
    private int _productType;
    private int _quantity;
    private bool _repeat;
    private int _rewardId;

    /// <summary>
    /// Public mutable struct of presence flags held inline in the reward. Setting a flag directly,
    /// for example __isset.quantity = false, changes what Write and ToString emit without touching
    /// the stored value.
    /// </summary>
    public Isset __isset;

    public Reward() {
    }

    /// <summary>
    /// Every setter raises the matching __isset flag before storing, even for 0, false or null, so
    /// assigning through a property always marks the field for writing. A null assigned to
    /// ElementName is flagged, but Write and ToString still skip a null string.
    /// </summary>
    public string ElementName {
      get {
        return _elementName;
      }
      set {
        __isset.elementName = true;
        this._elementName = value;
      }
    }

    public int ProductId {
      get {
        return _productId;
      }
      set {
        __isset.productId = true;
        this._productId = value;
      }
    }

    public int ProductType {
      get {
        return _productType;
      }
      set {
        __isset.productType = true;
        this._productType = value;
      }
    }

    public int Quantity {
      get {
        return _quantity;
      }
      set {
        __isset.quantity = true;
        this._quantity = value;
      }
    }

    public bool Repeat {
      get {
        return _repeat;
      }
      set {
        __isset.repeat = true;
        this._repeat = value;
      }
    }

    public int RewardId {
      get {
        return _rewardId;
      }
      set {
        __isset.rewardId = true;
        this._rewardId = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool elementName;
      public bool productId;
      public bool productType;
      public bool quantity;
      public bool repeat;
      public bool rewardId;
    }

    /// <summary>
    /// A plain cast of the stored int with no range check. A ProductType that has no named member
    /// in the enum still converts, and Grade then falls to its default case and returns 0.
    /// </summary>
    public BridaFen.Robocon.Domain.Model.Const.ProductType ProductEnumType {
      get {
        return (BridaFen.Robocon.Domain.Model.Const.ProductType)ProductType;
      }
    }

    /// <summary>
    /// The rewarded product of each kind, looked up by ProductId; null when the table has none.
    /// </summary>
    public Robot RobotReward {
      // This and the other lookup getters never look at ProductType. They return whatever row has
      // the id ProductId in their own table, even when this line rewards another kind of product,
      // so the caller picks the property matching ProductEnumType.
      get {
        return Master.GetRobot(ProductId);
      }
    }

    public Pilot PilotReward {
      get {
        return Master.GetPilot(ProductId);
      }
    }

    public PilotModule PilotModuleReward {
      get {
        return Master.GetPilotModule(ProductId);
      }
    }

    public CoreModule CoreModuleReward {
      get {
        return Master.GetCoreModule(ProductId);
      }
    }

    public CoreSubmodule CoreSubmoduleReward {
      get {
        return Master.GetCoreSubModule(ProductId);
      }
    }

    public RobotModule BodyPartReward {
      get {
        return Master.GetRobotModule(ProductId);
      }
    }

    public Item ItemReward {
      get {
        return Master.GetItem(ProductId);
      }
    }

    public ASC ASCReward {
      get {
        return Master.GetASC(ProductId);
      }
    }

    /// <summary>
    /// Grade of the rewarded product: its own grade for robots, pilots, core modules and core
    /// submodules, the family's lowest grade for robot and pilot modules, 0 otherwise.
    /// </summary>
    public int Grade {
      get {
        // Each case resolves the product through the matching lookup and returns 0 when any step
        // gives null, so a ProductId with no row yields 0 rather than a null dereference.
        switch (ProductEnumType) {
          case BridaFen.Robocon.Domain.Model.Const.ProductType.Robot: {
            var robot = RobotReward;
            return robot == null ? 0 : robot.Grade;
          }
          case BridaFen.Robocon.Domain.Model.Const.ProductType.Pilot: {
            var pilot = PilotReward;
            return pilot == null ? 0 : pilot.Grade;
          }
          case BridaFen.Robocon.Domain.Model.Const.ProductType.CoreModule: {
            var module = CoreModuleReward;
            return module == null ? 0 : module.Grade;
          }
          case BridaFen.Robocon.Domain.Model.Const.ProductType.CoreSubmodule: {
            var submodule = CoreSubmoduleReward;
            return submodule == null ? 0 : submodule.Grade;
          }
          // Two lookups: first the module by ProductId, then a robot chosen by that module's
          // FamilyId. For example, ProductType RobotModule with ProductId 7 reads
          // GetRobotModule(7), passes its FamilyId to GetUniqueRobot and returns that robot's
          // Grade, or 0 if either lookup misses.
          case BridaFen.Robocon.Domain.Model.Const.ProductType.RobotModule: {
            var module = BodyPartReward;
            var robot = module == null ? null : Master.GetUniqueRobot(module.FamilyId);
            return robot == null ? 0 : robot.Grade;
          }
          case BridaFen.Robocon.Domain.Model.Const.ProductType.PilotModule: {
            var module = PilotModuleReward;
            var pilot = module == null ? null : Master.GetUniquePilot(module.FamilyId);
            return pilot == null ? 0 : pilot.Grade;
          }
          // Item, ASC and any unnamed product type have no grade here.
          default:
            return 0;
        }
      }
    }

    /// <summary>
    /// Read from the model manager's singleton on every call, so each lookup property and each
    /// Grade case goes through it again and sees whichever MasterData instance it holds at that
    /// moment.
    /// </summary>
    private static MasterData Master {
      get {
        return BridaFen.Common.SuperNovaModelManager.Instance.Get<global::ThriftMasterData.MasterData>();
      }
    }

    /// <summary>
    /// Reads fields until the Stop marker, in whatever order the stream gives them. A field with an
    /// unknown id, or with a wire type other than the expected one, is skipped, which leaves that
    /// property at its old value and its flag untouched.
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
        // Field ids are 1 rewardId, 2 productType, 3 productId, 4 quantity, 5 repeat and 6
        // elementName. Write uses the same ids and wire types, so a reward written and read back
        // keeps every flagged field.
        switch (field.ID)
        {
          case 1:
            // Assigning through the property rather than the field raises __isset.rewardId, which
            // is what makes Write emit the value again later.
            if (field.Type == TType.I32) {
              RewardId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              ProductType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              ProductId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Quantity = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Bool) {
              Repeat = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.String) {
              ElementName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Skip consumes the unknown field's whole payload, nested containers included, so the
          // next ReadFieldBegin starts at the following field header.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Every field, skipped ones included, is closed before the next ReadFieldBegin.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes flagged fields in ascending id order and closes with a Stop field, the marker Read's
    /// loop waits for.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Reward");
      oprot.WriteStructBegin(struc);
      // One TField instance is reused for every field; its Name, Type and ID are overwritten
      // before each WriteFieldBegin.
      TField field = new TField();
      // Numeric and bool fields are written whenever flagged, including a value of 0 or false.
      if (__isset.rewardId) {
        field.Name = "rewardId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RewardId);
        oprot.WriteFieldEnd();
      }
      if (__isset.productType) {
        field.Name = "productType";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ProductType);
        oprot.WriteFieldEnd();
      }
      if (__isset.productId) {
        field.Name = "productId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ProductId);
        oprot.WriteFieldEnd();
      }
      if (__isset.quantity) {
        field.Name = "quantity";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Quantity);
        oprot.WriteFieldEnd();
      }
      if (__isset.repeat) {
        field.Name = "repeat";
        field.Type = TType.Bool;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Repeat);
        oprot.WriteFieldEnd();
      }
      // ElementName needs both its flag and a non-null value, so a null assigned through the
      // setter is flagged yet never written.
      if (ElementName != null && __isset.elementName) {
        field.Name = "elementName";
        field.Type = TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ElementName);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists flagged fields alphabetically by property name, not in field-id order; a reward with
    /// no flags set gives "Reward()".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Reward(");
      // __first keeps the comma off the first emitted field. With only Quantity 3 and RewardId 9
      // set, the result is "Reward(Quantity: 3, RewardId: 9)".
      bool __first = true;
      if (ElementName != null && __isset.elementName) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ElementName: ");
        __sb.Append(ElementName);
      }
      if (__isset.productId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ProductId: ");
        __sb.Append(ProductId);
      }
      if (__isset.productType) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ProductType: ");
        __sb.Append(ProductType);
      }
      if (__isset.quantity) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Quantity: ");
        __sb.Append(Quantity);
      }
      if (__isset.repeat) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Repeat: ");
        __sb.Append(Repeat);
      }
      if (__isset.rewardId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RewardId: ");
        __sb.Append(RewardId);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
