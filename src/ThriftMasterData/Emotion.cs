/*
 * Holds one emotion row as a Thrift struct with a single string, exposed as Emotion_ because a
 * member cannot share its class's name. Read fills it from field 1 when that field is a string.
 * Write emits it, then the stop marker, only when it was set and is non-null.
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
  /// Thrift struct for one emotion of the cut-in characters, named after its sprite.
  /// </summary>
  [Serializable]
  public class Emotion : TAbstractBase, TBase
  {
    private string _emotion;

    public Isset __isset;

    public Emotion() {
    }

    public string Emotion_ {
      get {
        return _emotion;
      }
      set {
        __isset.emotion = true;
        this._emotion = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool emotion;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // Loops until the Stop field; any field other than a string with ID 1 is skipped.
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              Emotion_ = iprot.ReadString();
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
      TStruct struc = new TStruct("Emotion");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A null value with its flag set is left out, so reading the output back yields an unset
      // Emotion_.
      if (Emotion_ != null && __isset.emotion) {
        field.Name = "emotion";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Emotion_);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Emotion(");
      bool __first = true;
      if (Emotion_ != null && __isset.emotion) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Emotion_: ");
        // Prints for example Emotion(Emotion_: x), or Emotion() when nothing is set.
        __sb.Append(Emotion_);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
