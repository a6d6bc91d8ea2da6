/*
 * Holds one submodule record and moves it to and from a Thrift protocol stream. Five values (Id,
 * Name, Rarity, Type, ValueInGold) are required: Write always emits them, and Read throws once the
 * struct ends if any of them was absent. The other twenty-three values are optional. Each is
 * backed by a private field whose setter raises a matching flag in __isset; Write and ToString
 * consult those flags to decide what to emit, and Read raises them simply by assigning through the
 * setters. Field IDs 1 to 28 tie each value to its wire position, so Read and Write must keep the
 * same ID and type for every field.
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
  /// Serializable makes the object, __isset included, eligible for .NET runtime serialization,
  /// which is a separate path from the Thrift Read and Write methods below.
  /// </summary>
  [Serializable]
  public class Submodule : TAbstractBase, TBase
  {

    /// <summary>
    /// Required field 1, a plain auto-property with no presence flag, because Write sends it
    /// unconditionally and Read tracks it with a local flag instead.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Required field 2, sent as a Thrift string; Read only accepts it when the wire type is
    /// String, otherwise it is skipped and the end-of-struct check throws.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Required field 3, I32 on the wire.
    /// </summary>
    public int Rarity { get; set; }

    /// <summary>
    /// Required field 4, I32 on the wire.
    /// </summary>
    public int Type { get; set; }

    /// <summary>
    /// Required field 5, I32 on the wire.
    /// </summary>
    public int ValueInGold { get; set; }

    /// <summary>
    /// Optional field 6. Any assignment through the property, even of 0, marks it present and makes
    /// Write send it; a value never assigned stays 0 and is left off the wire.
    /// </summary>
    private int _requiredLevel;
    /// <summary>
    /// Clearing presence means writing __isset.requiredLevel = false directly, since the setter can
    /// only raise the flag.
    /// </summary>
    public int RequiredLevel
    {
      get
      {
        return _requiredLevel;
      }
      set
      {
        __isset.requiredLevel = true;
        this._requiredLevel = value;
      }
    }

    private int _hp;
    /// <summary>
    /// Optional field 7, I32; the setter raises __isset.hp exactly as RequiredLevel does.
    /// </summary>
    public int Hp
    {
      get
      {
        return _hp;
      }
      set
      {
        __isset.hp = true;
        this._hp = value;
      }
    }

    private int _viewRange;
    /// <summary>
    /// Optional field 8, I32, flagged by __isset.viewRange.
    /// </summary>
    public int ViewRange
    {
      get
      {
        return _viewRange;
      }
      set
      {
        __isset.viewRange = true;
        this._viewRange = value;
      }
    }

    private int _rngAtkRng;
    /// <summary>
    /// Optional field 9, I32, flagged by __isset.rngAtkRng.
    /// </summary>
    public int RngAtkRng
    {
      get
      {
        return _rngAtkRng;
      }
      set
      {
        __isset.rngAtkRng = true;
        this._rngAtkRng = value;
      }
    }

    private double _rngAtkRof;
    /// <summary>
    /// Optional field 10, a double sent as TType.Double; Read skips it if it arrives as any other
    /// type.
    /// </summary>
    public double RngAtkRof
    {
      get
      {
        return _rngAtkRof;
      }
      set
      {
        __isset.rngAtkRof = true;
        this._rngAtkRof = value;
      }
    }

    private int _rngAtkPhyDps;
    /// <summary>
    /// Optional field 11, I32, flagged by __isset.rngAtkPhyDps.
    /// </summary>
    public int RngAtkPhyDps
    {
      get
      {
        return _rngAtkPhyDps;
      }
      set
      {
        __isset.rngAtkPhyDps = true;
        this._rngAtkPhyDps = value;
      }
    }

    private int _rngAtkThmDps;
    /// <summary>
    /// Optional field 12, I32, flagged by __isset.rngAtkThmDps.
    /// </summary>
    public int RngAtkThmDps
    {
      get
      {
        return _rngAtkThmDps;
      }
      set
      {
        __isset.rngAtkThmDps = true;
        this._rngAtkThmDps = value;
      }
    }

    private int _rngAtkElcDps;
    /// <summary>
    /// Optional field 13, I32, flagged by __isset.rngAtkElcDps.
    /// </summary>
    public int RngAtkElcDps
    {
      get
      {
        return _rngAtkElcDps;
      }
      set
      {
        __isset.rngAtkElcDps = true;
        this._rngAtkElcDps = value;
      }
    }

    private double _melAtkRof;
    /// <summary>
    /// Optional field 14, a double sent as TType.Double, flagged by __isset.melAtkRof.
    /// </summary>
    public double MelAtkRof
    {
      get
      {
        return _melAtkRof;
      }
      set
      {
        __isset.melAtkRof = true;
        this._melAtkRof = value;
      }
    }

    private int _melAtkPhyDps;
    /// <summary>
    /// Optional field 15, I32, flagged by __isset.melAtkPhyDps.
    /// </summary>
    public int MelAtkPhyDps
    {
      get
      {
        return _melAtkPhyDps;
      }
      set
      {
        __isset.melAtkPhyDps = true;
        this._melAtkPhyDps = value;
      }
    }

    private int _melAtkThmDps;
    /// <summary>
    /// Optional field 16, I32, flagged by __isset.melAtkThmDps.
    /// </summary>
    public int MelAtkThmDps
    {
      get
      {
        return _melAtkThmDps;
      }
      set
      {
        __isset.melAtkThmDps = true;
        this._melAtkThmDps = value;
      }
    }

    private int _melAtkElcDps;
    /// <summary>
    /// Optional field 17, I32, flagged by __isset.melAtkElcDps.
    /// </summary>
    public int MelAtkElcDps
    {
      get
      {
        return _melAtkElcDps;
      }
      set
      {
        __isset.melAtkElcDps = true;
        this._melAtkElcDps = value;
      }
    }

    private int _defPhy;
    /// <summary>
    /// Optional field 18, I32, flagged by __isset.defPhy.
    /// </summary>
    public int DefPhy
    {
      get
      {
        return _defPhy;
      }
      set
      {
        __isset.defPhy = true;
        this._defPhy = value;
      }
    }

    private int _defThm;
    /// <summary>
    /// Optional field 19, I32, flagged by __isset.defThm.
    /// </summary>
    public int DefThm
    {
      get
      {
        return _defThm;
      }
      set
      {
        __isset.defThm = true;
        this._defThm = value;
      }
    }

    private int _defElc;
    /// <summary>
    /// Optional field 20, I32, flagged by __isset.defElc.
    /// </summary>
    public int DefElc
    {
      get
      {
        return _defElc;
      }
      set
      {
        __isset.defElc = true;
        this._defElc = value;
      }
    }

    private int _spdFwd;
    /// <summary>
    /// Optional field 21, I32, flagged by __isset.spdFwd.
    /// </summary>
    public int SpdFwd
    {
      get
      {
        return _spdFwd;
      }
      set
      {
        __isset.spdFwd = true;
        this._spdFwd = value;
      }
    }

    private int _spdBck;
    /// <summary>
    /// Optional field 22, I32, flagged by __isset.spdBck.
    /// </summary>
    public int SpdBck
    {
      get
      {
        return _spdBck;
      }
      set
      {
        __isset.spdBck = true;
        this._spdBck = value;
      }
    }

    private int _spdSde;
    /// <summary>
    /// Optional field 23, I32, flagged by __isset.spdSde.
    /// </summary>
    public int SpdSde
    {
      get
      {
        return _spdSde;
      }
      set
      {
        __isset.spdSde = true;
        this._spdSde = value;
      }
    }

    private int _spdTrn;
    /// <summary>
    /// Optional field 24, I32, flagged by __isset.spdTrn.
    /// </summary>
    public int SpdTrn
    {
      get
      {
        return _spdTrn;
      }
      set
      {
        __isset.spdTrn = true;
        this._spdTrn = value;
      }
    }

    private double _weight;
    /// <summary>
    /// Optional field 25, a double sent as TType.Double, flagged by __isset.weight.
    /// </summary>
    public double Weight
    {
      get
      {
        return _weight;
      }
      set
      {
        __isset.weight = true;
        this._weight = value;
      }
    }

    private List<int> _sourceIds;
    /// <summary>
    /// Optional field 26, a list of I32. Assigning null still raises the flag, but Write and
    /// ToString also require a non-null list, so a null list is silently omitted.
    /// </summary>
    public List<int> SourceIds
    {
      get
      {
        return _sourceIds;
      }
      set
      {
        __isset.sourceIds = true;
        this._sourceIds = value;
      }
    }

    private List<int> _amounts;
    /// <summary>
    /// Optional field 27, a list of I32 with the same null handling as SourceIds.
    /// </summary>
    public List<int> Amounts
    {
      get
      {
        return _amounts;
      }
      set
      {
        __isset.amounts = true;
        this._amounts = value;
      }
    }

    private int _cost;
    /// <summary>
    /// Optional field 28, I32, flagged by __isset.cost.
    /// </summary>
    public int Cost
    {
      get
      {
        return _cost;
      }
      set
      {
        __isset.cost = true;
        this._cost = value;
      }
    }


    /// <summary>
    /// Public and mutable, so callers can clear a flag to keep an optional field off the wire
    /// without changing its stored value. A new instance starts with every flag false, because bool
    /// members of a struct default to false.
    /// </summary>
    public Isset __isset;
    /// <summary>
    /// One bool per optional field, named after its wire field name; the five required fields have
    /// no entry here.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool requiredLevel;
      public bool hp;
      public bool viewRange;
      public bool rngAtkRng;
      public bool rngAtkRof;
      public bool rngAtkPhyDps;
      public bool rngAtkThmDps;
      public bool rngAtkElcDps;
      public bool melAtkRof;
      public bool melAtkPhyDps;
      public bool melAtkThmDps;
      public bool melAtkElcDps;
      public bool defPhy;
      public bool defThm;
      public bool defElc;
      public bool spdFwd;
      public bool spdBck;
      public bool spdSde;
      public bool spdTrn;
      public bool weight;
      public bool sourceIds;
      public bool amounts;
      public bool cost;
    }

    /// <summary>
    /// Leaves every value at its default and every flag false, which makes it a suitable empty
    /// target for Read to fill.
    /// </summary>
    public Submodule() {
    }

    /// <summary>
    /// Sets only the five required values; all optional flags stay false, so Write emits fields 1
    /// to 5 alone until other properties are assigned.
    /// </summary>
    public Submodule(int id, string name, int rarity, int type, int valueInGold) : this() {
      this.Id = id;
      this.Name = name;
      this.Rarity = rarity;
      this.Type = type;
      this.ValueInGold = valueInGold;
    }

    /// <summary>
    /// Reads fields until the Stop marker, dispatching on field ID. A field with an unknown ID, or
    /// with a wire type other than the expected one, is consumed with TProtocolUtil.Skip rather
    /// than rejected, so data carrying extra fields can still be read. Values are assigned as they
    /// arrive, so a later exception leaves the earlier assignments on the object.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      // Presence of the required fields is tracked in these locals rather than in __isset, and
      // they are checked only after ReadStructEnd.
      bool isset_id = false;
      bool isset_name = false;
      bool isset_rarity = false;
      bool isset_type = false;
      bool isset_valueInGold = false;
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // Stop carries no ID or value and ends the struct.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              Id = iprot.ReadI32();
              isset_id = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
              isset_name = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Rarity = iprot.ReadI32();
              isset_rarity = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Type = iprot.ReadI32();
              isset_type = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              ValueInGold = iprot.ReadI32();
              isset_valueInGold = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              // Assigning through the property raises __isset.requiredLevel, so a value read here
              // is also sent by a later Write of this object; the same holds for every optional
              // case below.
              RequiredLevel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              Hp = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              ViewRange = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              RngAtkRng = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.Double) {
              RngAtkRof = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              RngAtkPhyDps = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.I32) {
              RngAtkThmDps = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.I32) {
              RngAtkElcDps = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.Double) {
              MelAtkRof = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == TType.I32) {
              MelAtkPhyDps = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == TType.I32) {
              MelAtkThmDps = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == TType.I32) {
              MelAtkElcDps = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == TType.I32) {
              DefPhy = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 19:
            if (field.Type == TType.I32) {
              DefThm = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 20:
            if (field.Type == TType.I32) {
              DefElc = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 21:
            if (field.Type == TType.I32) {
              SpdFwd = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 22:
            if (field.Type == TType.I32) {
              SpdBck = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 23:
            if (field.Type == TType.I32) {
              SpdSde = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 24:
            if (field.Type == TType.I32) {
              SpdTrn = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 25:
            if (field.Type == TType.Double) {
              Weight = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 26:
            if (field.Type == TType.List) {
              {
                // A fresh list replaces any earlier one, so if field 26 appears twice only the
                // last occurrence survives. An empty list on the wire yields an empty, non-null
                // list with the flag set.
                SourceIds = new List<int>();
                TList _list51 = iprot.ReadListBegin();
                // Reads exactly the count from the list header; for example, a header count of 3
                // makes three ReadI32 calls before ReadListEnd.
                for( int _i52 = 0; _i52 < _list51.Count; ++_i52)
                {
                  int _elem53;
                  _elem53 = iprot.ReadI32();
                  SourceIds.Add(_elem53);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 27:
            if (field.Type == TType.List) {
              {
                // Decoded the same way as field 26 and independently of it; the code imposes no
                // length relation between Amounts and SourceIds.
                Amounts = new List<int>();
                TList _list54 = iprot.ReadListBegin();
                for( int _i55 = 0; _i55 < _list54.Count; ++_i55)
                {
                  int _elem56;
                  _elem56 = iprot.ReadI32();
                  Amounts.Add(_elem56);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 28:
            if (field.Type == TType.I32) {
              Cost = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            // An unrecognised ID is skipped by its declared type, which also consumes nested lists
            // or structs, so the stream stays aligned for the next field.
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Called after every field, including skipped ones, to keep the protocol's begin/end
        // pairing intact.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
      // The checks run in ID order, so when several required fields are missing only the first of
      // them is reported, and every case raises the same INVALID_DATA kind.
      if (!isset_id)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_name)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_rarity)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_type)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_valueInGold)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    /// <summary>
    /// Emits required fields 1 to 5 unconditionally, then each optional field only when its __isset
    /// flag is true, in ascending ID order, and ends with the Stop marker that Read's loop waits
    /// for. A single TField instance is reused, with its Name, Type and ID overwritten before each
    /// WriteFieldBegin.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Submodule");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "id";
      field.Type = TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Id);
      oprot.WriteFieldEnd();
      field.Name = "name";
      field.Type = TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Name);
      oprot.WriteFieldEnd();
      field.Name = "rarity";
      field.Type = TType.I32;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Rarity);
      oprot.WriteFieldEnd();
      field.Name = "type";
      field.Type = TType.I32;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Type);
      oprot.WriteFieldEnd();
      field.Name = "valueInGold";
      field.Type = TType.I32;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(ValueInGold);
      oprot.WriteFieldEnd();
      // A property that was never assigned is left off the wire, and a Read on the other side
      // leaves that property at whatever value its instance already held.
      if (__isset.requiredLevel) {
        field.Name = "requiredLevel";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RequiredLevel);
        oprot.WriteFieldEnd();
      }
      if (__isset.hp) {
        field.Name = "hp";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Hp);
        oprot.WriteFieldEnd();
      }
      if (__isset.viewRange) {
        field.Name = "viewRange";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ViewRange);
        oprot.WriteFieldEnd();
      }
      if (__isset.rngAtkRng) {
        field.Name = "rngAtkRng";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RngAtkRng);
        oprot.WriteFieldEnd();
      }
      if (__isset.rngAtkRof) {
        field.Name = "rngAtkRof";
        // Double fields use TType.Double and WriteDouble, which must match what Read's case 10
        // expects, or the value is skipped on reading.
        field.Type = TType.Double;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(RngAtkRof);
        oprot.WriteFieldEnd();
      }
      if (__isset.rngAtkPhyDps) {
        field.Name = "rngAtkPhyDps";
        field.Type = TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RngAtkPhyDps);
        oprot.WriteFieldEnd();
      }
      if (__isset.rngAtkThmDps) {
        field.Name = "rngAtkThmDps";
        field.Type = TType.I32;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RngAtkThmDps);
        oprot.WriteFieldEnd();
      }
      if (__isset.rngAtkElcDps) {
        field.Name = "rngAtkElcDps";
        field.Type = TType.I32;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RngAtkElcDps);
        oprot.WriteFieldEnd();
      }
      if (__isset.melAtkRof) {
        field.Name = "melAtkRof";
        field.Type = TType.Double;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(MelAtkRof);
        oprot.WriteFieldEnd();
      }
      if (__isset.melAtkPhyDps) {
        field.Name = "melAtkPhyDps";
        field.Type = TType.I32;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MelAtkPhyDps);
        oprot.WriteFieldEnd();
      }
      if (__isset.melAtkThmDps) {
        field.Name = "melAtkThmDps";
        field.Type = TType.I32;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MelAtkThmDps);
        oprot.WriteFieldEnd();
      }
      if (__isset.melAtkElcDps) {
        field.Name = "melAtkElcDps";
        field.Type = TType.I32;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MelAtkElcDps);
        oprot.WriteFieldEnd();
      }
      if (__isset.defPhy) {
        field.Name = "defPhy";
        field.Type = TType.I32;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DefPhy);
        oprot.WriteFieldEnd();
      }
      if (__isset.defThm) {
        field.Name = "defThm";
        field.Type = TType.I32;
        field.ID = 19;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DefThm);
        oprot.WriteFieldEnd();
      }
      if (__isset.defElc) {
        field.Name = "defElc";
        field.Type = TType.I32;
        field.ID = 20;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DefElc);
        oprot.WriteFieldEnd();
      }
      if (__isset.spdFwd) {
        field.Name = "spdFwd";
        field.Type = TType.I32;
        field.ID = 21;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SpdFwd);
        oprot.WriteFieldEnd();
      }
      if (__isset.spdBck) {
        field.Name = "spdBck";
        field.Type = TType.I32;
        field.ID = 22;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SpdBck);
        oprot.WriteFieldEnd();
      }
      if (__isset.spdSde) {
        field.Name = "spdSde";
        field.Type = TType.I32;
        field.ID = 23;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SpdSde);
        oprot.WriteFieldEnd();
      }
      if (__isset.spdTrn) {
        field.Name = "spdTrn";
        field.Type = TType.I32;
        field.ID = 24;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SpdTrn);
        oprot.WriteFieldEnd();
      }
      if (__isset.weight) {
        field.Name = "weight";
        field.Type = TType.Double;
        field.ID = 25;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(Weight);
        oprot.WriteFieldEnd();
      }
      // Both the flag and a non-null list are required, so SourceIds = null results in nothing
      // being sent rather than a failure.
      if (SourceIds != null && __isset.sourceIds) {
        field.Name = "sourceIds";
        field.Type = TType.List;
        field.ID = 26;
        oprot.WriteFieldBegin(field);
        {
          // The header records the element type and count; for example, SourceIds [4, 9] is
          // written as count 2 followed by two I32 values.
          oprot.WriteListBegin(new TList(TType.I32, SourceIds.Count));
          foreach (int _iter59 in SourceIds)
          {
            oprot.WriteI32(_iter59);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Same gating as SourceIds: both the flag and a non-null list are needed.
      if (Amounts != null && __isset.amounts) {
        field.Name = "amounts";
        field.Type = TType.List;
        field.ID = 27;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.I32, Amounts.Count));
          foreach (int _iter60 in Amounts)
          {
            oprot.WriteI32(_iter60);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.cost) {
        field.Name = "cost";
        field.Type = TType.I32;
        field.ID = 28;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Cost);
        oprot.WriteFieldEnd();
      }
      // Terminates the field sequence; without it Read would keep calling ReadFieldBegin past the
      // struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Builds a one-line text form with the required values always included, optional values only
    /// when flagged, and lists only when also non-null. Every label starts with ", ", including the
    /// first. For example, new Submodule(7, "A", 1, 2, 50) gives "Submodule(, Id: 7, Name: A,
    /// Rarity: 1, Type: 2, ValueInGold: 50)".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Submodule(");
      __sb.Append(", Id: ");
      __sb.Append(Id);
      __sb.Append(", Name: ");
      __sb.Append(Name);
      __sb.Append(", Rarity: ");
      __sb.Append(Rarity);
      __sb.Append(", Type: ");
      __sb.Append(Type);
      __sb.Append(", ValueInGold: ");
      __sb.Append(ValueInGold);
      if (__isset.requiredLevel) {
        __sb.Append(", RequiredLevel: ");
        __sb.Append(RequiredLevel);
      }
      if (__isset.hp) {
        __sb.Append(", Hp: ");
        __sb.Append(Hp);
      }
      if (__isset.viewRange) {
        __sb.Append(", ViewRange: ");
        __sb.Append(ViewRange);
      }
      if (__isset.rngAtkRng) {
        __sb.Append(", RngAtkRng: ");
        __sb.Append(RngAtkRng);
      }
      if (__isset.rngAtkRof) {
        __sb.Append(", RngAtkRof: ");
        __sb.Append(RngAtkRof);
      }
      if (__isset.rngAtkPhyDps) {
        __sb.Append(", RngAtkPhyDps: ");
        __sb.Append(RngAtkPhyDps);
      }
      if (__isset.rngAtkThmDps) {
        __sb.Append(", RngAtkThmDps: ");
        __sb.Append(RngAtkThmDps);
      }
      if (__isset.rngAtkElcDps) {
        __sb.Append(", RngAtkElcDps: ");
        __sb.Append(RngAtkElcDps);
      }
      if (__isset.melAtkRof) {
        __sb.Append(", MelAtkRof: ");
        __sb.Append(MelAtkRof);
      }
      if (__isset.melAtkPhyDps) {
        __sb.Append(", MelAtkPhyDps: ");
        __sb.Append(MelAtkPhyDps);
      }
      if (__isset.melAtkThmDps) {
        __sb.Append(", MelAtkThmDps: ");
        __sb.Append(MelAtkThmDps);
      }
      if (__isset.melAtkElcDps) {
        __sb.Append(", MelAtkElcDps: ");
        __sb.Append(MelAtkElcDps);
      }
      if (__isset.defPhy) {
        __sb.Append(", DefPhy: ");
        __sb.Append(DefPhy);
      }
      if (__isset.defThm) {
        __sb.Append(", DefThm: ");
        __sb.Append(DefThm);
      }
      if (__isset.defElc) {
        __sb.Append(", DefElc: ");
        __sb.Append(DefElc);
      }
      if (__isset.spdFwd) {
        __sb.Append(", SpdFwd: ");
        __sb.Append(SpdFwd);
      }
      if (__isset.spdBck) {
        __sb.Append(", SpdBck: ");
        __sb.Append(SpdBck);
      }
      if (__isset.spdSde) {
        __sb.Append(", SpdSde: ");
        __sb.Append(SpdSde);
      }
      if (__isset.spdTrn) {
        __sb.Append(", SpdTrn: ");
        __sb.Append(SpdTrn);
      }
      if (__isset.weight) {
        __sb.Append(", Weight: ");
        __sb.Append(Weight);
      }
      if (SourceIds != null && __isset.sourceIds) {
        __sb.Append(", SourceIds: ");
        // StringBuilder.Append(object) calls List<int>.ToString, which yields the list's type name
        // rather than its elements.
        __sb.Append(SourceIds);
      }
      if (Amounts != null && __isset.amounts) {
        __sb.Append(", Amounts: ");
        __sb.Append(Amounts);
      }
      if (__isset.cost) {
        __sb.Append(", Cost: ");
        __sb.Append(Cost);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
