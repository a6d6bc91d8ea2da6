/*
 * Wraps a single string, Filepath, as Thrift field 1, and Read, Write and ToString each handle
 * only that field.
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
  /// Thrift struct for one home-screen banner.
  /// </summary>
  [Serializable]
  public class Banner : TAbstractBase, TBase
  {
    private string _filepath;

    public Isset __isset;

    public Banner() {
    }

    public string Filepath {
      get {
        return _filepath;
      }
      // The flag is raised even when the value is null. Write and ToString still require a
      // non-null value.
      set {
        __isset.filepath = true;
        this._filepath = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool filepath;
    }

    /// <summary>
    /// A field 1 that is not a string is skipped, as is any other id, which leaves Filepath null
    /// and unflagged.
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
            if (field.Type == TType.String) {
              Filepath = iprot.ReadString();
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
      TStruct struc = new TStruct("Banner");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Both conditions must hold for the field to be written; otherwise only the stop marker goes
      // out.
      if (Filepath != null && __isset.filepath) {
        field.Name = "filepath";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Filepath);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints Banner(Filepath: value) when the path is set and non-null; otherwise it prints
    /// Banner().
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Banner(");
      bool __first = true;
      if (Filepath != null && __isset.filepath) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Filepath: ");
        __sb.Append(Filepath);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
