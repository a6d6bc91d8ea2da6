/*
 * Thrift struct with one required string field, EffectType, under ID 1. Read and Write convert it
 * to and from any TProtocol, and the reader expects exactly that ID and string type.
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
  public class selfPreEffect : TAbstractBase, TBase
  {

    public string EffectType { get; set; }

    public selfPreEffect() {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="selfPreEffect"/> class.
    /// </summary>
    /// <param name="effectType">Effect type, required.</param>
    public selfPreEffect(string effectType) : this() {
      this.EffectType = effectType;
    }

    /// <summary>
    /// Loops over incoming fields until Stop. Only field 1 as a string is kept; unknown IDs and
    /// field 1 of another type are skipped rather than failing the read.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      bool isset_effectType = false;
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
              EffectType = iprot.ReadString();
              isset_effectType = true;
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
      // Missing or mistyped field 1 makes the read throw TProtocolException with INVALID_DATA
      // after the whole struct has been consumed.
      if (!isset_effectType)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    /// <summary>
    /// Always emits field 1 as a string, whatever EffectType holds, followed by the stop marker
    /// that ends Read's loop.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("selfPreEffect");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "effectType";
      field.Type = TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(EffectType);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("selfPreEffect(");
      __sb.Append(", EffectType: ");
      __sb.Append(EffectType);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
