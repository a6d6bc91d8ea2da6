/*
 * Holds one environment row as a Thrift struct with a scene name and a cell-prefab string. Read
 * maps field 1 to EnvironmentName and field 2 to CellPrefab, the reverse of the order in which the
 * fields are declared. Write uses the same IDs, so wire order follows the IDs, not the
 * declarations. Setters raise the matching __isset flag, and only flagged, non-null strings are
 * written or printed.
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
  /// Thrift struct for one battle environment: its scene name and cell prefab.
  /// </summary>
  [Serializable]
  public class Environment : TAbstractBase, TBase
  {
    private string _cellPrefab;
    private string _environmentName;

    public Isset __isset;

    public Environment() {
    }

    public string CellPrefab {
      get {
        return _cellPrefab;
      }
      set {
        __isset.cellPrefab = true;
        this._cellPrefab = value;
      }
    }

    public string EnvironmentName {
      get {
        return _environmentName;
      }
      set {
        __isset.environmentName = true;
        this._environmentName = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool cellPrefab;
      public bool environmentName;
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
        // The ID alone decides the target property, so a string under ID 2 always lands in
        // CellPrefab, whatever name the field carries in the stream.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              EnvironmentName = iprot.ReadString();
            } else { 
              // Non-string data under a known ID is skipped, leaving that property null and
              // unflagged.
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              CellPrefab = iprot.ReadString();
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
      TStruct struc = new TStruct("Environment");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // EnvironmentName goes first as ID 1. Changing these IDs without changing Read would swap
      // the two values on a round trip.
      if (EnvironmentName != null && __isset.environmentName) {
        field.Name = "environmentName";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(EnvironmentName);
        oprot.WriteFieldEnd();
      }
      if (CellPrefab != null && __isset.cellPrefab) {
        field.Name = "cellPrefab";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(CellPrefab);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Environment(");
      bool __first = true;
      // ToString lists CellPrefab before EnvironmentName, unlike the wire order.
      if (CellPrefab != null && __isset.cellPrefab) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CellPrefab: ");
        __sb.Append(CellPrefab);
      }
      if (EnvironmentName != null && __isset.environmentName) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("EnvironmentName: ");
        __sb.Append(EnvironmentName);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
