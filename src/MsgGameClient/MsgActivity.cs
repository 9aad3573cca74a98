/*
 * Reads and writes the item-purchase request and reply in the Protocol Buffers wire format. Each
 * carries two int32 fields: CfgId (field 1) and Count (field 2). The static Parser builds an empty
 * instance and fills it through MergeFrom. A sender calls CalculateSize to size the output before
 * calling WriteTo, so both methods must skip the same fields. Both classes use the same field
 * numbers and tags, so bytes written by one parse as the other.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using scg = global::System.Collections.Generic;
namespace MsgGameClient {

  /// <summary>道具购买</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class MsgItemBuyReq : pb::IMessage {
    /// <summary>
    /// Every parse shares this parser, and its factory gives MergeFrom a fresh instance, so a parse
    /// never inherits values from an earlier message.
    /// </summary>
    private static readonly pb::MessageParser<MsgItemBuyReq> _parser = new pb::MessageParser<MsgItemBuyReq>(() => new MsgItemBuyReq());
    /// <summary>
    /// The field number is part of the wire tag. Field 1 with the varint wire type 0 gives (1
    /// &lt;&lt; 3) | 0 = 8, the value used in WriteTo and MergeFrom.
    /// </summary>
    public const int CfgIdFieldNumber = 1;
    private int cfgId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CfgId {
      get { return cfgId_; }
      set {
        cfgId_ = value;
      }
    }

    public const int CountFieldNumber = 2;
    private int count_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MsgItemBuyReq> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A zero CfgId is left out, so a receiver cannot tell 0 from an absent field; both read back
      // as 0.
      if (CfgId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(CfgId);
      }
      if (Count != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Count);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (CfgId != 0) {
        // One byte covers the tag because field numbers below 16 fit in a single tag byte. The
        // value adds its varint length, so 150 takes 2 bytes for 3 in total, while any negative
        // value takes 10.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CfgId);
      }
      if (Count != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. A field that appears twice
      // overwrites the earlier value.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags, such as fields added by a newer peer, are skipped and not kept.
            input.SkipLastField();
            break;
          case 8: {
            CfgId = input.ReadInt32();
            break;
          }
          case 16: {
            Count = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>道具购买</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class MsgItemBuyRes : pb::IMessage {
    private static readonly pb::MessageParser<MsgItemBuyRes> _parser = new pb::MessageParser<MsgItemBuyRes>(() => new MsgItemBuyRes());
    public const int CfgIdFieldNumber = 1;
    private int cfgId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CfgId {
      get { return cfgId_; }
      set {
        cfgId_ = value;
      }
    }

    public const int CountFieldNumber = 2;
    private int count_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MsgItemBuyRes> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // The reply uses the same tags as the request, 8 for CfgId and 16 for Count, and also omits
      // zero values.
      if (CfgId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(CfgId);
      }
      if (Count != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Count);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (CfgId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CfgId);
      }
      if (Count != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // A CfgId sent as a 10-byte negative varint still reads back as the same negative
            // int32.
            CfgId = input.ReadInt32();
            break;
          }
          case 16: {
            Count = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
