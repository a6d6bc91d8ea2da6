/*
 * Holds one assignment row from master data: for a family ID, a core version and a slot, it gives
 * the ID of the core module used there. It serializes over a Thrift protocol in the same way as
 * the other structs, with properties that raise __isset flags and Read and Write keyed by field
 * ID. CoreModuleModel turns the stored module ID into the full CoreModule record by looking it up
 * in the shared master data.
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
  /// Thrift struct for the core module that one slot of a robot family takes at one core version.
  /// </summary>
  [Serializable]
  public class CoreModuleAssignment : TAbstractBase, TBase
  {
    /// <summary>
    /// The fields are declared alphabetically, but on the wire the order is familyId 1, coreVer 2,
    /// slot 3, coreModule 4.
    /// </summary>
    private int _coreModule;
    private int _coreVer;
    private int _familyId;
    private int _slot;

    /// <summary>
    /// All flags start false. Only properties raise them, and only raised flags are written.
    /// </summary>
    public Isset __isset;

    public CoreModuleAssignment() {
    }

    public int CoreModule {
      get {
        return _coreModule;
      }
      set {
        __isset.coreModule = true;
        this._coreModule = value;
      }
    }

    public int CoreVer {
      get {
        return _coreVer;
      }
      set {
        __isset.coreVer = true;
        this._coreVer = value;
      }
    }

    public int FamilyId {
      get {
        return _familyId;
      }
      set {
        __isset.familyId = true;
        this._familyId = value;
      }
    }

    public int Slot {
      get {
        return _slot;
      }
      set {
        __isset.slot = true;
        this._slot = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool coreModule;
      public bool coreVer;
      public bool familyId;
      public bool slot;
    }

    /// <summary>
    /// The CoreModule whose id is CoreModule, or null when master data has none.
    /// </summary>
    public CoreModule CoreModuleModel {
      // The lookup is not cached. Each read of this property fetches MasterData from the model
      // manager again, so it always reflects the master data that is current at that moment.
      get {
        MasterData master = BridaFen.Common.SuperNovaModelManager.Instance.Get<MasterData>();
        CoreModule module;
        // The key is the CoreModule integer ID. When the ID is missing, TryGetValue leaves module
        // at null and that null is returned; no exception is thrown.
        master.CoreModule.TryGetValue(this.CoreModule, out module);
        return module;
      }
    }

    /// <summary>
    /// Reads fields until Stop, matching by ID and type. Unknown IDs and mistyped values are
    /// skipped, and fields that are absent keep their earlier values.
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
              FamilyId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              CoreVer = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Slot = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              CoreModule = iprot.ReadI32();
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

    /// <summary>
    /// Writes only flagged fields in ID order and ends with a stop marker, which Read needs in
    /// order to finish.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("CoreModuleAssignment");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.familyId) {
        field.Name = "familyId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FamilyId);
        oprot.WriteFieldEnd();
      }
      if (__isset.coreVer) {
        field.Name = "coreVer";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CoreVer);
        oprot.WriteFieldEnd();
      }
      if (__isset.slot) {
        field.Name = "slot";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Slot);
        oprot.WriteFieldEnd();
      }
      if (__isset.coreModule) {
        field.Name = "coreModule";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CoreModule);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists flagged fields alphabetically. If only Slot=2 and FamilyId=7 are set, the result is
    /// "CoreModuleAssignment(FamilyId: 7, Slot: 2)".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("CoreModuleAssignment(");
      bool __first = true;
      if (__isset.coreModule) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CoreModule: ");
        __sb.Append(CoreModule);
      }
      if (__isset.coreVer) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CoreVer: ");
        __sb.Append(CoreVer);
      }
      if (__isset.familyId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("FamilyId: ");
        __sb.Append(FamilyId);
      }
      if (__isset.slot) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Slot: ");
        __sb.Append(Slot);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
