/*
 * Protocol Buffers messages for the login exchange. The request carries the user id, token and
 * channel. The reply lists game servers, the server's clock and the servers where the user has
 * characters. The reply nests two element types, each parsed through its own static parser by a
 * FieldCodec whose tag matches the enclosing field. Every class follows one pattern: WriteTo emits
 * non-default fields in field-number order, and CalculateSize must return exactly the byte count
 * WriteTo produces. MergeFrom loops over tags until the end of input, overwriting scalars,
 * appending to lists and skipping unrecognized tags.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace MsgLoginClient {
  /// <summary>
  /// 登录服务器登录 (8000).
  /// </summary>
  public sealed class MsgUserLoginReq : pb::IMessage {
    /// <summary>
    /// The static parser is shared, but each ParseFrom call creates a new request through the
    /// factory, so the parser holds no per-call state.
    /// </summary>
    private static readonly pb::MessageParser<MsgUserLoginReq> _parser = new pb::MessageParser<MsgUserLoginReq>(() => new MsgUserLoginReq());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgUserLoginReq> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MsgUserLoginReq() {
    }

    /// <summary>Field number for the "uid" field.</summary>
    public const int UidFieldNumber = 1;
    /// <summary>
    /// Uid is 64-bit and written with WriteInt64, so values beyond the int range survive the round
    /// trip; 0 means absent and is not sent.
    /// </summary>
    private long uid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long Uid {
      get { return uid_; }
      set {
        uid_ = value;
      }
    }

    /// <summary>Field number for the "token" field.</summary>
    public const int TokenFieldNumber = 2;
    /// <summary>
    /// Token is a 32-bit varint; a negative token is written as ten bytes because int32 varints are
    /// sign-extended to 64 bits.
    /// </summary>
    private int token_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Token {
      get { return token_; }
      set {
        token_ = value;
      }
    }

    /// <summary>Field number for the "channel_id" field.</summary>
    public const int ChannelIdFieldNumber = 3;
    private int channelId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int ChannelId {
      get { return channelId_; }
      set {
        channelId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // The tags here are 8 for field 1, 16 for field 2 and 24 for field 3, all varints. With Uid
      // = 0 the field is omitted, and the reader still ends up with 0.
      if (Uid != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Uid);
      }
      if (Token != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Token);
      }
      if (ChannelId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(ChannelId);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Worked example: Uid = 1000, Token = 7, ChannelId = 0 gives (1 + 2) + (1 + 1) = 5 bytes.
      // ChannelId adds nothing because it holds its default.
      int size = 0;
      if (Uid != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Uid);
      }
      if (Token != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Token);
      }
      if (ChannelId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ChannelId);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unexpected tags land here and are skipped, including a known field number arriving
            // with a different wire type, since such a tag does not match any case.
            input.SkipLastField();
            break;
          case 8: {
            Uid = input.ReadInt64();
            break;
          }
          case 16: {
            Token = input.ReadInt32();
            break;
          }
          case 24: {
            ChannelId = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 登录服务器返回 (8000): the game server list and the player's characters.
  /// The client parses each reply into a fresh instance, so the lists hold that reply alone.
  /// </summary>
  public sealed class MsgUserLoginRes : pb::IMessage {
    private static readonly pb::MessageParser<MsgUserLoginRes> _parser = new pb::MessageParser<MsgUserLoginRes>(() => new MsgUserLoginRes());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgUserLoginRes> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MsgUserLoginRes() {
    }

    /// <summary>Field number for the "servers" field.</summary>
    public const int ServersFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1, length-delimited; each server is a nested sMsgGameServerInfo message
    /// under its own tag 10.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgLoginClient.sMsgGameServerInfo> _repeated_servers_codec
        = pb::FieldCodec.ForMessage(10, global::MsgLoginClient.sMsgGameServerInfo.Parser);
    /// <summary>
    /// The list is readonly and has no setter, so callers change it in place, and AddEntriesFrom
    /// appends to whatever it already holds.
    /// </summary>
    private readonly pbc::RepeatedField<global::MsgLoginClient.sMsgGameServerInfo> servers_ = new pbc::RepeatedField<global::MsgLoginClient.sMsgGameServerInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::MsgLoginClient.sMsgGameServerInfo> Servers {
      get { return servers_; }
    }

    /// <summary>Unix seconds; compared with ShowTime and OpenTime.</summary>
    public const int ServerTimeFieldNumber = 2;
    /// <summary>
    /// Zero is omitted on the wire, so a reply without a clock and one whose clock is 0 parse the
    /// same.
    /// </summary>
    private int serverTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int ServerTime {
      get { return serverTime_; }
      set {
        serverTime_ = value;
      }
    }

    /// <summary>Field number for the "infos" field.</summary>
    public const int InfosFieldNumber = 3;
    private static readonly pb::FieldCodec<global::MsgLoginClient.sMsgHeadquarterInfo> _repeated_infos_codec
        = pb::FieldCodec.ForMessage(26, global::MsgLoginClient.sMsgHeadquarterInfo.Parser);
    private readonly pbc::RepeatedField<global::MsgLoginClient.sMsgHeadquarterInfo> infos_ = new pbc::RepeatedField<global::MsgLoginClient.sMsgHeadquarterInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::MsgLoginClient.sMsgHeadquarterInfo> Infos {
      get { return infos_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Servers (field 1) go first, then ServerTime (tag 16, field 2 varint), then infos (tag 26,
      // field 3 length-delimited), matching field-number order. An empty list writes nothing.
      servers_.WriteTo(output, _repeated_servers_codec);
      if (ServerTime != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ServerTime);
      }
      infos_.WriteTo(output, _repeated_infos_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      // Per element, the codec counts one tag byte, a varint length prefix and the nested
      // message's own CalculateSize result.
      size += servers_.CalculateSize(_repeated_servers_codec);
      if (ServerTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ServerTime);
      }
      size += infos_.CalculateSize(_repeated_infos_codec);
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
          case 10: {
            // A server list split across several runs of tag 10, even interleaved with other
            // fields, is joined in arrival order.
            servers_.AddEntriesFrom(input, _repeated_servers_codec);
            break;
          }
          case 16: {
            ServerTime = input.ReadInt32();
            break;
          }
          // Each tag 26 adds one sMsgHeadquarterInfo, so duplicates sent by the server appear as
          // duplicate list entries.
          case 26: {
            infos_.AddEntriesFrom(input, _repeated_infos_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 游戏服务器信息
  /// </summary>
  public sealed class sMsgGameServerInfo : pb::IMessage {
    /// <summary>
    /// The nested codecs above call this parser once per list element, so each server entry is its
    /// own instance.
    /// </summary>
    private static readonly pb::MessageParser<sMsgGameServerInfo> _parser = new pb::MessageParser<sMsgGameServerInfo>(() => new sMsgGameServerInfo());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<sMsgGameServerInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sMsgGameServerInfo() {
    }

    /// <summary>Field number for the "no" field.</summary>
    public const int NoFieldNumber = 1;
    private int no_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int No {
      get { return no_; }
      set {
        no_ = value;
      }
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 2;
    private string name_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Name {
      get { return name_; }
      set {
        // Null is rejected with ArgumentNullException; the empty string stands for "no name" and
        // is not written.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "addr" field.</summary>
    public const int AddrFieldNumber = 3;
    private string addr_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Addr {
      get { return addr_; }
      set {
        // The address is kept exactly as received, with no parsing or validation; empty means
        // absent and is omitted by WriteTo.
        addr_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "port" field.</summary>
    public const int PortFieldNumber = 4;
    private int port_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Port {
      get { return port_; }
      set {
        port_ = value;
      }
    }

    /// <summary>1 = open; the first such server is joined automatically (Login.cs).</summary>
    public const int ServiceStatusFieldNumber = 5;
    private int serviceStatus_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int ServiceStatus {
      get { return serviceStatus_; }
      set {
        serviceStatus_ = value;
      }
    }

    /// <summary>Colour index 0..3 in the server list (ServerPanel.cs).</summary>
    public const int ServerStatusFieldNumber = 6;
    private int serverStatus_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int ServerStatus {
      get { return serverStatus_; }
      set {
        serverStatus_ = value;
      }
    }

    /// <summary>Field number for the "is_recommend" field.</summary>
    public const int IsRecommendFieldNumber = 7;
    private bool isRecommend_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsRecommend {
      get { return isRecommend_; }
      set {
        isRecommend_ = value;
      }
    }

    /// <summary>Field number for the "show_time" field.</summary>
    public const int ShowTimeFieldNumber = 8;
    private int showTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int ShowTime {
      get { return showTime_; }
      set {
        showTime_ = value;
      }
    }

    /// <summary>Field number for the "open_time" field.</summary>
    public const int OpenTimeFieldNumber = 9;
    private int openTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int OpenTime {
      get { return openTime_; }
      set {
        openTime_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Most tags step by 8 per field because each is the next field number shifted by three with
      // wire type 0. Name (18) and Addr (26) are the exceptions, carrying wire type 2 for strings.
      if (No != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(No);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Name);
      }
      if (Addr.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Addr);
      }
      if (Port != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Port);
      }
      if (ServiceStatus != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(ServiceStatus);
      }
      if (ServerStatus != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(ServerStatus);
      }
      if (IsRecommend != false) {
        output.WriteRawTag(56);
        output.WriteBool(IsRecommend);
      }
      if (ShowTime != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(ShowTime);
      }
      if (OpenTime != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(OpenTime);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (No != 0) {
        // Each tag fits in one byte, since field numbers 1 to 9 are all below 16.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(No);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (Addr.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Addr);
      }
      if (Port != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Port);
      }
      if (ServiceStatus != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ServiceStatus);
      }
      if (ServerStatus != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ServerStatus);
      }
      // True is encoded as the single byte 1, so the cost is a fixed tag byte plus one; false is
      // omitted and costs nothing.
      if (IsRecommend != false) {
        size += 1 + 1;
      }
      if (ShowTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ShowTime);
      }
      if (OpenTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(OpenTime);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Inside a list, this runs on the input limited to one element's length prefix, so the loop
      // stops at that element's end. Fields absent from its bytes keep their defaults.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            No = input.ReadInt32();
            break;
          }
          case 18: {
            Name = input.ReadString();
            break;
          }
          case 26: {
            Addr = input.ReadString();
            break;
          }
          case 32: {
            Port = input.ReadInt32();
            break;
          }
          case 40: {
            ServiceStatus = input.ReadInt32();
            break;
          }
          case 48: {
            ServerStatus = input.ReadInt32();
            break;
          }
          case 56: {
            // Any nonzero varint reads as true.
            IsRecommend = input.ReadBool();
            break;
          }
          case 64: {
            ShowTime = input.ReadInt32();
            break;
          }
          case 72: {
            // OpenTime and ShowTime are read as plain int32 values; a missing field leaves them at
            // 0.
            OpenTime = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 角色所在服务器 (one entry per game server the user has a character on).
  /// </summary>
  public sealed class sMsgHeadquarterInfo : pb::IMessage {
    /// <summary>
    /// Parsing one entry reads only its own bounded bytes, so the entries in the reply's Infos list
    /// are independent.
    /// </summary>
    private static readonly pb::MessageParser<sMsgHeadquarterInfo> _parser = new pb::MessageParser<sMsgHeadquarterInfo>(() => new sMsgHeadquarterInfo());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<sMsgHeadquarterInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sMsgHeadquarterInfo() {
    }

    /// <summary>Field number for the "game_srv_no" field.</summary>
    public const int GameSrvNoFieldNumber = 1;
    private int gameSrvNo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int GameSrvNo {
      get { return gameSrvNo_; }
      set {
        gameSrvNo_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Only GameSrvNo is carried. A server number of 0 is omitted and reads back as 0, so it
      // cannot be told apart from an entry with no number.
      if (GameSrvNo != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(GameSrvNo);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (GameSrvNo != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GameSrvNo);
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
            // Duplicate tags overwrite each other, so the last GameSrvNo on the wire wins.
            GameSrvNo = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
}
