/*
 * Holds one deck-limit row as a Thrift struct with a description and a filter name, read from and
 * written to a TProtocol field by field. Filter turns the stored FilterName into a yes/no test on
 * a GamerRobot by passing the robot to one of GamerRobot's static filters. Each property setter
 * also raises its flag in __isset. Write and ToString emit a string only when that flag is raised
 * and the value is non-null, so a field that was never assigned, or was assigned null, is left
 * out.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using BridaFen.Robocon.Domain.Model;

namespace ThriftMasterData
{
  /// <summary>
  /// Thrift struct for one deck limit: which robots a deck may take, and its description.
  /// </summary>
  [Serializable]
  public class DeckLimit : TAbstractBase, TBase
  {
    private string _desc;
    private string _filterName;

    /// <summary>
    /// Presence flags, one per field; they start false and only the property setters raise them,
    /// including when Read calls those setters.
    /// </summary>
    public Isset __isset;

    public DeckLimit() {
    }

    public string Desc {
      get {
        return _desc;
      }
      set {
        __isset.desc = true;
        this._desc = value;
      }
    }

    public string FilterName {
      get {
        return _filterName;
      }
      set {
        __isset.filterName = true;
        this._filterName = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool desc;
      public bool filterName;
    }

    /// <summary>
    /// Passed as a robot filter. FilterName names the GamerRobot filter that applies
    /// ("Filter2Legs", "Filter4Legs", "FilterG4Plus" or "FilterG5Plus"); any other name lets
    /// every robot through.
    /// </summary>
    public bool Filter(GamerRobot robot) {
      // Matching is exact and case-sensitive, and a null FilterName falls to the default, so for
      // example "filter2legs" or null both accept every robot.
      switch (FilterName) {
        case "Filter2Legs":
          return GamerRobot.Filter2Legs(robot);
        case "Filter4Legs":
          return GamerRobot.Filter4Legs(robot);
        case "FilterG4Plus":
          return GamerRobot.FilterG4Plus(robot);
        case "FilterG5Plus":
          return GamerRobot.FilterG5Plus(robot);
        default:
          return true;
      }
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // A Stop field ends the struct; fields missing from the stream keep their default value
        // and a false flag.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              Desc = iprot.ReadString();
            } else { 
              // A known ID with the wrong wire type is skipped rather than read, which keeps the
              // stream aligned and leaves the property unset.
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              FilterName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            // Unknown field IDs are skipped, so rows carrying extra fields still load.
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("DeckLimit");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Both checks are needed, because assigning null through the setter raises the flag, but
      // null is never written.
      if (Desc != null && __isset.desc) {
        field.Name = "desc";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Desc);
        oprot.WriteFieldEnd();
      }
      if (FilterName != null && __isset.filterName) {
        field.Name = "filterName";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(FilterName);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("DeckLimit(");
      bool __first = true;
      if (Desc != null && __isset.desc) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Desc: ");
        __sb.Append(Desc);
      }
      if (FilterName != null && __isset.filterName) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("FilterName: ");
        __sb.Append(FilterName);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
