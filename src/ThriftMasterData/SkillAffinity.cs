/*
 * Thrift struct holding a single required string field, Type, with ID 1. Read fills it from any
 * TProtocol and Write emits it, so both sides must agree on that ID and field type.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftMasterData
{
  /// <summary>
  /// Skill affinity
  /// </summary>
  [Serializable]
  public class SkillAffinity : TAbstractBase, TBase
  {

    public string Type { get; set; }

    public SkillAffinity() {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SkillAffinity"/> class.
    /// </summary>
    /// <param name="type">Type of the skill affinity, required.</param>
    public SkillAffinity(string type) : this() {
      this.Type = type;
    }

    /// <summary>
    /// Reads fields until the Stop marker. Field 1 is taken only when it is a string; any other ID,
    /// or field 1 with a mismatched type, is skipped, so extra fields in the input do not break
    /// reading.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      bool isset_type = false;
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
              Type = iprot.ReadString();
              isset_type = true;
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
      // Field 1 is required. If it never arrived as a string, reading throws TProtocolException
      // with INVALID_DATA, even when all other fields parsed.
      if (!isset_type)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    /// <summary>
    /// Writes field 1 unconditionally, with no isset check, then the stop marker that Read looks
    /// for.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("SkillAffinity");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "type";
      field.Type = TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Type);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("SkillAffinity(");
      __sb.Append(", Type: ");
      __sb.Append(Type);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
