/*
 * Defines client network messages that convert between C# properties and the Protocol Buffers
 * binary wire format. Each class pairs a static parser with WriteTo, CalculateSize and MergeFrom.
 * Serialization follows proto3 rules: a field equal to its default (zero, false or the empty
 * string) is left out of the output and adds nothing to the size. Google.Protobuf's byte-array
 * helpers size the buffer with CalculateSize before calling WriteTo, so the two methods in each
 * class must agree byte for byte. Reading goes through the static Parser, whose factory creates a
 * fresh instance that MergeFrom fills tag by tag. Every field is a scalar or a string, and no
 * message nests another.
 */
using System;
using Google.Protobuf;
namespace MsgGameClient {
  /// <summary>
  /// Carries one unsigned request id; an instance whose ReqId is 0 serializes to zero bytes.
  /// </summary>
  public sealed class MsgNetworkDelayRes : IMessage {
    /// <summary>
    /// The factory builds a new empty instance for each parse, so parsing never alters an existing
    /// object even though this parser is static and shared.
    /// </summary>
    private static readonly MessageParser<MsgNetworkDelayRes> _parser = new MessageParser<MsgNetworkDelayRes>(() => new MsgNetworkDelayRes());
    public static MessageParser<MsgNetworkDelayRes> Parser { get { return _parser; } }

    /// <summary>字段：req_id</summary>
    public const int ReqIdFieldNumber = 1;
    private uint reqId_;
    public uint ReqId {
      get { return reqId_; }
      set {
        reqId_ = value;
      }
    }

    /// <summary>
    /// Tag 8 is field 1 with wire type 0 (varint), computed as (1 &lt;&lt; 3) | 0. Skipping a zero
    /// value loses nothing, because a reader that finds no field 1 leaves ReqId at 0.
    /// </summary>
    public void WriteTo(CodedOutputStream output) {
      if (ReqId != 0) {
        output.WriteRawTag(8);
        output.WriteUInt32(ReqId);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (ReqId != 0) {
        // Adds one byte for the tag plus the varint length of the value. For ReqId = 300 the
        // varint is two bytes, so the size is 3.
        size += 1 + CodedOutputStream.ComputeUInt32Size(ReqId);
      }
      return size;
    }

    public void MergeFrom(CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 once the input is used up, which ends the loop. A field repeated in the
      // stream overwrites the earlier value, and fields absent from the stream keep whatever the
      // instance already held.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and discarded rather than stored, so writing the message
            // again drops them. This includes a known field number arriving with a different wire
            // type.
            input.SkipLastField();
            break;
          case 8: {
            ReqId = input.ReadUInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Groups two 64-bit ids and a token. The three fields are independent, and any of them may be
  /// zero and so absent on the wire.
  /// </summary>
  public sealed class MsgReconnectReq : IMessage {
    private static readonly MessageParser<MsgReconnectReq> _parser = new MessageParser<MsgReconnectReq>(() => new MsgReconnectReq());
    public static MessageParser<MsgReconnectReq> Parser { get { return _parser; } }

    /// <summary>字段：player_id</summary>
    public const int PlayerIdFieldNumber = 1;
    private ulong playerId_;
    public ulong PlayerId {
      get { return playerId_; }
      set {
        playerId_ = value;
      }
    }

    /// <summary>字段：user_id</summary>
    public const int UserIdFieldNumber = 2;
    private ulong userId_;
    public ulong UserId {
      get { return userId_; }
      set {
        userId_ = value;
      }
    }

    /// <summary>字段：token</summary>
    public const int TokenFieldNumber = 3;
    private int token_;
    public int Token {
      get { return token_; }
      set {
        token_ = value;
      }
    }

    /// <summary>
    /// Writes fields in ascending field-number order with tags 8, 16 and 24 (fields 1 to 3, varint
    /// wire type). MergeFrom accepts them in any order.
    /// </summary>
    public void WriteTo(CodedOutputStream output) {
      if (PlayerId != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(PlayerId);
      }
      if (UserId != 0UL) {
        output.WriteRawTag(16);
        output.WriteUInt64(UserId);
      }
      if (Token != 0) {
        output.WriteRawTag(24);
        // Token is a signed 32-bit value written as a plain varint, not zigzag. A negative token
        // is therefore sign-extended to 64 bits and takes ten bytes on the wire.
        output.WriteInt32(Token);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (PlayerId != 0UL) {
        size += 1 + CodedOutputStream.ComputeUInt64Size(PlayerId);
      }
      if (UserId != 0UL) {
        size += 1 + CodedOutputStream.ComputeUInt64Size(UserId);
      }
      if (Token != 0) {
        // Mirrors WriteTo's cost for Token: Token = -1 adds 1 + 10 = 11, while Token = 5 adds 1 +
        // 1 = 2.
        size += 1 + CodedOutputStream.ComputeInt32Size(Token);
      }
      return size;
    }

    /// <summary>
    /// Writes only through the property setters, so merging two streams into one instance keeps the
    /// later stream's value for any field present in both.
    /// </summary>
    public void MergeFrom(CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            PlayerId = input.ReadUInt64();
            break;
          }
          case 16: {
            UserId = input.ReadUInt64();
            break;
          }
          case 24: {
            // ReadInt32 truncates the 64-bit varint back to 32 bits, which restores a negative
            // token written by WriteTo.
            Token = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries one signed result code. On the wire, a Result of 0 cannot be told apart from a missing
  /// field.
  /// </summary>
  public sealed class MsgReconnectRes : IMessage {
    private static readonly MessageParser<MsgReconnectRes> _parser = new MessageParser<MsgReconnectRes>(() => new MsgReconnectRes());
    public static MessageParser<MsgReconnectRes> Parser { get { return _parser; } }

    /// <summary>字段：result</summary>
    public const int ResultFieldNumber = 1;
    private int result_;
    public int Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    public void WriteTo(CodedOutputStream output) {
      // For a negative Result the payload grows to ten bytes, for the same sign-extension reason
      // as any int32 field.
      if (Result != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Result);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Result != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(Result);
      }
      return size;
    }

    public void MergeFrom(CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Result = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries one signed reason code. Parsing a zero-length payload yields Reason 0.
  /// </summary>
  public sealed class MsgDisconnectSyn : IMessage {
    private static readonly MessageParser<MsgDisconnectSyn> _parser = new MessageParser<MsgDisconnectSyn>(() => new MsgDisconnectSyn());
    public static MessageParser<MsgDisconnectSyn> Parser { get { return _parser; } }

    /// <summary>字段：reason</summary>
    public const int ReasonFieldNumber = 1;
    private int reason_;
    public int Reason {
      get { return reason_; }
      set {
        reason_ = value;
      }
    }

    public void WriteTo(CodedOutputStream output) {
      if (Reason != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Reason);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Reason != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(Reason);
      }
      return size;
    }

    public void MergeFrom(CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // A later tag-8 entry in the same stream replaces an earlier one, so only the last
            // reason read survives.
            Reason = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds CloseTime as a signed 32-bit integer; this class applies no unit or conversion to it.
  /// </summary>
  public sealed class MsgSrvCloseSyn : IMessage {
    private static readonly MessageParser<MsgSrvCloseSyn> _parser = new MessageParser<MsgSrvCloseSyn>(() => new MsgSrvCloseSyn());
    public static MessageParser<MsgSrvCloseSyn> Parser { get { return _parser; } }

    /// <summary>字段：close_time</summary>
    public const int CloseTimeFieldNumber = 1;
    private int closeTime_;
    public int CloseTime {
      get { return closeTime_; }
      set {
        closeTime_ = value;
      }
    }

    public void WriteTo(CodedOutputStream output) {
      if (CloseTime != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(CloseTime);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (CloseTime != 0) {
        // The size ranges from 2 bytes (0 < CloseTime < 128) to 11 bytes for any negative value.
        size += 1 + CodedOutputStream.ComputeInt32Size(CloseTime);
      }
      return size;
    }

    public void MergeFrom(CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            CloseTime = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has six fields: five integers encoded as varints and one string encoded with a length prefix.
  /// </summary>
  public sealed class MsgUserAuthReq : IMessage {
    private static readonly MessageParser<MsgUserAuthReq> _parser = new MessageParser<MsgUserAuthReq>(() => new MsgUserAuthReq());
    public static MessageParser<MsgUserAuthReq> Parser { get { return _parser; } }

    /// <summary>字段：user_id</summary>
    public const int UserIdFieldNumber = 1;
    private ulong userId_;
    public ulong UserId {
      get { return userId_; }
      set {
        userId_ = value;
      }
    }

    /// <summary>字段：token</summary>
    public const int TokenFieldNumber = 2;
    private int token_;
    public int Token {
      get { return token_; }
      set {
        token_ = value;
      }
    }

    /// <summary>字段：platform</summary>
    public const int PlatformFieldNumber = 3;
    private int platform_;
    public int Platform {
      get { return platform_; }
      set {
        platform_ = value;
      }
    }

    /// <summary>字段：channel_id</summary>
    public const int ChannelIdFieldNumber = 4;
    private int channelId_;
    public int ChannelId {
      get { return channelId_; }
      set {
        channelId_ = value;
      }
    }

    /// <summary>字段：product_id</summary>
    public const int ProductIdFieldNumber = 5;
    private int productId_;
    public int ProductId {
      get { return productId_; }
      set {
        productId_ = value;
      }
    }

    /// <summary>字段：channel_name</summary>
    public const int ChannelNameFieldNumber = 6;
    /// <summary>
    /// Starts as the empty string, so the Length checks in WriteTo and CalculateSize never see
    /// null.
    /// </summary>
    private string channelName_ = "";
    public string ChannelName {
      get { return channelName_; }
      set {
        // CheckNotNull throws ArgumentNullException when given null, which keeps the non-null rule
        // those Length checks depend on. To clear the field, assign "" instead.
        channelName_ = ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public void WriteTo(CodedOutputStream output) {
      if (UserId != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(UserId);
      }
      if (Token != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Token);
      }
      if (Platform != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Platform);
      }
      if (ChannelId != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(ChannelId);
      }
      if (ProductId != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(ProductId);
      }
      // Tag 50 is field 6 with wire type 2 (length-delimited): (6 << 3) | 2. The string is written
      // as a varint byte length followed by its UTF-8 bytes.
      if (ChannelName.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(ChannelName);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (UserId != 0UL) {
        size += 1 + CodedOutputStream.ComputeUInt64Size(UserId);
      }
      if (Token != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(Token);
      }
      if (Platform != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(Platform);
      }
      if (ChannelId != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(ChannelId);
      }
      if (ProductId != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(ProductId);
      }
      if (ChannelName.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 byte count, not the character
        // count. For "abc" it returns 1 + 3 = 4, so the field adds 5; characters outside ASCII
        // take more than one byte each.
        size += 1 + CodedOutputStream.ComputeStringSize(ChannelName);
      }
      return size;
    }

    public void MergeFrom(CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            UserId = input.ReadUInt64();
            break;
          }
          case 16: {
            // Token here is field 2 (tag 16), whereas MsgReconnectReq puts its token at field 3
            // (tag 24); each class's tags are independent.
            Token = input.ReadInt32();
            break;
          }
          case 24: {
            Platform = input.ReadInt32();
            break;
          }
          case 32: {
            ChannelId = input.ReadInt32();
            break;
          }
          case 40: {
            ProductId = input.ReadInt32();
            break;
          }
          case 50: {
            // An empty string on the wire still passes through the setter and leaves ChannelName
            // as "".
            ChannelName = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries one 64-bit player id.
  /// </summary>
  public sealed class MsgUserAuthSyn : IMessage {
    private static readonly MessageParser<MsgUserAuthSyn> _parser = new MessageParser<MsgUserAuthSyn>(() => new MsgUserAuthSyn());
    public static MessageParser<MsgUserAuthSyn> Parser { get { return _parser; } }

    /// <summary>字段：player_id</summary>
    public const int PlayerIdFieldNumber = 1;
    private ulong playerId_;
    public ulong PlayerId {
      get { return playerId_; }
      set {
        playerId_ = value;
      }
    }

    public void WriteTo(CodedOutputStream output) {
      if (PlayerId != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(PlayerId);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (PlayerId != 0UL) {
        // ComputeUInt64Size gives 1 byte for values below 128 and up to 10 bytes for values at or
        // above 2^63, so this field costs between 2 and 11 bytes.
        size += 1 + CodedOutputStream.ComputeUInt64Size(PlayerId);
      }
      return size;
    }

    public void MergeFrom(CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            PlayerId = input.ReadUInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries one string field, so an empty Name produces an empty payload.
  /// </summary>
  public sealed class MsgPlayerCreateReq : IMessage {
    private static readonly MessageParser<MsgPlayerCreateReq> _parser = new MessageParser<MsgPlayerCreateReq>(() => new MsgPlayerCreateReq());
    public static MessageParser<MsgPlayerCreateReq> Parser { get { return _parser; } }

    /// <summary>字段：name</summary>
    public const int NameFieldNumber = 1;
    private string name_ = "";
    public string Name {
      get { return name_; }
      set {
        // The setter rejects null the same way as ChannelName in MsgUserAuthReq, which guards the
        // Name.Length checks below.
        name_ = ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public void WriteTo(CodedOutputStream output) {
      if (Name.Length != 0) {
        // Tag 10 is field 1 as length-delimited, (1 << 3) | 2, unlike the varint tag 8 that field
        // 1 uses in the integer messages here.
        output.WriteRawTag(10);
        output.WriteString(Name);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Name.Length != 0) {
        size += 1 + CodedOutputStream.ComputeStringSize(Name);
      }
      return size;
    }

    public void MergeFrom(CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // A field 1 arriving with varint wire type (tag 8) falls to the default branch and is
            // skipped, leaving Name unchanged.
            Name = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries one 64-bit player id, encoded exactly as in MsgUserAuthSyn.
  /// </summary>
  public sealed class MsgPlayerCreateRes : IMessage {
    private static readonly MessageParser<MsgPlayerCreateRes> _parser = new MessageParser<MsgPlayerCreateRes>(() => new MsgPlayerCreateRes());
    public static MessageParser<MsgPlayerCreateRes> Parser { get { return _parser; } }

    /// <summary>字段：player_id</summary>
    public const int PlayerIdFieldNumber = 1;
    private ulong playerId_;
    public ulong PlayerId {
      get { return playerId_; }
      set {
        playerId_ = value;
      }
    }

    public void WriteTo(CodedOutputStream output) {
      if (PlayerId != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(PlayerId);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (PlayerId != 0UL) {
        size += 1 + CodedOutputStream.ComputeUInt64Size(PlayerId);
      }
      return size;
    }

    public void MergeFrom(CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // A missing field leaves PlayerId at its existing value, which is 0 for an instance
            // made by Parser.
            PlayerId = input.ReadUInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds SysTime as a signed 32-bit integer with no conversion applied.
  /// </summary>
  public sealed class MsgGameSrvInfoRes : IMessage {
    private static readonly MessageParser<MsgGameSrvInfoRes> _parser = new MessageParser<MsgGameSrvInfoRes>(() => new MsgGameSrvInfoRes());
    public static MessageParser<MsgGameSrvInfoRes> Parser { get { return _parser; } }

    /// <summary>字段：sys_time</summary>
    public const int SysTimeFieldNumber = 1;
    private int sysTime_;
    public int SysTime {
      get { return sysTime_; }
      set {
        sysTime_ = value;
      }
    }

    public void WriteTo(CodedOutputStream output) {
      if (SysTime != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(SysTime);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (SysTime != 0) {
        // A negative SysTime costs ten varint bytes, so the total reaches 11.
        size += 1 + CodedOutputStream.ComputeInt32Size(SysTime);
      }
      return size;
    }

    public void MergeFrom(CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            SysTime = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Both fields are unsigned 32-bit, so each varint takes at most five bytes, unlike the ten bytes
  /// a negative int32 would need.
  /// </summary>
  public sealed class sItem : IMessage {
    private static readonly MessageParser<sItem> _parser = new MessageParser<sItem>(() => new sItem());
    public static MessageParser<sItem> Parser { get { return _parser; } }

    public const int CfgIdFieldNumber = 1;
    private uint cfgId_;
    public uint CfgId {
      get { return cfgId_; }
      set {
        cfgId_ = value;
      }
    }

    public const int CountFieldNumber = 2;
    private uint count_;
    public uint Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    public void WriteTo(CodedOutputStream output) {
      if (CfgId != 0) {
        output.WriteRawTag(8);
        output.WriteUInt32(CfgId);
      }
      // Writes Count with tag 16, field 2 as a varint. A Count of 0 is left out, just like a
      // missing field.
      if (Count != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(Count);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (CfgId != 0) {
        size += 1 + CodedOutputStream.ComputeUInt32Size(CfgId);
      }
      if (Count != 0) {
        size += 1 + CodedOutputStream.ComputeUInt32Size(Count);
      }
      return size;
    }

    public void MergeFrom(CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            CfgId = input.ReadUInt32();
            break;
          }
          case 16: {
            Count = input.ReadUInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Pairs an unsigned type code with an unsigned value; both are omitted when zero.
  /// </summary>
  public sealed class sResource : IMessage {
    private static readonly MessageParser<sResource> _parser = new MessageParser<sResource>(() => new sResource());
    public static MessageParser<sResource> Parser { get { return _parser; } }

    public const int TypeFieldNumber = 1;
    private uint type_;
    public uint Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    public const int ValueFieldNumber = 2;
    private uint value_;
    public uint Value {
      get { return value_; }
      set {
        // Inside the setter, value is the assigned argument and value_ is the backing field, so
        // the two names do not clash.
        value_ = value;
      }
    }

    public void WriteTo(CodedOutputStream output) {
      if (Type != 0) {
        output.WriteRawTag(8);
        output.WriteUInt32(Type);
      }
      if (Value != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(Value);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Type != 0) {
        size += 1 + CodedOutputStream.ComputeUInt32Size(Type);
      }
      if (Value != 0) {
        size += 1 + CodedOutputStream.ComputeUInt32Size(Value);
      }
      return size;
    }

    public void MergeFrom(CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Type = input.ReadUInt32();
            break;
          }
          case 16: {
            Value = input.ReadUInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has six fields: five signed integers and one bool.
  /// </summary>
  public sealed class sBuilding : IMessage {
    private static readonly MessageParser<sBuilding> _parser = new MessageParser<sBuilding>(() => new sBuilding());
    public static MessageParser<sBuilding> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int CfgIdFieldNumber = 2;
    private int cfgId_;
    public int CfgId {
      get { return cfgId_; }
      set {
        cfgId_ = value;
      }
    }

    public const int PosXFieldNumber = 3;
    private int posX_;
    public int PosX {
      get { return posX_; }
      set {
        posX_ = value;
      }
    }

    public const int PosYFieldNumber = 4;
    private int posY_;
    public int PosY {
      get { return posY_; }
      set {
        posY_ = value;
      }
    }

    public const int IsValidFieldNumber = 5;
    private bool isValid_;
    public bool IsValid {
      get { return isValid_; }
      set {
        isValid_ = value;
      }
    }

    public const int HeatEnergyLevelFieldNumber = 6;
    private int heatEnergyLevel_;
    public int HeatEnergyLevel {
      get { return heatEnergyLevel_; }
      set {
        heatEnergyLevel_ = value;
      }
    }

    public void WriteTo(CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (CfgId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(CfgId);
      }
      if (PosX != 0) {
        output.WriteRawTag(24);
        // PosX and PosY are plain int32 varints, so a negative coordinate such as -3 takes ten
        // bytes rather than one.
        output.WriteInt32(PosX);
      }
      if (PosY != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(PosY);
      }
      // false is the default and is left out. Tag 40 is field 5 as a varint.
      if (IsValid != false) {
        output.WriteRawTag(40);
        output.WriteBool(IsValid);
      }
      if (HeatEnergyLevel != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(HeatEnergyLevel);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(Id);
      }
      if (CfgId != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(CfgId);
      }
      if (PosX != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(PosX);
      }
      if (PosY != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(PosY);
      }
      if (IsValid != false) {
        // A bool is always encoded as a one-byte varint (1 for true), so the size is the tag byte
        // plus one and needs no compute helper.
        size += 1 + 1;
      }
      if (HeatEnergyLevel != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(HeatEnergyLevel);
      }
      return size;
    }

    public void MergeFrom(CodedInputStream input) {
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
          case 16: {
            CfgId = input.ReadInt32();
            break;
          }
          case 24: {
            PosX = input.ReadInt32();
            break;
          }
          case 32: {
            PosY = input.ReadInt32();
            break;
          }
          case 40: {
            // ReadBool treats any non-zero varint as true.
            IsValid = input.ReadBool();
            break;
          }
          case 48: {
            // Tag 48 is field 6 as a varint. It is read into a signed int, so it round-trips
            // negative levels written by WriteTo.
            HeatEnergyLevel = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries only a grid position. A road at (0, 0) serializes to zero bytes, and parsing an empty
  /// payload yields that position.
  /// </summary>
  public sealed class sRoad : IMessage {
    private static readonly MessageParser<sRoad> _parser = new MessageParser<sRoad>(() => new sRoad());
    public static MessageParser<sRoad> Parser { get { return _parser; } }

    public const int PosXFieldNumber = 1;
    private int posX_;
    public int PosX {
      get { return posX_; }
      set {
        posX_ = value;
      }
    }

    public const int PosYFieldNumber = 2;
    private int posY_;
    public int PosY {
      get { return posY_; }
      set {
        posY_ = value;
      }
    }

    public void WriteTo(CodedOutputStream output) {
      if (PosX != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(PosX);
      }
      if (PosY != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(PosY);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (PosX != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(PosX);
      }
      if (PosY != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(PosY);
      }
      return size;
    }

    public void MergeFrom(CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            PosX = input.ReadInt32();
            break;
          }
          case 16: {
            // A stream holding only tag 16 sets PosY and leaves PosX at its current value.
            PosY = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}
