/*
 * Holds one enemy entry of a wave and resolves its robot and AI chip from the shared MasterData
 * model. Master and MasterAI look up RobotId and AiChipId on every access instead of caching, so
 * they reflect the model as it is at that moment. Read, Write and ToString follow the Thrift
 * struct pattern. Setters mark __isset, and Read dispatches on field ID and exact wire type. Write
 * emits only marked fields, in ID order 1 to 8, and ToString prints the marked fields
 * alphabetically.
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
  /// Thrift struct for one enemy robot of a wave (MasterData.WaveEnemy, keyed by Id). SkillLevels
  /// gives the level of skill slot i + 1.
  /// </summary>
  [Serializable]
  public class WaveEnemy : TAbstractBase, TBase
  {
    private int _aiChipId;
    /// <summary>
    /// Id and WaveId are 64-bit on the wire (I64), unlike the other numeric fields. Both ends must
    /// agree on this, or the field is skipped.
    /// </summary>
    private long _id;
    /// <summary>
    /// Bool field 7; an unassigned IsBoss reads as false with its flag unset, and Write omits it.
    /// </summary>
    private bool _isBoss;
    private int _osVer;
    private int _robotBodyLevel;
    private int _robotId;
    /// <summary>
    /// Null until assigned or read.
    /// </summary>
    private List<int> _skillLevels;
    private long _waveId;

    /// <summary>
    /// Only the setters set these flags, and Read sets them only for fields whose ID and type
    /// matched.
    /// </summary>
    public Isset __isset;

    public WaveEnemy() {
    }

    public int AiChipId {
      get {
        return _aiChipId;
      }
      set {
        __isset.aiChipId = true;
        this._aiChipId = value;
      }
    }

    public long Id {
      get {
        return _id;
      }
      set {
        __isset.id = true;
        this._id = value;
      }
    }

    public bool IsBoss {
      get {
        return _isBoss;
      }
      set {
        __isset.isBoss = true;
        this._isBoss = value;
      }
    }

    public int OsVer {
      get {
        return _osVer;
      }
      set {
        __isset.osVer = true;
        this._osVer = value;
      }
    }

    public int RobotBodyLevel {
      get {
        return _robotBodyLevel;
      }
      set {
        __isset.robotBodyLevel = true;
        this._robotBodyLevel = value;
      }
    }

    public int RobotId {
      get {
        return _robotId;
      }
      set {
        __isset.robotId = true;
        this._robotId = value;
      }
    }

    public List<int> SkillLevels {
      get {
        return _skillLevels;
      }
      set {
        __isset.skillLevels = true;
        this._skillLevels = value;
      }
    }

    public long WaveId {
      get {
        return _waveId;
      }
      set {
        __isset.waveId = true;
        this._waveId = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool aiChipId;
      public bool id;
      public bool isBoss;
      public bool osVer;
      public bool robotBodyLevel;
      public bool robotId;
      public bool skillLevels;
      public bool waveId;
    }

    /// <summary>
    /// The robot body (RobotId), or null.
    /// </summary>
    public Robot Master {
      get {
        // Resolves through MasterData.GetRobot on every access; the row caches no result.
        return BridaFen.Common.SuperNovaModelManager.Instance.Get<global::ThriftMasterData.MasterData>().GetRobot(RobotId);
      }
    }

    /// <summary>
    /// The AI chip (AiChipId), or null.
    /// </summary>
    public AIChip MasterAI {
      get {
        MasterData master = BridaFen.Common.SuperNovaModelManager.Instance.Get<global::ThriftMasterData.MasterData>();
        AIChip chip;
        // A missing AIChip table and an absent key both give null.
        if (master.AIChip == null || !master.AIChip.TryGetValue(AiChipId, out chip))
          return null;
        return chip;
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
        switch (field.ID)
        {
          case 1:
            // Field 1 must be I64; an I32-typed id is skipped, and Id stays 0 with its flag unset.
            if (field.Type == TType.I64) {
              Id = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I64) {
              WaveId = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              RobotId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              RobotBodyLevel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              OsVer = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.List) {
              {
                // A fresh list is made for each occurrence, so a repeated field 6 replaces the
                // earlier levels instead of appending to them.
                SkillLevels = new List<int>();
                TList _list0 = iprot.ReadListBegin();
                // Reads exactly the header's count of I32 values, in order, so each position keeps
                // its slot meaning.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  int _elem2;
                  _elem2 = iprot.ReadI32();
                  SkillLevels.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            // Field 7 is accepted only as Bool.
            if (field.Type == TType.Bool) {
              IsBoss = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              AiChipId = iprot.ReadI32();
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
      TStruct struc = new TStruct("WaveEnemy");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I64;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Id);
        oprot.WriteFieldEnd();
      }
      if (__isset.waveId) {
        field.Name = "waveId";
        field.Type = TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(WaveId);
        oprot.WriteFieldEnd();
      }
      if (__isset.robotId) {
        field.Name = "robotId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RobotId);
        oprot.WriteFieldEnd();
      }
      if (__isset.robotBodyLevel) {
        field.Name = "robotBodyLevel";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RobotBodyLevel);
        oprot.WriteFieldEnd();
      }
      if (__isset.osVer) {
        field.Name = "osVer";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OsVer);
        oprot.WriteFieldEnd();
      }
      // A null list is left out even with its flag set; an empty list is written with count 0.
      if (SkillLevels != null && __isset.skillLevels) {
        field.Name = "skillLevels";
        field.Type = TType.List;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.I32, SkillLevels.Count));
          foreach (int _iter3 in SkillLevels)
          {
            oprot.WriteI32(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Written whenever assigned, so an explicit false is sent but an unassigned IsBoss is not.
      if (__isset.isBoss) {
        field.Name = "isBoss";
        field.Type = TType.Bool;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsBoss);
        oprot.WriteFieldEnd();
      }
      if (__isset.aiChipId) {
        field.Name = "aiChipId";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AiChipId);
        oprot.WriteFieldEnd();
      }
      // The Stop marker ends the struct for the reader.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("WaveEnemy(");
      bool __first = true;
      if (__isset.aiChipId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("AiChipId: ");
        __sb.Append(AiChipId);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.isBoss) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IsBoss: ");
        __sb.Append(IsBoss);
      }
      if (__isset.osVer) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("OsVer: ");
        __sb.Append(OsVer);
      }
      if (__isset.robotBodyLevel) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RobotBodyLevel: ");
        __sb.Append(RobotBodyLevel);
      }
      if (__isset.robotId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RobotId: ");
        __sb.Append(RobotId);
      }
      if (SkillLevels != null && __isset.skillLevels) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SkillLevels: ");
        // SkillLevels goes through List's own ToString, which prints the type name rather than the
        // levels.
        __sb.Append(SkillLevels);
      }
      if (__isset.waveId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("WaveId: ");
        __sb.Append(WaveId);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
