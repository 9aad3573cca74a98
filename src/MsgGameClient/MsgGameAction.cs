/*
 * Request and response messages for game actions: using an item, applying a speed-up item,
 * completing a task at once, boosting a resource building and repairing one. Every field is an int
 * except the bool result of the boost response and one nested sItem. WriteTo writes only
 * non-default values, each behind a one-byte tag, and CalculateSize adds up the same bytes.
 * MergeFrom reads tags until the input ends and skips unknown ones. Several requests and responses
 * have identical wire layouts, so the bytes of one parse cleanly as the other.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace MsgGameClient {
  /// <summary>
  /// 道具使用 (180). Same layout as MsgItemBuyReq.
  /// </summary>
  public sealed class MsgItemUseReq : pb::IMessage {
    /// <summary>
    /// A shared parser whose factory yields a fresh request for each parse.
    /// </summary>
    private static readonly pb::MessageParser<MsgItemUseReq> _parser = new pb::MessageParser<MsgItemUseReq>(() => new MsgItemUseReq());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgItemUseReq> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MsgItemUseReq() {
    }

    /// <summary>Field number for the "cfg_id" field.</summary>
    public const int CfgIdFieldNumber = 1;
    /// <summary>
    /// A CfgId of 0 is omitted on write, so a request with no item set is indistinguishable from
    /// one naming item 0.
    /// </summary>
    private int cfgId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CfgId {
      get { return cfgId_; }
      set {
        cfgId_ = value;
      }
    }

    /// <summary>Field number for the "count" field.</summary>
    public const int CountFieldNumber = 2;
    private int count_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    /// <summary>
    /// CfgId goes under tag 8 and Count under tag 16. A Count of 0 is not written, so the receiver
    /// sees 0 or its prior value.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (CfgId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(CfgId);
      }
      if (Count != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Count);
      }
    }

    /// <summary>
    /// Example: CfgId 2001, Count 3 gives (1+2) + (1+1) = 5 bytes, because 2001 is above 127 and
    /// needs two varint bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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

    /// <summary>
    /// Tags 8 and 16 fill CfgId and Count. Any other tag is consumed and dropped, and absent tags
    /// leave the current values as they are.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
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

  /// <summary>
  /// 道具使用 (180).
  /// </summary>
  public sealed class MsgItemUseRes : pb::IMessage {
    /// <summary>
    /// Same two int32 fields as MsgItemUseReq under the same numbers, so its bytes and the
    /// request's are interchangeable on the wire.
    /// </summary>
    private static readonly pb::MessageParser<MsgItemUseRes> _parser = new pb::MessageParser<MsgItemUseRes>(() => new MsgItemUseRes());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgItemUseRes> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MsgItemUseRes() {
    }

    /// <summary>Field number for the "cfg_id" field.</summary>
    public const int CfgIdFieldNumber = 1;
    private int cfgId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CfgId {
      get { return cfgId_; }
      set {
        cfgId_ = value;
      }
    }

    /// <summary>Field number for the "count" field.</summary>
    public const int CountFieldNumber = 2;
    private int count_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    /// <summary>
    /// Writes CfgId and Count under tags 8 and 16, leaving out zeros.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (CfgId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(CfgId);
      }
      if (Count != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Count);
      }
    }

    /// <summary>
    /// One tag byte plus the varint length for each nonzero field, as in the request.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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

    /// <summary>
    /// Only tags 8 and 16 are kept.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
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

  /// <summary>
  /// 使用加速道具 (107). Items is a single item, not a list.
  /// </summary>
  public sealed class MsgAccelereteReq : pb::IMessage {
    private static readonly pb::MessageParser<MsgAccelereteReq> _parser = new pb::MessageParser<MsgAccelereteReq>(() => new MsgAccelereteReq());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgAccelereteReq> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MsgAccelereteReq() {
    }

    /// <summary>Field number for the "type" field.</summary>
    public const int TypeFieldNumber = 1;
    /// <summary>
    /// Type and TargetId are plain ints with no validation in this type.
    /// </summary>
    private int type_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    /// <summary>Field number for the "target_id" field.</summary>
    public const int TargetIdFieldNumber = 2;
    private int targetId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int TargetId {
      get { return targetId_; }
      set {
        targetId_ = value;
      }
    }

    /// <summary>Field number for the "items" field.</summary>
    public const int ItemsFieldNumber = 3;
    /// <summary>
    /// Null means the item is absent. WriteTo and CalculateSize test only for null, so an empty
    /// sItem assigned here is still written, as tag 26 with length 0.
    /// </summary>
    private global::MsgGameClient.sItem items_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::MsgGameClient.sItem Items {
      get { return items_; }
      set {
        items_ = value;
      }
    }

    /// <summary>
    /// Writes the two ints under tags 8 and 16, then the nested item under tag 26, which is field 3
    /// with the length-delimited wire type 2.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Type != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Type);
      }
      if (TargetId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(TargetId);
      }
      if (items_ != null) {
        output.WriteRawTag(26);
        // WriteMessage writes the item's length as a varint and then its body, so the reader can
        // find where the nested item ends.
        output.WriteMessage(Items);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
      }
      if (TargetId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetId);
      }
      if (items_ != null) {
        // ComputeMessageSize counts the length prefix as well as the body. For example, an sItem
        // whose own size is 10 adds 1 + 1 + 10 = 12 bytes here.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Items);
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
            Type = input.ReadInt32();
            break;
          }
          case 16: {
            TargetId = input.ReadInt32();
            break;
          }
          case 26: {
            // An sItem that is already present is reused and not replaced. A second tag 26, or a
            // merge into a request whose Items was set by the caller, merges into that same object
            // and changes the caller's instance.
            if (items_ == null) {
              items_ = new global::MsgGameClient.sItem();
            }
            // ReadMessage reads the length prefix and limits the nested parse to that many bytes.
            input.ReadMessage(items_);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 立即完成 (108).
  /// </summary>
  public sealed class MsgCompleteNowReq : pb::IMessage {
    private static readonly pb::MessageParser<MsgCompleteNowReq> _parser = new pb::MessageParser<MsgCompleteNowReq>(() => new MsgCompleteNowReq());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgCompleteNowReq> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MsgCompleteNowReq() {
    }

    /// <summary>Field number for the "type" field.</summary>
    public const int TypeFieldNumber = 1;
    /// <summary>
    /// Type is written only when nonzero, so type 0 sends no field.
    /// </summary>
    private int type_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    /// <summary>Field number for the "target_id" field.</summary>
    public const int TargetIdFieldNumber = 2;
    private int targetId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int TargetId {
      get { return targetId_; }
      set {
        targetId_ = value;
      }
    }

    /// <summary>
    /// Writes Type under tag 8 and TargetId under tag 16, leaving out zeros.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Type != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Type);
      }
      if (TargetId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(TargetId);
      }
    }

    /// <summary>
    /// Example: Type 1, TargetId 0 gives 1 + 1 = 2 bytes. Both fields at 0 give an empty message.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
      }
      if (TargetId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetId);
      }
      return size;
    }

    /// <summary>
    /// Tags 8 and 16 fill the two fields, and everything else is skipped.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Type = input.ReadInt32();
            break;
          }
          case 16: {
            TargetId = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 立即完成 (108).
  /// </summary>
  public sealed class MsgCompleteNowRes : pb::IMessage {
    /// <summary>
    /// Same layout as MsgCompleteNowReq, with Type as field 1 and TargetId as field 2.
    /// </summary>
    private static readonly pb::MessageParser<MsgCompleteNowRes> _parser = new pb::MessageParser<MsgCompleteNowRes>(() => new MsgCompleteNowRes());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgCompleteNowRes> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MsgCompleteNowRes() {
    }

    /// <summary>Field number for the "type" field.</summary>
    public const int TypeFieldNumber = 1;
    private int type_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    /// <summary>Field number for the "target_id" field.</summary>
    public const int TargetIdFieldNumber = 2;
    private int targetId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int TargetId {
      get { return targetId_; }
      set {
        targetId_ = value;
      }
    }

    /// <summary>
    /// Writes both ints under tags 8 and 16 when nonzero.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Type != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Type);
      }
      if (TargetId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(TargetId);
      }
    }

    /// <summary>
    /// Sums a tag byte plus the varint length for each nonzero field.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
      }
      if (TargetId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetId);
      }
      return size;
    }

    /// <summary>
    /// Unknown tags are skipped, and absent tags keep the previous values.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Type = input.ReadInt32();
            break;
          }
          case 16: {
            TargetId = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 资源建筑加速 (110). Id is the building id.
  /// </summary>
  public sealed class MsgResourceExpediteReq : pb::IMessage {
    private static readonly pb::MessageParser<MsgResourceExpediteReq> _parser = new pb::MessageParser<MsgResourceExpediteReq>(() => new MsgResourceExpediteReq());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgResourceExpediteReq> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MsgResourceExpediteReq() {
    }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 1;
    /// <summary>
    /// A building id of 0 is never written.
    /// </summary>
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>
    /// When Id is 0 nothing is written, so an unset request goes out as an empty message.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
    }

    /// <summary>
    /// Example: Id 130 takes a two-byte varint, so the size is 3.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      return size;
    }

    /// <summary>
    /// Only tag 8 is read into Id, and every other tag is dropped.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Id = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 资源建筑加速 (110).
  /// </summary>
  public sealed class MsgResourceExpediteRes : pb::IMessage {
    private static readonly pb::MessageParser<MsgResourceExpediteRes> _parser = new pb::MessageParser<MsgResourceExpediteRes>(() => new MsgResourceExpediteRes());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgResourceExpediteRes> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MsgResourceExpediteRes() {
    }

    /// <summary>Field number for the "result" field.</summary>
    public const int ResultFieldNumber = 1;
    /// <summary>
    /// The default false is never sent, so a false result and a missing result both read as false.
    /// </summary>
    private bool result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    /// <summary>
    /// Only true is written, as tag 8 followed by one byte. A false result serialises to no bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Result != false) {
        output.WriteRawTag(8);
        output.WriteBool(Result);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Result != false) {
        // One byte for the tag and one for the bool, which is encoded as the varint 1.
        size += 1 + 1;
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
            // ReadBool reads a varint and treats any nonzero value as true.
            Result = input.ReadBool();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 资源建筑修理 (111). Id is the building id.
  /// </summary>
  public sealed class MsgGameExpediteDurableAddReq : pb::IMessage {
    /// <summary>
    /// Same wire layout as MsgResourceExpediteReq: a single int32 id as field 1. The two requests
    /// differ only in type.
    /// </summary>
    private static readonly pb::MessageParser<MsgGameExpediteDurableAddReq> _parser = new pb::MessageParser<MsgGameExpediteDurableAddReq>(() => new MsgGameExpediteDurableAddReq());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgGameExpediteDurableAddReq> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MsgGameExpediteDurableAddReq() {
    }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 1;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>
    /// Writes Id under tag 8 unless it is 0, in which case the message is empty.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
    }

    /// <summary>
    /// Size is 0 when Id is 0, otherwise 1 plus the varint length of Id.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      return size;
    }

    /// <summary>
    /// Tag 8 sets Id. Other tags are skipped and not kept.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Id = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
}
