/*
 * Protocol Buffers messages for the account and device sign-in exchange: two requests carrying
 * strings and two responses carrying a uid and a token. Each class pairs a static parser with
 * properties numbered as protobuf fields. WriteTo and CalculateSize skip default values and must
 * agree byte for byte, since the library sizes buffers by CalculateSize before writing. MergeFrom
 * reads tags until the input ends and assigns the fields it knows. Fields absent from the input
 * keep their current values.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace MsgAccountClient {
  /// <summary>
  /// 账号密码认证 (9000). Sent in test mode with the typed-in credentials.
  /// </summary>
  public sealed class MsgAccountAuthReq : pb::IMessage {
    /// <summary>
    /// The factory gives each parse a fresh instance that MergeFrom then fills.
    /// </summary>
    private static readonly pb::MessageParser<MsgAccountAuthReq> _parser = new pb::MessageParser<MsgAccountAuthReq>(() => new MsgAccountAuthReq());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgAccountAuthReq> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MsgAccountAuthReq() {
    }

    /// <summary>Field number for the "account_uid" field.</summary>
    public const int AccountUidFieldNumber = 1;
    private string accountUid_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string AccountUid {
      get { return accountUid_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so the string fields are never null
        // and "" is their unset value.
        accountUid_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "account_pwd" field.</summary>
    public const int AccountPwdFieldNumber = 2;
    private string accountPwd_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string AccountPwd {
      get { return accountPwd_; }
      set {
        accountPwd_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // An empty string is not written, so an empty uid and an unset one encode the same.
      if (AccountUid.Length != 0) {
        // The tag byte is (field number << 3) | wire type: field 1, length-delimited (2), gives
        // 10.
        output.WriteRawTag(10);
        output.WriteString(AccountUid);
      }
      if (AccountPwd.Length != 0) {
        // Field 2, length-delimited: (2 << 3) | 2 = 18.
        output.WriteRawTag(18);
        output.WriteString(AccountPwd);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (AccountUid.Length != 0) {
        // One tag byte plus the length varint plus the UTF-8 bytes: "abc" counts 1 + 1 + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AccountUid);
      }
      if (AccountPwd.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AccountPwd);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are skipped and not kept, so writing the message again drops them.
            input.SkipLastField();
            break;
          case 10: {
            // If a field appears more than once, the last value read wins.
            AccountUid = input.ReadString();
            break;
          }
          case 18: {
            AccountPwd = input.ReadString();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 账号认证返回 (9001 / 9002). Uid is signed; the client converts it with
  /// Convert.ToUInt64, which throws on a negative value.
  /// </summary>
  public sealed class MsgAccountAuthRes : pb::IMessage {
    private static readonly pb::MessageParser<MsgAccountAuthRes> _parser = new pb::MessageParser<MsgAccountAuthRes>(() => new MsgAccountAuthRes());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgAccountAuthRes> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MsgAccountAuthRes() {
    }

    /// <summary>Field number for the "uid" field.</summary>
    public const int UidFieldNumber = 1;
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
    private int token_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Token {
      get { return token_; }
      set {
        token_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Uid != 0L) {
        // Field 1 with varint wire type (0): (1 << 3) | 0 = 8.
        output.WriteRawTag(8);
        // A negative int64 is encoded sign-extended and takes 10 bytes on the wire.
        output.WriteInt64(Uid);
      }
      if (Token != 0) {
        // Field 2 with varint wire type: (2 << 3) | 0 = 16.
        output.WriteRawTag(16);
        output.WriteInt32(Token);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Uid != 0L) {
        // Uid 300 takes a 2-byte varint, so with Token 0 the total is 1 + 2 = 3.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Uid);
      }
      if (Token != 0) {
        // A negative Token is also sign-extended to 64 bits, so it counts 1 + 10 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Token);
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
            Uid = input.ReadInt64();
            break;
          }
          case 16: {
            Token = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 设备号认证 (9003). StrDevice is SystemInfo.deviceUniqueIdentifier.
  /// </summary>
  public sealed class MsgDeviceAuthReq : pb::IMessage {
    private static readonly pb::MessageParser<MsgDeviceAuthReq> _parser = new pb::MessageParser<MsgDeviceAuthReq>(() => new MsgDeviceAuthReq());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgDeviceAuthReq> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MsgDeviceAuthReq() {
    }

    /// <summary>Field number for the "str_device" field.</summary>
    public const int StrDeviceFieldNumber = 1;
    private string strDevice_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string StrDevice {
      get { return strDevice_; }
      set {
        strDevice_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (StrDevice.Length != 0) {
        // Field 1, length-delimited, as with AccountUid in the account request.
        output.WriteRawTag(10);
        output.WriteString(StrDevice);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (StrDevice.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(StrDevice);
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
          case 10: {
            // A missing str_device leaves StrDevice as it was, "" on a fresh instance.
            StrDevice = input.ReadString();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 设备号认证返回 (9003). Same layout as MsgAccountAuthRes.
  /// </summary>
  public sealed class MsgDeviceAuthRes : pb::IMessage {
    private static readonly pb::MessageParser<MsgDeviceAuthRes> _parser = new pb::MessageParser<MsgDeviceAuthRes>(() => new MsgDeviceAuthRes());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgDeviceAuthRes> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MsgDeviceAuthRes() {
    }

    /// <summary>Field number for the "uid" field.</summary>
    public const int UidFieldNumber = 1;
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
    private int token_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Token {
      get { return token_; }
      set {
        token_ = value;
      }
    }

    /// <summary>
    /// Tags and field types match MsgAccountAuthRes, so the bytes of one response parse as the
    /// other.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Uid != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Uid);
      }
      if (Token != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Token);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Uid != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Uid);
      }
      if (Token != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Token);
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
            // A uid beyond the int64 range cannot arrive here: ReadInt64 reinterprets the 64-bit
            // varint as signed.
            Uid = input.ReadInt64();
            break;
          }
          case 16: {
            Token = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
}
