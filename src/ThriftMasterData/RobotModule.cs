/*
 * Represents one robot module record, with an id, family id, name and description, and reads and
 * writes it over a Thrift protocol. Every setter raises its flag in __isset. Write emits fields in
 * ascending wire ID order, and only those that are flagged and, for strings, non-null. ToString
 * lists the same fields in alphabetical order. Read dispatches on field ID, accepts only the
 * expected wire types and skips the rest. UserCount joins the record to player state: it looks up
 * the current Gamer in the shared model store and reads the count kept under this module's Id.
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
  /// Thrift struct for one robot module (body part, MasterData.RobotModule, keyed by Id), the pieces
  /// a robot family is built and upgraded from.
  /// </summary>
  [Serializable]
  public class RobotModule : TAbstractBase, TBase
  {
    /// <summary>
    /// Backing fields are listed alphabetically; wire IDs exist only in Read and Write (1 id, 2
    /// familyId, 3 name, 4 description), so reordering these fields does not change the format.
    /// </summary>
    private string _description;
    private int _familyId;
    private int _id;
    private string _name;

    /// <summary>
    /// Flags stay false until a setter runs and are never cleared, so a value assigned as 0 or null
    /// still counts as set.
    /// </summary>
    public Isset __isset;

    /// <summary>
    /// Nothing is assigned here, so a fresh module has every flag false.
    /// </summary>
    public RobotModule() {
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

    public int FamilyId {
      get {
        return _familyId;
      }
      set {
        __isset.familyId = true;
        this._familyId = value;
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

    public string Name {
      get {
        return _name;
      }
      set {
        __isset.name = true;
        this._name = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool description;
      public bool familyId;
      public bool id;
      public bool name;
    }

    /// <summary>
    /// How many of this module the player holds (0 without a player or an entry).
    /// </summary>
    public int UserCount {
      get {
        // The Gamer is fetched again on every read; nothing is cached on the module, so the value
        // follows the player state current at that moment.
        BridaFen.Robocon.Domain.Model.Gamer gamer = BridaFen.Common.SuperNovaModelManager.Instance.Get<BridaFen.Robocon.Domain.Model.Gamer>();
        int count;
        // RobotModules is keyed by the decimal string of Id, so module 42 is looked up as "42". A
        // null gamer, a null dictionary or a missing key each give 0. A stored count is returned
        // as it is.
        if (gamer == null || gamer.RobotModules == null || !gamer.RobotModules.TryGetValue(Id.ToString(), out count))
          return 0;
        return count;
      }
    }

    /// <summary>
    /// Values already present are kept for any field the stream omits, because nothing is cleared
    /// before the loop.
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
        // IDs 1 and 2 must be I32 and IDs 3 and 4 must be String. A known ID with another type is
        // skipped and leaves its property and flag untouched.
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
            if (field.Type == TType.I32) {
              FamilyId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              Description = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped whole, which keeps the reader aligned on the next field
          // header.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("RobotModule");
      oprot.WriteStructBegin(struc);
      // One TField is reused, with its name, type and ID overwritten before each WriteFieldBegin.
      TField field = new TField();
      // Integer fields depend only on their flag, so an explicitly set 0 is written.
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Id);
        oprot.WriteFieldEnd();
      }
      if (__isset.familyId) {
        field.Name = "familyId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FamilyId);
        oprot.WriteFieldEnd();
      }
      // A Name or Description set to null keeps its flag but is not written, so after a round trip
      // it reads back as unset.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (Description != null && __isset.description) {
        field.Name = "description";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Description);
        oprot.WriteFieldEnd();
      }
      // Read stops its loop on this Stop marker.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Fields appear alphabetically, not in wire order; with only Id 7 and FamilyId 2 set the
    /// result is RobotModule(FamilyId: 2, Id: 7).
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("RobotModule(");
      bool __first = true;
      if (Description != null && __isset.description) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Description: ");
        __sb.Append(Description);
      }
      if (__isset.familyId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("FamilyId: ");
        __sb.Append(FamilyId);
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
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
