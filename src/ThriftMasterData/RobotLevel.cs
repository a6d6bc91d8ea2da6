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
  /// Thrift struct for one robot level (MasterData.RobotLevel): the total XP at which Level starts.
  /// </summary>
  [Serializable]
  public class RobotLevel : TAbstractBase, TBase
  {
    private int _level;
    private long _xp;

    public Isset __isset;

    public RobotLevel() {
    }

    public int Level {
      get {
        return _level;
      }
      set {
        __isset.level = true;
        this._level = value;
      }
    }

    public long Xp {
      get {
        return _xp;
      }
      set {
        __isset.xp = true;
        this._xp = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool level;
      public bool xp;
    }

    /// <summary>
    /// The master RobotLevel rows ordered by Level (empty without master data).
    /// </summary>
    private static RobotLevel[] SortedLevels {
      get {
        MasterData master = BridaFen.Common.SuperNovaModelManager.Instance.Get<global::ThriftMasterData.MasterData>();
        return LevelTable.Sorted(master == null ? null : master.RobotLevel, l => l.Level);
      }
    }

    /// <summary>
    /// The row of the highest level whose Xp is at most xp; the first row when xp is below them
    /// all; null for an empty table.
    /// </summary>
    private static RobotLevel RowForXp(long xp) {
      var levels = SortedLevels;
      int index = LevelTable.IndexForXp(levels, l => l.Xp, xp);
      return index < 0 ? null : levels[index];
    }

    /// <summary>
    /// The level reached with xp total XP (1 for an empty table).
    /// </summary>
    public static int GetLevelFromXp(long xp) {
      var row = RowForXp(xp);
      return row == null ? 1 : row.Level;
    }

    /// <summary>
    /// The level reached with xp total XP, the total XP at which it starts and the total XP at
    /// which the next level starts. The top level has no next one: nextXp is then xp itself (at
    /// least startXp), so nothing is left to earn.
    /// </summary>
    public static int GetLevelFromXp(long xp, out int level, out long startXp, out long nextXp) {
      var levels = SortedLevels;
      level = 1;
      startXp = 0;
      nextXp = 0;
      int index = LevelTable.IndexForXp(levels, l => l.Xp, xp);
      if (index < 0)
        return level;
      level = levels[index].Level;
      startXp = levels[index].Xp;
      nextXp = index + 1 < levels.Length ? levels[index + 1].Xp : Math.Max(xp, startXp);
      return level;
    }

    /// <summary>
    /// Total XP at which the given level starts. Levels below the table give the first row's Xp
    /// and levels above it the top row's Xp (0 for an empty table).
    /// </summary>
    public static long GetXpForLevel(int level) {
      var levels = SortedLevels;
      int index = LevelTable.IndexForLevel(levels, l => l.Level, level);
      return index < 0 ? 0 : levels[index].Xp;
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
            if (field.Type == TType.I32) {
              Level = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I64) {
              Xp = iprot.ReadI64();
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
      TStruct struc = new TStruct("RobotLevel");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.level) {
        field.Name = "level";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Level);
        oprot.WriteFieldEnd();
      }
      if (__isset.xp) {
        field.Name = "xp";
        field.Type = TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Xp);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("RobotLevel(");
      bool __first = true;
      if (__isset.level) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Level: ");
        __sb.Append(Level);
      }
      if (__isset.xp) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Xp: ");
        __sb.Append(Xp);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
