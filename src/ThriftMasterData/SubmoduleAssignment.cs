/*
 * Holds one assignment record of four required values (FamilyId, OsVer, Slot, Submodule) and
 * converts it to and from a Thrift protocol stream. Write always emits all four as fields 1 to 4,
 * followed by a Stop marker. Read accepts the fields in any order, skips unknown or mistyped ones,
 * and throws INVALID_DATA after the struct ends if any of the four was not seen. There are no
 * optional fields, so no presence-flag struct exists.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftMasterData
{
  /// <summary>
  /// Serializable enables .NET runtime serialization, separate from the Thrift Read and Write path.
  /// </summary>
  [Serializable]
  public class SubmoduleAssignment : TAbstractBase, TBase
  {

    public int FamilyId { get; set; }

    /// <summary>
    /// Field 2, a double sent as TType.Double.
    /// </summary>
    public double OsVer { get; set; }

    public int Slot { get; set; }

    /// <summary>
    /// Field 4, a plain int on the wire, not a Submodule object.
    /// </summary>
    public int Submodule { get; set; }

    public SubmoduleAssignment() {
    }

    /// <summary>
    /// Sets all four values, so every field Write emits comes from the caller.
    /// </summary>
    public SubmoduleAssignment(int familyId, double osVer, int slot, int submodule) : this() {
      this.FamilyId = familyId;
      this.OsVer = osVer;
      this.Slot = slot;
      this.Submodule = submodule;
    }

    /// <summary>
    /// Loops until Stop and dispatches on field ID, skipping unknown IDs and wrong wire types.
    /// Presence is tracked in the locals below and checked only after ReadStructEnd.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      bool isset_familyId = false;
      bool isset_osVer = false;
      bool isset_slot = false;
      bool isset_submodule = false;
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
              isset_familyId = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // OsVer must arrive as a Double; an I32 under ID 2 is skipped, and the missing-field
            // check then throws.
            if (field.Type == TType.Double) {
              OsVer = iprot.ReadDouble();
              isset_osVer = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Slot = iprot.ReadI32();
              isset_slot = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Submodule = iprot.ReadI32();
              isset_submodule = true;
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
      // Checked in ID order, so only the first missing field triggers the exception.
      if (!isset_familyId)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_osVer)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_slot)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_submodule)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    /// <summary>
    /// Writes all four fields unconditionally with one reused TField, then the Stop marker that
    /// Read's loop breaks on.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("SubmoduleAssignment");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "familyId";
      field.Type = TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(FamilyId);
      oprot.WriteFieldEnd();
      field.Name = "osVer";
      field.Type = TType.Double;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(OsVer);
      oprot.WriteFieldEnd();
      field.Name = "slot";
      field.Type = TType.I32;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Slot);
      oprot.WriteFieldEnd();
      field.Name = "submodule";
      field.Type = TType.I32;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Submodule);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// For example, new SubmoduleAssignment(3, 1.5, 2, 10) gives "SubmoduleAssignment(, FamilyId:
    /// 3, OsVer: 1.5, Slot: 2, Submodule: 10)", with 1.5 printed using the current culture's
    /// decimal separator.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("SubmoduleAssignment(");
      __sb.Append(", FamilyId: ");
      __sb.Append(FamilyId);
      __sb.Append(", OsVer: ");
      __sb.Append(OsVer);
      __sb.Append(", Slot: ");
      __sb.Append(Slot);
      __sb.Append(", Submodule: ");
      __sb.Append(Submodule);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
