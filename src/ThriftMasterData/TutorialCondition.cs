/*
 * Holds one TutorialCondition record and converts it to and from a Thrift protocol stream, using
 * field IDs 1 to 4 for Id, GroupId, Type and Param. Setters mark presence in __isset, Write sends
 * only marked fields, Read fills them by ID, and ToString prints the marked ones. Param is carried
 * as an opaque string.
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
  /// Thrift struct for one tutorial condition (MasterData.TutorialCondition). Type is a ConditionType
  /// value; Param is parsed by the condition.
  /// </summary>
  [Serializable]
  public class TutorialCondition : TAbstractBase, TBase
  {
    /// <summary>
    /// Defaults apply until a setter runs: 0 for the integers and null for Param.
    /// </summary>
    private int _groupId;
    private int _id;
    private string _param;
    private int _type;

    /// <summary>
    /// Read raises flags through the setters but never lowers them, so a flag stays set after a
    /// later stream omits that field.
    /// </summary>
    public Isset __isset;

    public TutorialCondition() {
    }

    public int GroupId {
      get {
        return _groupId;
      }
      set {
        __isset.groupId = true;
        this._groupId = value;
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

    public string Param {
      get {
        return _param;
      }
      set {
        __isset.param = true;
        this._param = value;
      }
    }

    public int Type {
      get {
        return _type;
      }
      set {
        __isset.type = true;
        this._type = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool groupId;
      public bool id;
      public bool param;
      public bool type;
    }

    /// <summary>
    /// Each field is accepted only with its expected wire type, I32 for IDs 1 to 3 and String for
    /// ID 4. Anything else, and any other ID, is passed to TProtocolUtil.Skip so reading continues
    /// at the next field.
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
            if (field.Type == TType.I32) {
              GroupId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Type = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              Param = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // ReadFieldEnd is called after every field, read or skipped, before the next
        // ReadFieldBegin.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// The field IDs written here must match those in Read; changing one makes earlier written data
    /// land in the wrong property or be skipped.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("TutorialCondition");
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
      if (__isset.groupId) {
        field.Name = "groupId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GroupId);
        oprot.WriteFieldEnd();
      }
      if (__isset.type) {
        field.Name = "type";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Type);
        oprot.WriteFieldEnd();
      }
      // Param needs both the flag and a non-null value, while the other fields need only the flag.
      if (Param != null && __isset.param) {
        field.Name = "param";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Param);
        oprot.WriteFieldEnd();
      }
      // This is the Stop marker, and the reader's loop exits only when it reaches it.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Output follows alphabetical property order, GroupId first and Type last, whatever the field
    /// IDs are. An empty instance prints TutorialCondition().
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("TutorialCondition(");
      bool __first = true;
      if (__isset.groupId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("GroupId: ");
        __sb.Append(GroupId);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (Param != null && __isset.param) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Param: ");
        __sb.Append(Param);
      }
      if (__isset.type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Type: ");
        __sb.Append(Type);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
