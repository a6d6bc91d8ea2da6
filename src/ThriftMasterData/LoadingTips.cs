/*
 * Holds one loading tip, an integer Id and a Message string, with Thrift Read, Write and ToString
 * driven by the __isset flags that the setters raise. Two static helpers work on the LoadingTips
 * dictionary of the MasterData model fetched from SuperNovaModelManager: one picks a tip at
 * random, the other finds how many digits the largest Id needs. Both read that shared table on
 * each call and keep no state of their own.
 */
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
  /// Thrift struct for one loading tip, with static helpers that pick one.
  /// </summary>
  [Serializable]
  public class LoadingTips : TAbstractBase, TBase
  {
    private int _id;
    private string _message;

    public Isset __isset;

    public LoadingTips() {
    }

    public int Id {
      get {
        return _id;
      }
      set {
        __isset.id = true;
        this._id = value;
      }
    }

    public string Message {
      get {
        return _message;
      }
      set {
        __isset.message = true;
        this._message = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool id;
      public bool message;
    }

    /// <summary>
    /// A random tip. Keys are taken to run from 1 to Count, with gaps allowed: up to 10 random
    /// keys are tried, then the first key in enumeration order is used. Null with no tips.
    /// </summary>
    public static LoadingTips GetRandomTip() {
      Dictionary<int, LoadingTips> collection = BridaFen.Common.SuperNovaModelManager.Instance.Get<MasterData>().LoadingTips;
      LoadingTips tip = null;
      // Each try draws a key and the loop stops as soon as one exists, so with dense keys the
      // first try hits. An empty table makes every try miss and falls through to the fallback
      // below.
      for (int tries = 0; tip == null && tries < 10; tries++) {
        // UnityEngine.Random.Range with int arguments excludes the upper bound, so Count + 1 makes
        // Count itself reachable. With 5 tips the draw is 1 to 5; if the keys were 2, 4, 6, 8 and
        // 10, only draws of 2 or 4 would hit.
        int index = UnityEngine.Random.Range(1, collection.Count + 1);
        if (collection.ContainsKey(index)) {
          tip = collection[index];
        }
      }
      if (tip == null) {
        // Reached after ten misses. With an empty dictionary MoveNext is false, so the method
        // returns null.
        using (Dictionary<int, LoadingTips>.KeyCollection.Enumerator enumerator = collection.Keys.GetEnumerator()) {
          if (enumerator.MoveNext()) {
            tip = collection[enumerator.Current];
          }
        }
      }
      return tip;
    }

    /// <summary>
    /// The number of digits of the largest tip Id, so Ids padded with zeros to it line up; for
    /// example 3 for 120 tips. 1 when there are no tips.
    /// </summary>
    public static int GetPaddingAmountOfTips() {
      int maxId = 0;
      foreach (LoadingTips tip in BridaFen.Common.SuperNovaModelManager.Instance.Get<MasterData>().LoadingTips.Values) {
        maxId = Math.Max(maxId, tip.Id);
      }
      return maxId.ToString(CultureInfo.InvariantCulture).Length;
    }

    /// <summary>
    /// Field 1 must be I32 and field 2 must be String. Any other type or ID is skipped, and the
    /// property and its flag stay unchanged.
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
            if (field.Type == TType.I32) {
              Id = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              Message = iprot.ReadString();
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
      TStruct struc = new TStruct("LoadingTips");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Id);
        oprot.WriteFieldEnd();
      }
      // Message must be both flagged and non-null to be written, so a Message assigned null is
      // left off the wire and out of ToString.
      if (Message != null && __isset.message) {
        field.Name = "message";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Message);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("LoadingTips(");
      bool __first = true;
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (Message != null && __isset.message) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Message: ");
        __sb.Append(Message);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
