/*
 * Protocol Buffers message types for player state exchanged with the game client: two player-data
 * replies, a story-progress request and a reward-claim reply. Each class pairs a static parser
 * with WriteTo, CalculateSize and MergeFrom, and all three must agree on the same tag numbers. A
 * tag is the field number shifted left three bits, OR'd with the wire type, so field 12 as a
 * length-delimited message becomes 98. Scalars holding their default (0 or the empty string) are
 * left off the wire. Any tag not listed in MergeFrom is skipped and lost rather than kept.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace MsgGameClient {
  /// <summary>
  /// 玩家一级数据 (50). Numbering follows SqlRole.Data1 (only the fields the client
  /// reads are kept); resources are appended as field 12, 8 entries indexed by type.
  /// </summary>
  public sealed class MsgPlayerData1Res : pb::IMessage {
    /// <summary>
    /// The parser builds a fresh instance through the factory and fills it with MergeFrom, so
    /// values from one parse never carry into the next.
    /// </summary>
    private static readonly pb::MessageParser<MsgPlayerData1Res> _parser = new pb::MessageParser<MsgPlayerData1Res>(() => new MsgPlayerData1Res());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgPlayerData1Res> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MsgPlayerData1Res() {
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 1;
    private string name_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Name {
      get { return name_; }
      set {
        // A null name throws ArgumentNullException here; absence is represented by the empty
        // string, which WriteTo then omits.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "story_idx" field.</summary>
    public const int StoryIdxFieldNumber = 9;
    private int storyIdx_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int StoryIdx {
      get { return storyIdx_; }
      set {
        storyIdx_ = value;
      }
    }

    /// <summary>Field number for the "receive_reward_time" field.</summary>
    public const int ReceiveRewardTimeFieldNumber = 11;
    private int receiveRewardTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int ReceiveRewardTime {
      get { return receiveRewardTime_; }
      set {
        receiveRewardTime_ = value;
      }
    }

    /// <summary>Field number for the "resources" field.</summary>
    public const int ResourcesFieldNumber = 12;
    /// <summary>
    /// Tag 98 is field 12 with wire type 2, so each resource entry is written as its own
    /// length-prefixed sub-message under that tag.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgGameClient.sResource> _repeated_resources_codec
        = pb::FieldCodec.ForMessage(98, global::MsgGameClient.sResource.Parser);
    /// <summary>
    /// The list is readonly and has no setter, so callers fill it in place, and MergeFrom appends
    /// to it instead of replacing it.
    /// </summary>
    private readonly pbc::RepeatedField<global::MsgGameClient.sResource> resources_ = new pbc::RepeatedField<global::MsgGameClient.sResource>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::MsgGameClient.sResource> Resources {
      get { return resources_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field-number order; tag 10 is field 1 as a
      // length-delimited string.
      if (Name.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Name);
      }
      if (StoryIdx != 0) {
        // Tag 72 is field 9 as a varint, and 88 below is field 11 as a varint.
        output.WriteRawTag(72);
        output.WriteInt32(StoryIdx);
      }
      if (ReceiveRewardTime != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(ReceiveRewardTime);
      }
      resources_.WriteTo(output, _repeated_resources_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // This must mirror WriteTo exactly. Each present scalar costs one tag byte, because every
      // field number here is below 16, plus its encoded value. For example, StoryIdx = 300 is a
      // two-byte varint and adds 3; a negative int32 is sign-extended and takes ten bytes, adding
      // 11.
      int size = 0;
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (StoryIdx != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(StoryIdx);
      }
      if (ReceiveRewardTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ReceiveRewardTime);
      }
      size += resources_.CalculateSize(_repeated_resources_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag yields 0 at the end of the input, which ends the loop. Fields may arrive in any
      // order, and a repeated scalar tag overwrites the earlier value.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are consumed and dropped so parsing can continue, so re-serializing
            // this object cannot reproduce them.
            input.SkipLastField();
            break;
          case 10: {
            Name = input.ReadString();
            break;
          }
          case 72: {
            StoryIdx = input.ReadInt32();
            break;
          }
          case 88: {
            ReceiveRewardTime = input.ReadInt32();
            break;
          }
          case 98: {
            // This appends, so merging a second buffer into the same instance accumulates
            // resources rather than replacing them.
            resources_.AddEntriesFrom(input, _repeated_resources_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 玩家二级数据 (51). Data2 layout; field 1 (resources) is not read by the client
  /// and is skipped.
  /// </summary>
  public sealed class MsgPlayerData2Res : pb::IMessage {
    private static readonly pb::MessageParser<MsgPlayerData2Res> _parser = new pb::MessageParser<MsgPlayerData2Res>(() => new MsgPlayerData2Res());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgPlayerData2Res> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MsgPlayerData2Res() {
    }

    /// <summary>Field number for the "items" field.</summary>
    public const int ItemsFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2, length-delimited; a message with no items serializes to zero bytes.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgGameClient.sItem> _repeated_items_codec
        = pb::FieldCodec.ForMessage(18, global::MsgGameClient.sItem.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sItem> items_ = new pbc::RepeatedField<global::MsgGameClient.sItem>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::MsgGameClient.sItem> Items {
      get { return items_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Only the items are written, so re-serializing a parsed instance drops every field
      // MergeFrom skipped.
      items_.WriteTo(output, _repeated_items_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      size += items_.CalculateSize(_repeated_items_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          // Each occurrence of tag 18 adds one sItem in arrival order; every other tag falls to
          // the default branch.
          case 18: {
            items_.AddEntriesFrom(input, _repeated_items_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 剧情进度 (109).
  /// </summary>
  public sealed class MsgSotryIdxReq : pb::IMessage {
    private static readonly pb::MessageParser<MsgSotryIdxReq> _parser = new pb::MessageParser<MsgSotryIdxReq>(() => new MsgSotryIdxReq());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgSotryIdxReq> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MsgSotryIdxReq() {
    }

    /// <summary>Field number for the "story_idx" field.</summary>
    public const int StoryIdxFieldNumber = 1;
    private int storyIdx_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int StoryIdx {
      get { return storyIdx_; }
      set {
        storyIdx_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // A story index of 0 is not written, so the receiver gets an empty message and reads the
      // default 0; the two cases look the same on the wire.
      if (StoryIdx != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(StoryIdx);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (StoryIdx != 0) {
        // Tag 8 is field 1 as a varint and takes one byte, plus the value's varint length, so
        // StoryIdx = 5 makes a 2-byte message.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(StoryIdx);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            StoryIdx = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 领取奖励返回 (112). The new time is copied into MsgPlayerData1Res.
  /// </summary>
  public sealed class MsgGameReceiveRewardRes : pb::IMessage {
    private static readonly pb::MessageParser<MsgGameReceiveRewardRes> _parser = new pb::MessageParser<MsgGameReceiveRewardRes>(() => new MsgGameReceiveRewardRes());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgGameReceiveRewardRes> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MsgGameReceiveRewardRes() {
    }

    /// <summary>Field number for the "receive_reward_time" field.</summary>
    public const int ReceiveRewardTimeFieldNumber = 1;
    private int receiveRewardTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int ReceiveRewardTime {
      get { return receiveRewardTime_; }
      set {
        receiveRewardTime_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is again field 1 as a varint; field numbering is per message, so this does not clash
      // with the other classes' field 1.
      if (ReceiveRewardTime != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ReceiveRewardTime);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (ReceiveRewardTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ReceiveRewardTime);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // A later duplicate tag 8 overwrites the earlier one, so the last value on the wire
            // wins.
            ReceiveRewardTime = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
}
