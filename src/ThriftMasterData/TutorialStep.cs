/*
 * Holds one tutorial step row and moves it to and from a Thrift protocol; the row carries integer
 * IDs for a sequence, a condition group and an action group. Setters mark __isset, and Read fills
 * the properties through those setters as matching fields arrive. Write sends only marked fields,
 * in ID order 1 to 5, and ToString prints the marked ones. A field the stream omits keeps its
 * earlier value and flag, because Read does not clear the instance first.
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
  /// Thrift struct for one tutorial step (MasterData.TutorialStep, keyed by Id): its condition group
  /// and action group.
  /// </summary>
  [Serializable]
  public class TutorialStep : TAbstractBase, TBase
  {
    private int _actionGroupId;
    private int _conditionGroupId;
    private int _id;
    private string _name;
    /// <summary>
    /// Travels as field 3 on the wire and is read and written as I32.
    /// </summary>
    private int _sequenceId;

    /// <summary>
    /// All flags start false; only the setters set them, and no method of this class clears them.
    /// </summary>
    public Isset __isset;

    public TutorialStep() {
    }

    public int ActionGroupId {
      get {
        return _actionGroupId;
      }
      set {
        __isset.actionGroupId = true;
        this._actionGroupId = value;
      }
    }

    public int ConditionGroupId {
      get {
        return _conditionGroupId;
      }
      set {
        __isset.conditionGroupId = true;
        this._conditionGroupId = value;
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

    public int SequenceId {
      get {
        return _sequenceId;
      }
      set {
        __isset.sequenceId = true;
        this._sequenceId = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool actionGroupId;
      public bool conditionGroupId;
      public bool id;
      public bool name;
      public bool sequenceId;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // Fields may arrive in any order because the switch dispatches on ID alone.
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        // A matching ID with a different wire type is skipped. For example, a sequenceId sent as
        // I64 leaves SequenceId at 0 with its flag unset.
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
              SequenceId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              ConditionGroupId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              ActionGroupId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // An unknown ID is skipped whole, so a stream with extra fields still reads.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("TutorialStep");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every header; each block sets name, type and ID before writing
      // it.
      TField field = new TField();
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Id);
        oprot.WriteFieldEnd();
      }
      // Name is the only reference field, so it alone needs a null check besides its flag.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      // An unassigned SequenceId is omitted rather than written as 0, so a reader sees it as
      // unset.
      if (__isset.sequenceId) {
        field.Name = "sequenceId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SequenceId);
        oprot.WriteFieldEnd();
      }
      if (__isset.conditionGroupId) {
        field.Name = "conditionGroupId";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ConditionGroupId);
        oprot.WriteFieldEnd();
      }
      if (__isset.actionGroupId) {
        field.Name = "actionGroupId";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ActionGroupId);
        oprot.WriteFieldEnd();
      }
      // The Stop marker ends the struct for the reader.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      // Output follows alphabetical property order (ActionGroupId first), not the wire order 1 to
      // 5.
      StringBuilder __sb = new StringBuilder("TutorialStep(");
      bool __first = true;
      if (__isset.actionGroupId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ActionGroupId: ");
        __sb.Append(ActionGroupId);
      }
      if (__isset.conditionGroupId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ConditionGroupId: ");
        __sb.Append(ConditionGroupId);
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
      if (__isset.sequenceId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SequenceId: ");
        __sb.Append(SequenceId);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
