/*
 * Holds the wire form of city records: integer points, workers, building materials, resource
 * boosts, soldiers and soldier training, plus two types with no fields. Each type with fields
 * stores plain ints, and sBuildMaterial also holds a repeated list of sResource. WriteTo emits
 * every nonzero int as a one-byte protobuf tag followed by a varint, in field-number order.
 * CalculateSize counts exactly those bytes. MergeFrom reads tags until the input ends, sets the
 * matching field and discards any tag it does not know, and a static parser per type creates a
 * fresh instance for each parse.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace MsgGameClient {
  /// <summary>
  /// 整数坐标
  /// </summary>
  public sealed class sPointInt : pb::IMessage {
    /// <summary>
    /// The parser is static and shared by all callers, but its factory builds a new sPointInt for
    /// every parse, so parsed points never share state.
    /// </summary>
    private static readonly pb::MessageParser<sPointInt> _parser = new pb::MessageParser<sPointInt>(() => new sPointInt());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<sPointInt> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sPointInt() {
    }

    /// <summary>Field number for the "x" field.</summary>
    public const int XFieldNumber = 1;
    /// <summary>
    /// Zero is the proto3 default and is never put on the wire, so a coordinate of 0 and a
    /// coordinate that was never sent look the same to a reader.
    /// </summary>
    private int x_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int X {
      get { return x_; }
      set {
        x_ = value;
      }
    }

    /// <summary>Field number for the "y" field.</summary>
    public const int YFieldNumber = 2;
    private int y_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Y {
      get { return y_; }
      set {
        y_ = value;
      }
    }

    /// <summary>
    /// Each tag byte is (field number &lt;&lt; 3) | 0, where 0 is the varint wire type: 8 is field
    /// 1 (x) and 16 is field 2 (y). A point at (0,0) writes no bytes at all.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (X != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(X);
      }
      if (Y != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Y);
      }
    }

    /// <summary>
    /// Must agree byte for byte with WriteTo, because callers that length-prefix the message take
    /// the length from here. For example, X = 300 needs a two-byte varint, so its size is 1 + 2 =
    /// 3. ComputeInt32Size encodes a negative value such as -1 as ten bytes, so that field costs
    /// 11.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (X != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(X);
      }
      if (Y != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Y);
      }
      return size;
    }

    /// <summary>
    /// ReadTag returns 0 at the end of input, which ends the loop. Fields are merged, not reset: a
    /// field whose tag is absent keeps its earlier value, and if a tag appears twice the last value
    /// wins.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // A tag this type does not know is consumed and discarded, so parsing carries on with
          // the next field and that field is not kept for re-serialising.
          default:
            input.SkipLastField();
            break;
          case 8: {
            X = input.ReadInt32();
            break;
          }
          case 16: {
            Y = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 工人信息. Same layout as SqlRole.sWorker.
  /// </summary>
  public sealed class sWorker : pb::IMessage {
    /// <summary>
    /// A new sWorker is created per parse through this shared parser.
    /// </summary>
    private static readonly pb::MessageParser<sWorker> _parser = new pb::MessageParser<sWorker>(() => new sWorker());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<sWorker> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sWorker() {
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

    /// <summary>0 idle, 1 building upgrade, 2 transport.</summary>
    public const int ActionFieldNumber = 2;
    /// <summary>
    /// Action is written only when nonzero, so by the summary's scheme an idle worker (0) sends no
    /// action field, and a fresh reader that receives none reports 0.
    /// </summary>
    private int action_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Action {
      get { return action_; }
      set {
        action_ = value;
      }
    }

    /// <summary>Field number for the "target_id" field.</summary>
    public const int TargetIdFieldNumber = 3;
    private int targetId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int TargetId {
      get { return targetId_; }
      set {
        targetId_ = value;
      }
    }

    /// <summary>Field number for the "beg_time" field.</summary>
    public const int BegTimeFieldNumber = 4;
    /// <summary>
    /// BegTime and EndTime are independent ints. Nothing in this type checks that EndTime follows
    /// BegTime, and it places no range on either.
    /// </summary>
    private int begTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int BegTime {
      get { return begTime_; }
      set {
        begTime_ = value;
      }
    }

    /// <summary>Field number for the "end_time" field.</summary>
    public const int EndTimeFieldNumber = 5;
    private int endTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int EndTime {
      get { return endTime_; }
      set {
        endTime_ = value;
      }
    }

    /// <summary>
    /// Up to five varints with tags 8, 16, 24, 32 and 40, which are fields 1 to 5, each skipped
    /// when zero. A worker with every field zero serialises to zero bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Type != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Type);
      }
      if (Action != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Action);
      }
      if (TargetId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(TargetId);
      }
      if (BegTime != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(BegTime);
      }
      if (EndTime != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(EndTime);
      }
    }

    /// <summary>
    /// Each nonzero field costs one tag byte plus the length of its varint. Example: Type 2, Action
    /// 1, TargetId 1001 and both times 0 gives (1+1) + (1+1) + (1+2) = 7 bytes, since 1001 is above
    /// 127 and needs two varint bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
      }
      if (Action != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Action);
      }
      if (TargetId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetId);
      }
      if (BegTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BegTime);
      }
      if (EndTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(EndTime);
      }
      return size;
    }

    /// <summary>
    /// Tags 8 to 40 map to fields 1 to 5 in order. Any other tag is skipped, and merging into an
    /// existing worker keeps the values of any fields that are absent.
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
            Action = input.ReadInt32();
            break;
          }
          case 24: {
            TargetId = input.ReadInt32();
            break;
          }
          case 32: {
            BegTime = input.ReadInt32();
            break;
          }
          case 40: {
            EndTime = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 建筑填充材料. Same layout as SqlRole.sBuildMaterial.
  /// </summary>
  public sealed class sBuildMaterial : pb::IMessage {
    private static readonly pb::MessageParser<sBuildMaterial> _parser = new pb::MessageParser<sBuildMaterial>(() => new sBuildMaterial());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<sBuildMaterial> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sBuildMaterial() {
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

    /// <summary>Field number for the "time" field.</summary>
    public const int TimeFieldNumber = 2;
    private int time_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Time {
      get { return time_; }
      set {
        time_ = value;
      }
    }

    /// <summary>Field number for the "materials" field.</summary>
    public const int MaterialsFieldNumber = 3;
    /// <summary>
    /// Codec for the repeated field, built with tag 26 (field 3, wire type 2, length-delimited).
    /// Every element is written as its own tag, a length prefix and an sResource body. WriteTo,
    /// CalculateSize and MergeFrom all use this one codec, which keeps them consistent.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgGameClient.sResource> _repeated_materials_codec
        = pb::FieldCodec.ForMessage(26, global::MsgGameClient.sResource.Parser);
    /// <summary>
    /// The list is created once and has no setter, so it is never null. Callers add to it or clear
    /// it in place.
    /// </summary>
    private readonly pbc::RepeatedField<global::MsgGameClient.sResource> materials_ = new pbc::RepeatedField<global::MsgGameClient.sResource>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::MsgGameClient.sResource> Materials {
      get { return materials_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (Time != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Time);
      }
      // Writes one tagged, length-prefixed entry per element after the two scalars. An empty list
      // adds no bytes.
      materials_.WriteTo(output, _repeated_materials_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Time != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Time);
      }
      // The repeated size already includes, for every element, its tag byte, its length prefix and
      // its body.
      size += materials_.CalculateSize(_repeated_materials_codec);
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
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            Time = input.ReadInt32();
            break;
          }
          // AddEntriesFrom appends, so each tag-26 entry adds one material. Merging into an
          // instance whose list is already filled extends the list and does not replace it.
          case 26: {
            materials_.AddEntriesFrom(input, _repeated_materials_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 资源加速信息. Fields 1..3 of SqlRole.sResourceExpedite; 4 and 5 are not read
  /// by the client and are skipped.
  /// </summary>
  public sealed class sResourceExpedite : pb::IMessage {
    private static readonly pb::MessageParser<sResourceExpedite> _parser = new pb::MessageParser<sResourceExpedite>(() => new sResourceExpedite());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<sResourceExpedite> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sResourceExpedite() {
    }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 1;
    /// <summary>
    /// Zero ids are omitted on write like every other int here, so an id of 0 cannot be told apart
    /// from a missing one.
    /// </summary>
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "durable" field.</summary>
    public const int DurableFieldNumber = 2;
    private int durable_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Durable {
      get { return durable_; }
      set {
        durable_ = value;
      }
    }

    /// <summary>Field number for the "percent" field.</summary>
    public const int PercentFieldNumber = 3;
    /// <summary>
    /// Percent is a plain int. This type does not hold it to any range such as 0 to 100.
    /// </summary>
    private int percent_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Percent {
      get { return percent_; }
      set {
        percent_ = value;
      }
    }

    /// <summary>
    /// Writes id, durable and percent under tags 8, 16 and 24, and skips each one that is zero.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (Durable != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Durable);
      }
      if (Percent != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Percent);
      }
    }

    /// <summary>
    /// Example: Id 3, Durable 0, Percent 50 gives (1+1) + (1+1) = 4 bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Durable != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Durable);
      }
      if (Percent != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Percent);
      }
      return size;
    }

    /// <summary>
    /// Skipped tags are not stored, so writing a parsed instance back out emits only fields 1 to 3.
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
          case 16: {
            Durable = input.ReadInt32();
            break;
          }
          case 24: {
            Percent = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 士兵. Same layout as SqlRole.sSoldier.
  /// </summary>
  public sealed class sSoldier : pb::IMessage {
    private static readonly pb::MessageParser<sSoldier> _parser = new pb::MessageParser<sSoldier>(() => new sSoldier());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<sSoldier> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sSoldier() {
    }

    /// <summary>Field number for the "cfg_id" field.</summary>
    public const int CfgIdFieldNumber = 1;
    /// <summary>
    /// CfgId is field 1 here, but in sSoldierTrain field 1 is BuildType and CfgId is field 2, so
    /// the two types cannot be parsed as each other.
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
    /// Example: CfgId 5 with Count 0 writes only the two bytes 0x08 0x05. A receiver then reads
    /// Count as 0 or keeps its earlier value.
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
    /// Same one-tag-byte-plus-varint sum as WriteTo. A Count of 200 takes two varint bytes, so that
    /// field costs 3.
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
    /// Tag 8 sets CfgId and tag 16 sets Count. Any other tag is skipped.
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
  /// 士兵训练. Same layout as SqlRole.sSoldierTrain.
  /// </summary>
  public sealed class sSoldierTrain : pb::IMessage {
    private static readonly pb::MessageParser<sSoldierTrain> _parser = new pb::MessageParser<sSoldierTrain>(() => new sSoldierTrain());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<sSoldierTrain> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sSoldierTrain() {
    }

    /// <summary>Field number for the "build_type" field.</summary>
    public const int BuildTypeFieldNumber = 1;
    /// <summary>
    /// BuildType is the first of five int fields. Like the others, it is dropped from the wire when
    /// it is 0.
    /// </summary>
    private int buildType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int BuildType {
      get { return buildType_; }
      set {
        buildType_ = value;
      }
    }

    /// <summary>Field number for the "cfg_id" field.</summary>
    public const int CfgIdFieldNumber = 2;
    private int cfgId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CfgId {
      get { return cfgId_; }
      set {
        cfgId_ = value;
      }
    }

    /// <summary>Field number for the "count" field.</summary>
    public const int CountFieldNumber = 3;
    private int count_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    /// <summary>Field number for the "beg_time" field.</summary>
    public const int BegTimeFieldNumber = 4;
    private int begTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int BegTime {
      get { return begTime_; }
      set {
        begTime_ = value;
      }
    }

    /// <summary>Field number for the "end_time" field.</summary>
    public const int EndTimeFieldNumber = 5;
    private int endTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int EndTime {
      get { return endTime_; }
      set {
        endTime_ = value;
      }
    }

    /// <summary>
    /// Five fields are written in number order under tags 8, 16, 24, 32 and 40. A zero field,
    /// including a zero Count, is not written.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (BuildType != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(BuildType);
      }
      if (CfgId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(CfgId);
      }
      if (Count != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Count);
      }
      if (BegTime != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(BegTime);
      }
      if (EndTime != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(EndTime);
      }
    }

    /// <summary>
    /// Example: BuildType 1, CfgId 7, Count 100, BegTime 0, EndTime 0 gives (1+1) + (1+1) + (1+1) =
    /// 6 bytes, since 100 still fits in one varint byte.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (BuildType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BuildType);
      }
      if (CfgId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CfgId);
      }
      if (Count != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count);
      }
      if (BegTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BegTime);
      }
      if (EndTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(EndTime);
      }
      return size;
    }

    /// <summary>
    /// The merge loop matches WriteTo's tags one for one. A tag outside 8 to 40 is skipped.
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
            BuildType = input.ReadInt32();
            break;
          }
          case 16: {
            CfgId = input.ReadInt32();
            break;
          }
          case 24: {
            Count = input.ReadInt32();
            break;
          }
          case 32: {
            BegTime = input.ReadInt32();
            break;
          }
          case 40: {
            EndTime = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 士兵治疗. Layout unknown; empty, so every field is skipped.
  /// </summary>
  public sealed class sSoldierRecovery : pb::IMessage {
    private static readonly pb::MessageParser<sSoldierRecovery> _parser = new pb::MessageParser<sSoldierRecovery>(() => new sSoldierRecovery());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<sSoldierRecovery> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sSoldierRecovery() {
    }

    /// <summary>
    /// There are no fields to write, so every instance serialises to an empty byte sequence.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      return size;
    }

    /// <summary>
    /// Every tag falls to SkipLastField, so any well-formed input is consumed in full and leaves
    /// the instance as it was.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
        }
      }
    }
  }

  /// <summary>
  /// 士兵升级. Layout unknown; empty, so every field is skipped.
  /// </summary>
  public sealed class sSoldierUpgrade : pb::IMessage {
    private static readonly pb::MessageParser<sSoldierUpgrade> _parser = new pb::MessageParser<sSoldierUpgrade>(() => new sSoldierUpgrade());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<sSoldierUpgrade> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sSoldierUpgrade() {
    }

    /// <summary>
    /// This type writes nothing and has no state.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      return size;
    }

    /// <summary>
    /// With only a default branch, the loop consumes and discards all input fields, and
    /// CalculateSize stays 0 whatever was parsed.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
        }
      }
    }
  }
}
