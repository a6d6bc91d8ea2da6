/*
 * Holds one core submodule record, made of an ID, an icon string and a grade, and reads and writes
 * it over a Thrift protocol. Properties raise __isset flags, Write emits only flagged fields in ID
 * order, and Read assigns through the properties.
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
  /// Thrift struct for one core submodule, a crafting material of core modules.
  /// </summary>
  [Serializable]
  public class CoreSubmodule : TAbstractBase, TBase
  {
    private int _grade;
    private string _icon;
    private int _id;

    /// <summary>
    /// All flags start false. Setting Grade to 0 still raises its flag, so Write emits it.
    /// </summary>
    public Isset __isset;

    public CoreSubmodule() {
    }

    public int Grade {
      get {
        return _grade;
      }
      set {
        __isset.grade = true;
        this._grade = value;
      }
    }

    public string Icon {
      get {
        return _icon;
      }
      set {
        __isset.icon = true;
        this._icon = value;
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

    [Serializable]
    public struct Isset {
      public bool grade;
      public bool icon;
      public bool id;
    }

    /// <summary>
    /// Fields are matched by ID: 1 is id, 2 is icon, 3 is grade. A wrong type or an unknown ID is
    /// skipped, so the stream stays aligned.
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
              Icon = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Grade = iprot.ReadI32();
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
      TStruct struc = new TStruct("CoreSubmodule");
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
      // A null Icon is not written even when its flag is set.
      if (Icon != null && __isset.icon) {
        field.Name = "icon";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Icon);
        oprot.WriteFieldEnd();
      }
      if (__isset.grade) {
        field.Name = "grade";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Grade);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists set fields alphabetically. With Id=4 and Grade=2 set, the result is
    /// "CoreSubmodule(Grade: 2, Id: 4)".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("CoreSubmodule(");
      bool __first = true;
      if (__isset.grade) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Grade: ");
        __sb.Append(Grade);
      }
      if (Icon != null && __isset.icon) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Icon: ");
        __sb.Append(Icon);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
