using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using System.Globalization;

namespace ThriftMasterData
{
  /// <summary>
  /// Thrift struct for one value of the key-value settings, with static helpers that read it.
  /// </summary>
  [Serializable]
  public class KeyValue : TAbstractBase, TBase
  {
    private string _value;

    public Isset __isset;

    public KeyValue() {
    }

    public string Value {
      get {
        return _value;
      }
      set {
        __isset.value = true;
        this._value = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool value;
    }

    /// <summary>
    /// The value stored under key in the loaded master data, or null when there is no master
    /// data or no such key.
    /// </summary>
    public static string GetValue(string key) {
      MasterData master = BridaFen.Common.SuperNovaModelManager.Instance.Get<MasterData>();
      if (master == null || master.KeyValue == null) {
        return null;
      }
      KeyValue entry;
      if (!master.KeyValue.TryGetValue(key, out entry) || entry == null) {
        return null;
      }
      return entry.Value;
    }

    /// <summary>
    /// The value under key converted to T (invariant culture), or defaultValue when it is missing
    /// or does not convert.
    /// </summary>
    public static T GetValue<T>(string key, T defaultValue) {
      string value = GetValue(key);
      if (value == null) {
        return defaultValue;
      }
      try {
        return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
      } catch (FormatException) {
        return defaultValue;
      } catch (InvalidCastException) {
        return defaultValue;
      } catch (OverflowException) {
        return defaultValue;
      }
    }

    /// <summary>
    /// The value under key as an int, or defaultValue when it is missing or not an integer.
    /// </summary>
    public static int GetIntValue(string key, int defaultValue = 0) {
      int result;
      if (int.TryParse(GetValue(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out result)) {
        return result;
      }
      return defaultValue;
    }

    /// <summary>
    /// The value under key as a float ("0.5" style), or defaultValue when it is missing or not a
    /// number.
    /// </summary>
    public static float GetFloatValue(string key, float defaultValue = 0f) {
      float result;
      if (float.TryParse(GetValue(key), NumberStyles.Float, CultureInfo.InvariantCulture, out result)) {
        return result;
      }
      return defaultValue;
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
            if (field.Type == TType.String) {
              Value = iprot.ReadString();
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
      TStruct struc = new TStruct("KeyValue");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Value != null && __isset.value) {
        field.Name = "value";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Value);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("KeyValue(");
      bool __first = true;
      if (Value != null && __isset.value) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Value: ");
        __sb.Append(Value);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
