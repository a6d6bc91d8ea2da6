/*
 * Defines three Thrift-serializable structs, each holding a single required string at field ID 1.
 * Read pulls fields from a TProtocol until the Stop marker, keeps field 1 only when it arrives as
 * a string, and skips everything else. After the struct is fully consumed, Read throws
 * INVALID_DATA if field 1 never arrived. Write emits field 1 and then the Stop marker. The field
 * IDs and types in Write must stay in step with the case labels in Read.
 */
namespace ThriftMasterData
{
  [System.Serializable]
  public class primaryEffect : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
  {

    public primaryEffect() {
    }

    public primaryEffect(    string effectType) : this() {
      this.EffectType = effectType;
    }

    public string EffectType { get; set; }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // This flag is set only by a string-typed field 1 and is checked after ReadStructEnd, so the
      // whole struct is consumed from the stream before any failure is raised.
      bool isset_effectType = false;
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        // A Stop field ends the struct, and it is the only exit from this loop.
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.String) {
              // If field 1 appears more than once, each read overwrites the last, so the final
              // value wins.
              EffectType = iprot.ReadString();
              isset_effectType = true;
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unrecognised field IDs are skipped by type, so data carrying extra fields still reads
          // without error.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // ReadFieldEnd runs for every non-Stop field, including skipped ones, so the protocol's
        // framing stays balanced.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
      if (!isset_effectType)
        throw new Thrift.Protocol.TProtocolException(Thrift.Protocol.TProtocolException.INVALID_DATA);
    }

    /// <summary>
    /// Write always emits field 1, whatever the current value of EffectType.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("primaryEffect");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      field.Name = "effectType";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(EffectType);
      oprot.WriteFieldEnd();
      // Read's loop stops only on this Stop marker, so it must follow the last field.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("primaryEffect(");
      __sb.Append(", EffectType: ");
      __sb.Append(EffectType);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

  [System.Serializable]
  public class range : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
  {

    /// <summary>
    /// Has the same wire shape as primaryEffect, with the required string stored in Type under
    /// field name "type" and ID 1.
    /// </summary>
    public range() {
    }

    public range(    string type) : this() {
      this.Type = type;
    }

    public string Type { get; set; }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      bool isset_type = false;
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.String) {
              Type = iprot.ReadString();
              isset_type = true;
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
      // As in primaryEffect, a missing or wrongly typed field 1 is reported only after the struct
      // end has been read.
      if (!isset_type)
        throw new Thrift.Protocol.TProtocolException(Thrift.Protocol.TProtocolException.INVALID_DATA);
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      // The struct name passed here is informational, and Read never checks it.
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("range");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      field.Name = "type";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Type);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("range(");
      __sb.Append(", Type: ");
      __sb.Append(Type);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

  [System.Serializable]
  public class secondaryEffect : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
  {

    /// <summary>
    /// Wire-identical to primaryEffect: a struct written by either class can be read by the other,
    /// because only field IDs and types are compared.
    /// </summary>
    public secondaryEffect() {
    }

    public secondaryEffect(    string effectType) : this() {
      this.EffectType = effectType;
    }

    public string EffectType { get; set; }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      bool isset_effectType = false;
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.String) {
              EffectType = iprot.ReadString();
              isset_effectType = true;
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
      if (!isset_effectType)
        throw new Thrift.Protocol.TProtocolException(Thrift.Protocol.TProtocolException.INVALID_DATA);
    }

    /// <summary>
    /// Write emits the single string field as ID 1, followed by the Stop marker, matching Read's
    /// case 1.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("secondaryEffect");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      field.Name = "effectType";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(EffectType);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("secondaryEffect(");
      __sb.Append(", EffectType: ");
      __sb.Append(EffectType);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
