/*
 * Holds one tutorial sequence row and moves it to and from a Thrift protocol. Each property setter
 * records in __isset that the value was assigned. Read assigns properties through those setters,
 * so the flags follow what the stream carried. Write sends only assigned fields, and reference
 * fields only when they are also non-null, in field-ID order. ToString lists the same assigned
 * fields. Read resets nothing first, so a reused instance keeps the values and flags of any field
 * the stream leaves out.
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
  /// Thrift struct for one tutorial sequence (MasterData.TutorialSequence): the steps it runs, in
  /// order.
  /// </summary>
  [Serializable]
  public class TutorialSequence : TAbstractBase, TBase
  {
    /// <summary>
    /// Backing field for ConditionGroupId; it is declared first here but travels as field 3 on the
    /// wire.
    /// </summary>
    private int _conditionGroupId;
    private int _id;
    private string _name;
    /// <summary>
    /// Null until assigned; Read replaces it with a fresh list each time field 4 arrives.
    /// </summary>
    private List<int> _stepIds;

    /// <summary>
    /// This is a public field of struct type, so a caller can write seq.__isset.name = false to
    /// keep a value out of Write and ToString.
    /// </summary>
    public Isset __isset;

    public TutorialSequence() {
    }

    public int ConditionGroupId {
      get {
        return _conditionGroupId;
      }
      set {
        // Any assignment sets the flag, including 0, so Write sends an explicitly assigned zero
        // but omits one that was never assigned.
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

    public List<int> StepIds {
      get {
        return _stepIds;
      }
      set {
        __isset.stepIds = true;
        this._stepIds = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool conditionGroupId;
      public bool id;
      public bool name;
      public bool stepIds;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // Each header carries the field ID and wire type; a Stop header ends the struct.
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        // A known ID is taken only when its wire type matches. Otherwise the value is skipped,
        // like an unknown ID, and the property and its flag stay as they were.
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
              ConditionGroupId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.List) {
              {
                StepIds = new List<int>();
                // The list header supplies the element count, and the loop reads exactly that many
                // I32 values in order.
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  int _elem2;
                  _elem2 = iprot.ReadI32();
                  StepIds.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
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
      TStruct struc = new TStruct("TutorialSequence");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Fields go out by ID 1 to 4 whatever the property declaration order; Read accepts them in
      // any order.
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Id);
        oprot.WriteFieldEnd();
      }
      // A Name assigned null keeps its flag set but is still left out, so it reads back as unset.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (__isset.conditionGroupId) {
        field.Name = "conditionGroupId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ConditionGroupId);
        oprot.WriteFieldEnd();
      }
      if (StepIds != null && __isset.stepIds) {
        field.Name = "stepIds";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          // An empty list is still written, as a zero-count list, and reads back as an empty
          // StepIds with its flag set.
          oprot.WriteListBegin(new TList(TType.I32, StepIds.Count));
          foreach (int _iter3 in StepIds)
          {
            oprot.WriteI32(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // This Stop marker is what ends the reading loop on the other side.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      // Properties appear alphabetically here, not in wire order; with nothing assigned the result
      // is TutorialSequence().
      StringBuilder __sb = new StringBuilder("TutorialSequence(");
      bool __first = true;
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
      if (StepIds != null && __isset.stepIds) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("StepIds: ");
        // StepIds goes through List's own ToString, which prints the type name rather than the
        // elements.
        __sb.Append(StepIds);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
