/*
 * Holds one VIP level row and finds which row a VIP point total has reached. The static helpers
 * take the VIPLevel rows from the shared MasterData model and sort them by Points, then Level, on
 * every call. They then walk the rows to the last one whose Points do not exceed the total.
 * GetVIPLevelFromPoints and GetSweepLimit(int) both build on GetLevelFromPoints. The instance
 * getters only return properties. Read, Write and ToString follow the same Thrift pattern as the
 * other rows: setters mark __isset, and Write sends only marked fields.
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
  /// Thrift struct for one VIP level (MasterData.VIPLevel): the VIP points at which Level starts and
  /// the daily limits and caps it gives. A SweepLimit of 9999 means unlimited sweeps.
  /// AscPurchaseBonus is the share of ASC added to a bank purchase (0.15 for 15%).
  /// </summary>
  [Serializable]
  public class VIPLevel : TAbstractBase, TBase
  {
    /// <summary>
    /// The only double field; it travels as wire type Double in field 12.
    /// </summary>
    private double _ascPurchaseBonus;
    private int _level;
    private int _maxArenaEnergy;
    private int _maxCashPurchase;
    private int _maxEnergyPurchase;
    private int _maxShopRestock;
    private int _maxSkillPointPurchase;
    private int _maxSkillPoints;
    private int _maxStageClearReset;
    private int _maxSurvivalReset;
    /// <summary>
    /// The VIP point threshold at which this level starts; the lookup orders rows by this value,
    /// not by Level.
    /// </summary>
    private int _points;
    private int _sweepLimit;

    /// <summary>
    /// Write and ToString skip any field whose flag is false, whatever value its backing field
    /// holds.
    /// </summary>
    public Isset __isset;

    public VIPLevel() {
    }

    public double AscPurchaseBonus {
      get {
        return _ascPurchaseBonus;
      }
      set {
        __isset.ascPurchaseBonus = true;
        this._ascPurchaseBonus = value;
      }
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

    public int MaxArenaEnergy {
      get {
        return _maxArenaEnergy;
      }
      set {
        __isset.maxArenaEnergy = true;
        this._maxArenaEnergy = value;
      }
    }

    public int MaxCashPurchase {
      get {
        return _maxCashPurchase;
      }
      set {
        __isset.maxCashPurchase = true;
        this._maxCashPurchase = value;
      }
    }

    public int MaxEnergyPurchase {
      get {
        return _maxEnergyPurchase;
      }
      set {
        __isset.maxEnergyPurchase = true;
        this._maxEnergyPurchase = value;
      }
    }

    public int MaxShopRestock {
      get {
        return _maxShopRestock;
      }
      set {
        __isset.maxShopRestock = true;
        this._maxShopRestock = value;
      }
    }

    public int MaxSkillPointPurchase {
      get {
        return _maxSkillPointPurchase;
      }
      set {
        __isset.maxSkillPointPurchase = true;
        this._maxSkillPointPurchase = value;
      }
    }

    public int MaxSkillPoints {
      get {
        return _maxSkillPoints;
      }
      set {
        __isset.maxSkillPoints = true;
        this._maxSkillPoints = value;
      }
    }

    public int MaxStageClearReset {
      get {
        return _maxStageClearReset;
      }
      set {
        __isset.maxStageClearReset = true;
        this._maxStageClearReset = value;
      }
    }

    public int MaxSurvivalReset {
      get {
        return _maxSurvivalReset;
      }
      set {
        __isset.maxSurvivalReset = true;
        this._maxSurvivalReset = value;
      }
    }

    public int Points {
      get {
        return _points;
      }
      set {
        __isset.points = true;
        this._points = value;
      }
    }

    public int SweepLimit {
      get {
        return _sweepLimit;
      }
      set {
        __isset.sweepLimit = true;
        this._sweepLimit = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool ascPurchaseBonus;
      public bool level;
      public bool maxArenaEnergy;
      public bool maxCashPurchase;
      public bool maxEnergyPurchase;
      public bool maxShopRestock;
      public bool maxSkillPointPurchase;
      public bool maxSkillPoints;
      public bool maxStageClearReset;
      public bool maxSurvivalReset;
      public bool points;
      public bool sweepLimit;
    }

    /// <summary>
    /// The instance getters return the property as is, without checking __isset, so an unassigned
    /// limit comes back as 0.
    /// </summary>
    public int GetSweepLimit() {
      return SweepLimit;
    }

    public int GetMaxSkillPoints() {
      return MaxSkillPoints;
    }

    public int GetMaxArenaEnergy() {
      return MaxArenaEnergy;
    }

    public int GetMaxCashPurchase() {
      return MaxCashPurchase;
    }

    /// <summary>
    /// Returns MaxSurvivalReset under a longer name.
    /// </summary>
    public int GetMaxSurvivalResetLimit() {
      return MaxSurvivalReset;
    }

    /// <summary>
    /// Sweep limit of the VIP level reached with the given points (0 for an empty table).
    /// </summary>
    public static int GetSweepLimit(int vipPoints) {
      // Goes through the points lookup, so a total below the first threshold still gives the first
      // row's limit.
      var level = GetVIPLevelFromPoints(vipPoints);
      return level == null ? 0 : level.SweepLimit;
    }

    /// <summary>
    /// The master rows ordered by Points (empty without master data).
    /// </summary>
    private static VIPLevel[] SortedLevels {
      get {
        // Fetched on every access, so each lookup sees whatever MasterData the manager holds at
        // call time.
        MasterData master = BridaFen.Common.SuperNovaModelManager.Instance.Get<global::ThriftMasterData.MasterData>();
        if (master == null || master.VIPLevel == null)
          return new VIPLevel[0];
        var sorted = master.VIPLevel.ToArray();
        // Ties on Points are ordered by Level, so the scan settles on the highest Level among rows
        // sharing a reached threshold. For example, rows (100, Level 2) and (100, Level 3) with
        // 150 points give Level 3. The array is sorted again on every call.
        Array.Sort(sorted, (a, b) => a.Points != b.Points ? a.Points.CompareTo(b.Points) : a.Level.CompareTo(b.Level));
        return sorted;
      }
    }

    /// <summary>
    /// The row of the highest level whose Points are at most vipPoints; the first row below
    /// them all; null for an empty table.
    /// </summary>
    public static VIPLevel GetVIPLevelFromPoints(int vipPoints) {
      int level;
      long startPoint, nextPoint;
      return GetLevelFromPoints(vipPoints, out level, out startPoint, out nextPoint);
    }

    /// <summary>
    /// The VIP level reached with vipPoints, the points at which it starts and the points at
    /// which the next level starts (-1 at the top level). An empty table gives level 0, 0 and -1.
    /// </summary>
    public static VIPLevel GetLevelFromPoints(int vipPoints, out int level, out long startPoint, out long nextPoint) {
      var levels = SortedLevels;
      // The out values are set before the empty check, so they hold 0, 0 and -1 when no row
      // exists.
      level = 0;
      startPoint = 0;
      nextPoint = -1;
      if (levels.Length == 0)
        return null;
      // The scan starts with row 0 chosen and checks from i = 1, so a total below every threshold
      // still lands on row 0; startPoint then exceeds vipPoints.
      int index = 0;
      // Example with thresholds 0, 100 and 500 and vipPoints 250: at i = 1, 100 <= 250, so index
      // becomes 1; at i = 2, 500 > 250, so the loop breaks. The result is the second row, with
      // startPoint 100 and nextPoint 500. With 600 points, index reaches 2 and nextPoint is -1.
      for (int i = 1; i < levels.Length; i++) {
        // The rows are sorted, so the first threshold above vipPoints ends the scan; a threshold
        // equal to vipPoints counts as reached.
        if (levels[i].Points > vipPoints)
          break;
        index = i;
      }
      level = levels[index].Level;
      startPoint = levels[index].Points;
      // Points are int and are widened to long for the out values; -1 marks the top row.
      nextPoint = index + 1 < levels.Length ? levels[index + 1].Points : -1;
      return levels[index];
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
        // Twelve known IDs, each taken only with its exact wire type. A points value sent as I64,
        // for instance, is skipped and leaves Points at 0 and unset.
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
            if (field.Type == TType.I32) {
              Points = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              MaxEnergyPurchase = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              MaxSkillPointPurchase = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              MaxShopRestock = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              MaxStageClearReset = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              MaxCashPurchase = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              MaxSurvivalReset = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              MaxSkillPoints = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I32) {
              MaxArenaEnergy = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              SweepLimit = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            // Field 12 must arrive as Double; an integer-typed ascPurchaseBonus is skipped.
            if (field.Type == TType.Double) {
              AscPurchaseBonus = iprot.ReadDouble();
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
      TStruct struc = new TStruct("VIPLevel");
      oprot.WriteStructBegin(struc);
      // Fields go out by ID 1 to 12, not in property order.
      TField field = new TField();
      if (__isset.level) {
        field.Name = "level";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Level);
        oprot.WriteFieldEnd();
      }
      if (__isset.points) {
        field.Name = "points";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Points);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxEnergyPurchase) {
        field.Name = "maxEnergyPurchase";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxEnergyPurchase);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxSkillPointPurchase) {
        field.Name = "maxSkillPointPurchase";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxSkillPointPurchase);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxShopRestock) {
        field.Name = "maxShopRestock";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxShopRestock);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxStageClearReset) {
        field.Name = "maxStageClearReset";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxStageClearReset);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxCashPurchase) {
        field.Name = "maxCashPurchase";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxCashPurchase);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxSurvivalReset) {
        field.Name = "maxSurvivalReset";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxSurvivalReset);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxSkillPoints) {
        field.Name = "maxSkillPoints";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxSkillPoints);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxArenaEnergy) {
        field.Name = "maxArenaEnergy";
        field.Type = TType.I32;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxArenaEnergy);
        oprot.WriteFieldEnd();
      }
      if (__isset.sweepLimit) {
        field.Name = "sweepLimit";
        field.Type = TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SweepLimit);
        oprot.WriteFieldEnd();
      }
      // A bonus of 0.0 is still written once assigned; only the flag decides.
      if (__isset.ascPurchaseBonus) {
        field.Name = "ascPurchaseBonus";
        field.Type = TType.Double;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(AscPurchaseBonus);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("VIPLevel(");
      bool __first = true;
      // Output is alphabetical. The double goes through StringBuilder.Append(double), which
      // formats with the current culture, so 0.15 can print with a comma decimal separator.
      if (__isset.ascPurchaseBonus) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("AscPurchaseBonus: ");
        __sb.Append(AscPurchaseBonus);
      }
      if (__isset.level) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Level: ");
        __sb.Append(Level);
      }
      if (__isset.maxArenaEnergy) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MaxArenaEnergy: ");
        __sb.Append(MaxArenaEnergy);
      }
      if (__isset.maxCashPurchase) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MaxCashPurchase: ");
        __sb.Append(MaxCashPurchase);
      }
      if (__isset.maxEnergyPurchase) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MaxEnergyPurchase: ");
        __sb.Append(MaxEnergyPurchase);
      }
      if (__isset.maxShopRestock) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MaxShopRestock: ");
        __sb.Append(MaxShopRestock);
      }
      if (__isset.maxSkillPointPurchase) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MaxSkillPointPurchase: ");
        __sb.Append(MaxSkillPointPurchase);
      }
      if (__isset.maxSkillPoints) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MaxSkillPoints: ");
        __sb.Append(MaxSkillPoints);
      }
      if (__isset.maxStageClearReset) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MaxStageClearReset: ");
        __sb.Append(MaxStageClearReset);
      }
      if (__isset.maxSurvivalReset) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MaxSurvivalReset: ");
        __sb.Append(MaxSurvivalReset);
      }
      if (__isset.points) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Points: ");
        __sb.Append(Points);
      }
      if (__isset.sweepLimit) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SweepLimit: ");
        __sb.Append(SweepLimit);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
