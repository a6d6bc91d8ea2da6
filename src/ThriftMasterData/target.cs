/*
 * Thrift struct whose only field is the required string Selection with ID 1. Read parses it from a
 * TProtocol and Write serialises it, so both sides must use that ID and field type.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftMasterData
{
  [Serializable]
  public class target : TAbstractBase, TBase
  {

    public string Selection { get; set; }

    public target() {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="target"/> class.
    /// </summary>
    /// <param name="selection">Selection, required.</param>
    public target(string selection) : this() {
      this.Selection = selection;
    }

    /// <summary>
    /// Consumes fields until Stop, keeping Selection only when field 1 arrives as a string. Every
    /// other field, or a mistyped field 1, is skipped so the stream stays aligned.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      bool isset_selection = false;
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
              Selection = iprot.ReadString();
              isset_selection = true;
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
      // Without a valid field 1 the read fails with TProtocolException INVALID_DATA, after the
      // struct end has already been read.
      if (!isset_selection)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    /// <summary>
    /// Writes field 1 without any presence check, then the stop marker that terminates Read's loop.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("target");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "selection";
      field.Type = TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Selection);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("target(");
      __sb.Append(", Selection: ");
      __sb.Append(Selection);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
