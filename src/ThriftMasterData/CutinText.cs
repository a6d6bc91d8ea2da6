/*
 * Holds one line of a cut-in as three integers and moves them to and from a Thrift protocol:
 * CutinId for the cut-in it belongs to, Order for its position and CharId for its speaker. Each
 * setter marks its field present in __isset, and Read assigns through the setters. Write emits
 * only present fields, in id order: 1 cutinId, 2 order, 3 charId. Character does not store the
 * character; it resolves CharId against the shared MasterData on every access.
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
  /// Thrift struct for one line of a dialogue cut-in.
  /// </summary>
  [Serializable]
  public class CutinText : TAbstractBase, TBase
  {
    private int _charId;
    private int _cutinId;
    private int _order;

    /// <summary>
    /// One flag per field; setting a property to 0 still marks it present, so Write then sends the
    /// 0 rather than leaving the field out.
    /// </summary>
    public Isset __isset;

    public CutinText() {
    }

    public int CharId {
      get {
        return _charId;
      }
      set {
        __isset.charId = true;
        this._charId = value;
      }
    }

    public int CutinId {
      get {
        return _cutinId;
      }
      set {
        __isset.cutinId = true;
        this._cutinId = value;
      }
    }

    public int Order {
      get {
        return _order;
      }
      set {
        __isset.order = true;
        this._order = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool charId;
      public bool cutinId;
      public bool order;
    }

    /// <summary>
    /// The CutinCharacter whose id is CharId, the same instance for every line of that character;
    /// null when master data has none (CharId 0 is a line without a speaker).
    /// </summary>
    public CutinCharacter Character {
      get {
        // Nothing is cached here: MasterData is fetched and searched on each get, so the result
        // always follows the current CharId.
        MasterData master = BridaFen.Common.SuperNovaModelManager.Instance.Get<MasterData>();
        CutinCharacter character;
        master.CutinCharacter.TryGetValue(CharId, out character);
        return character;
      }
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
        // Field ids follow wire order, not property order: 1 is CutinId, 2 is Order, 3 is CharId,
        // and any other id is skipped. If an id appears twice, the later value overwrites the
        // earlier.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              CutinId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Order = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              CharId = iprot.ReadI32();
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
      TStruct struc = new TStruct("CutinText");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field; each branch sets Name, Type and ID before writing,
      // so nothing carries over from the previous field.
      TField field = new TField();
      if (__isset.cutinId) {
        field.Name = "cutinId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CutinId);
        oprot.WriteFieldEnd();
      }
      if (__isset.order) {
        field.Name = "order";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Order);
        oprot.WriteFieldEnd();
      }
      if (__isset.charId) {
        field.Name = "charId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CharId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("CutinText(");
      // Lists fields in property-name order (CharId, CutinId, Order), unlike Write's id order.
      // __first puts a comma only between emitted fields, so with only Order set to 3 the result
      // is CutinText(Order: 3).
      bool __first = true;
      if (__isset.charId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CharId: ");
        __sb.Append(CharId);
      }
      if (__isset.cutinId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CutinId: ");
        __sb.Append(CutinId);
      }
      if (__isset.order) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Order: ");
        __sb.Append(Order);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
