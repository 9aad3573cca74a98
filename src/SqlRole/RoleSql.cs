/*
 * Defines nine protocol buffer message classes whose data is int32 fields, plus repeated nested
 * messages or repeated ints in sBuildMaterial, sHero and sTruck. Each class works the same way.
 * CalculateSize predicts the encoded byte count. WriteTo emits every non-zero field as a wire tag
 * and a varint, in field-number order. MergeFrom reads tags until the input ends and sends each
 * one to its field. A class's static Parser makes an empty instance and fills it through
 * MergeFrom, and the containers use the Parser of their element types to decode nested entries.
 * The only static state is each class's read-only parser and codecs; all message data lives in
 * instance fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using scg = global::System.Collections.Generic;
namespace SqlRole {

  #region Messages
  public sealed partial class sWorker : pb::IMessage {
    /// <summary>
    /// Parser.ParseFrom calls this factory for a new instance and then runs MergeFrom on it, so
    /// each parse starts from all fields at zero.
    /// </summary>
    private static readonly pb::MessageParser<sWorker> _parser = new pb::MessageParser<sWorker>(() => new sWorker());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<sWorker> Parser { get { return _parser; } }

    /// <summary>
    /// Any int32 is accepted without checks. The value 0 also means "absent": WriteTo and
    /// CalculateSize skip zero fields, so a reader cannot tell an explicit 0 from a field that was
    /// never sent.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    /// <summary>
    /// The literal tags in WriteTo and MergeFrom come from these numbers as field &lt;&lt; 3 | wire
    /// type (field 1 varint gives 8, field 5 gives 40). They are written out as constants, so
    /// renumbering a field also means editing those literals.
    /// </summary>
    public const int TypeFieldNumber = 1;
    private int type_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Action {
      get { return action_; }
      set {
        action_ = value;
      }
    }

    public const int ActionFieldNumber = 2;
    private int action_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TargetId {
      get { return targetId_; }
      set {
        targetId_ = value;
      }
    }

    public const int TargetIdFieldNumber = 3;
    private int targetId_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int BegTime {
      get { return begTime_; }
      set {
        begTime_ = value;
      }
    }

    public const int BegTimeFieldNumber = 4;
    private int begTime_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EndTime {
      get { return endTime_; }
      set {
        endTime_ = value;
      }
    }

    public const int EndTimeFieldNumber = 5;
    private int endTime_;

    /// <summary>
    /// Fields go out in ascending field number, each only when non-zero, as a one-byte tag and then
    /// a varint. For example, Type = 3 and TargetId = 300 with the rest 0 writes 8, 3, 24, 0xAC,
    /// 0x02, because 300 needs two varint bytes. An all-zero message writes nothing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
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
    /// This must match WriteTo exactly, because the library sizes output buffers and nested length
    /// prefixes from it. Each present field costs one tag byte (every tag here is below 128) plus
    /// its varint length. For the WriteTo example this gives (1 + 1) + (1 + 2) = 5. A negative
    /// int32 is sign-extended to ten varint bytes, so Type = -1 alone costs 11.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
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
    /// This merges into the current values and does not reset them. A field missing from the input
    /// keeps its old value, and a field seen twice keeps the last value read. ReadTag returns 0 at
    /// the end of the input or of a nested message's limit, and that ends the loop.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Unknown tags are skipped and their bytes are not stored, so serializing again drops
          // them. This includes a known field number sent with another wire type, such as 10 for
          // field 1.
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

  public sealed partial class sBuildMaterial : pb::IMessage {
    private static readonly pb::MessageParser<sBuildMaterial> _parser = new pb::MessageParser<sBuildMaterial>(() => new sBuildMaterial());
    /// <summary>
    /// Each material is written as tag 26 (field 3, wire type 2), then its length, then its own
    /// encoding. Decoding each entry is handed to sResource.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::SqlRole.sResource> _repeated_materials_codec
        = pb::FieldCodec.ForMessage(26, global::SqlRole.sResource.Parser);
    /// <summary>
    /// The list is created with the object and is read-only, so Materials is never null. Callers
    /// edit it in place, since there is no setter to replace it.
    /// </summary>
    private readonly pbc::RepeatedField<global::SqlRole.sResource> materials_ = new pbc::RepeatedField<global::SqlRole.sResource>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<sBuildMaterial> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int IdFieldNumber = 1;
    private int id_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Time {
      get { return time_; }
      set {
        time_ = value;
      }
    }

    public const int TimeFieldNumber = 2;
    private int time_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::SqlRole.sResource> Materials {
      get { return materials_; }
    }

    public const int MaterialsFieldNumber = 3;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (Time != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Time);
      }
      // Repeated entries come after the scalars to keep field order. An empty list writes nothing,
      // not even its tag.
      materials_.WriteTo(output, _repeated_materials_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Time != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Time);
      }
      // For each element, the codec adds the tag byte, the length prefix and that element's own
      // CalculateSize.
      size += materials_.CalculateSize(_repeated_materials_codec);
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
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            Time = input.ReadInt32();
            break;
          }
          case 26: {
            // One element is added for each tag 26 in the input, so entries pile up over repeated
            // MergeFrom calls instead of replacing the list.
            materials_.AddEntriesFrom(input, _repeated_materials_codec);
            break;
          }
        }
      }
    }

  }

  public sealed partial class sResourceExpedite : pb::IMessage {
    /// <summary>
    /// Uses the same layout of five varint fields as sWorker: field numbers 1 to 5 map to tags 8,
    /// 16, 24, 32 and 40.
    /// </summary>
    private static readonly pb::MessageParser<sResourceExpedite> _parser = new pb::MessageParser<sResourceExpedite>(() => new sResourceExpedite());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<sResourceExpedite> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int IdFieldNumber = 1;
    private int id_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Durable {
      get { return durable_; }
      set {
        durable_ = value;
      }
    }

    public const int DurableFieldNumber = 2;
    private int durable_;

    /// <summary>
    /// The value is stored as given. Nothing here limits it to a range or rejects negatives.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Percent {
      get { return percent_; }
      set {
        percent_ = value;
      }
    }

    public const int PercentFieldNumber = 3;
    private int percent_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Times {
      get { return times_; }
      set {
        times_ = value;
      }
    }

    public const int TimesFieldNumber = 4;
    private int times_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TimeSce {
      get { return timeSce_; }
      set {
        timeSce_ = value;
      }
    }

    public const int TimeSceFieldNumber = 5;
    private int timeSce_;

    /// <summary>
    /// For example, Id = 5 and Percent = 50 with the others 0 writes 8, 5, 24, 50, and
    /// CalculateSize returns 4 for it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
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
      if (Times != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Times);
      }
      if (TimeSce != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(TimeSce);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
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
      if (Times != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Times);
      }
      if (TimeSce != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TimeSce);
      }
      return size;
    }

    /// <summary>
    /// The order of fields in the input does not matter: tag 40 arriving before tag 8 still sets
    /// both fields.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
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
          case 32: {
            Times = input.ReadInt32();
            break;
          }
          case 40: {
            TimeSce = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  public sealed partial class sHeroSkill : pb::IMessage {
    /// <summary>
    /// Has two varint fields. It is also the element type of sHero.Skills, where each instance sits
    /// under tag 50.
    /// </summary>
    private static readonly pb::MessageParser<sHeroSkill> _parser = new pb::MessageParser<sHeroSkill>(() => new sHeroSkill());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<sHeroSkill> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    public const int TypeFieldNumber = 1;
    private int type_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    public const int LevelFieldNumber = 2;
    private int level_;

    /// <summary>
    /// Type = 2 with Level = 0 writes only 8, 2. Nested in sHero, an all-zero skill still shows up
    /// as 50, 0: a tag with a zero length, since list elements are always written.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Type != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Type);
      }
      if (Level != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Level);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
      }
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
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
            Type = input.ReadInt32();
            break;
          }
          case 16: {
            Level = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  public sealed partial class sHero : pb::IMessage {
    private static readonly pb::MessageParser<sHero> _parser = new pb::MessageParser<sHero>(() => new sHero());
    /// <summary>
    /// Tag 50 is field 6 with wire type 2, so each skill becomes its own length-delimited entry.
    /// </summary>
    private static readonly pb::FieldCodec<global::SqlRole.sHeroSkill> _repeated_skills_codec
        = pb::FieldCodec.ForMessage(50, global::SqlRole.sHeroSkill.Parser);
    /// <summary>
    /// This list is read-only and never null, so skills are added or removed through Skills in
    /// place.
    /// </summary>
    private readonly pbc::RepeatedField<global::SqlRole.sHeroSkill> skills_ = new pbc::RepeatedField<global::SqlRole.sHeroSkill>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<sHero> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    public const int TypeFieldNumber = 1;
    private int type_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    public const int LevelFieldNumber = 2;
    private int level_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Exp {
      get { return exp_; }
      set {
        exp_ = value;
      }
    }

    public const int ExpFieldNumber = 3;
    private int exp_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    public const int StatusFieldNumber = 4;
    private int status_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TargetId {
      get { return targetId_; }
      set {
        targetId_ = value;
      }
    }

    public const int TargetIdFieldNumber = 5;
    private int targetId_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::SqlRole.sHeroSkill> Skills {
      get { return skills_; }
    }

    public const int SkillsFieldNumber = 6;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Type != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Type);
      }
      if (Level != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Level);
      }
      if (Exp != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Exp);
      }
      if (Status != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Status);
      }
      if (TargetId != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(TargetId);
      }
      // Skills go last to keep ascending field order. An empty list adds no bytes.
      skills_.WriteTo(output, _repeated_skills_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
      }
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
      }
      if (Exp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Exp);
      }
      if (Status != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Status);
      }
      if (TargetId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetId);
      }
      // For example, one skill with Type 1 and Level 3 has a body of 4 bytes. Inside the hero it
      // costs 1 tag byte + 1 length byte + 4 = 6.
      size += skills_.CalculateSize(_repeated_skills_codec);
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
            Type = input.ReadInt32();
            break;
          }
          case 16: {
            Level = input.ReadInt32();
            break;
          }
          case 24: {
            Exp = input.ReadInt32();
            break;
          }
          case 32: {
            Status = input.ReadInt32();
            break;
          }
          case 40: {
            TargetId = input.ReadInt32();
            break;
          }
          case 50: {
            // Each tag 50 appends one decoded skill. Skills already in the list stay, so parsing
            // into a reused instance keeps earlier entries.
            skills_.AddEntriesFrom(input, _repeated_skills_codec);
            break;
          }
        }
      }
    }

  }

  public sealed partial class sSoldier : pb::IMessage {
    /// <summary>
    /// Also used as the element type of sTruck.Soldiers, nested under tag 34.
    /// </summary>
    private static readonly pb::MessageParser<sSoldier> _parser = new pb::MessageParser<sSoldier>(() => new sSoldier());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<sSoldier> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CfgId {
      get { return cfgId_; }
      set {
        cfgId_ = value;
      }
    }

    public const int CfgIdFieldNumber = 1;
    private int cfgId_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    public const int CountFieldNumber = 2;
    private int count_;

    /// <summary>
    /// When both CfgId and Count are 0 the body is empty. As a list element it still takes a tag
    /// byte and a zero length byte.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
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

  public sealed partial class sSoldierTrain : pb::IMessage {
    /// <summary>
    /// Follows the same layout of five varint fields as sWorker, with tags 8 to 40 for field
    /// numbers 1 to 5.
    /// </summary>
    private static readonly pb::MessageParser<sSoldierTrain> _parser = new pb::MessageParser<sSoldierTrain>(() => new sSoldierTrain());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<sSoldierTrain> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int BuildType {
      get { return buildType_; }
      set {
        buildType_ = value;
      }
    }

    public const int BuildTypeFieldNumber = 1;
    private int buildType_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CfgId {
      get { return cfgId_; }
      set {
        cfgId_ = value;
      }
    }

    public const int CfgIdFieldNumber = 2;
    private int cfgId_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    public const int CountFieldNumber = 3;
    private int count_;

    /// <summary>
    /// Nothing here ties BegTime to EndTime. Either can be the larger, and a zero value is simply
    /// left out of the output.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int BegTime {
      get { return begTime_; }
      set {
        begTime_ = value;
      }
    }

    public const int BegTimeFieldNumber = 4;
    private int begTime_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EndTime {
      get { return endTime_; }
      set {
        endTime_ = value;
      }
    }

    public const int EndTimeFieldNumber = 5;
    private int endTime_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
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

  public sealed partial class sTruck : pb::IMessage {
    private static readonly pb::MessageParser<sTruck> _parser = new pb::MessageParser<sTruck>(() => new sTruck());
    /// <summary>
    /// Tag 34 is field 4 with wire type 2, giving one length-delimited entry per soldier, decoded
    /// through sSoldier.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::SqlRole.sSoldier> _repeated_soldiers_codec
        = pb::FieldCodec.ForMessage(34, global::SqlRole.sSoldier.Parser);
    /// <summary>
    /// The codec is built with the packed tag 42 (field 5 &lt;&lt; 3 | wire type 2), so WriteTo
    /// emits all heroes as one length-prefixed run rather than one tag per value. Example: heroes
    /// {3, 7} are written as 42, 2, 3, 7.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_heros_codec
        = pb::FieldCodec.ForInt32(42);
    /// <summary>
    /// Tag 50 is field 6 with wire type 2, so items are written packed. The unpacked form, tag 48,
    /// is accepted only when reading.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_items_codec
        = pb::FieldCodec.ForInt32(50);
    /// <summary>
    /// All three lists are read-only and created with the object, so their properties never return
    /// null and are changed in place.
    /// </summary>
    private readonly pbc::RepeatedField<global::SqlRole.sSoldier> soldiers_ = new pbc::RepeatedField<global::SqlRole.sSoldier>();
    private readonly pbc::RepeatedField<int> heros_ = new pbc::RepeatedField<int>();
    private readonly pbc::RepeatedField<int> items_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<sTruck> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    public const int TypeFieldNumber = 1;
    private int type_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Durable {
      get { return durable_; }
      set {
        durable_ = value;
      }
    }

    public const int DurableFieldNumber = 2;
    private int durable_;

    /// <summary>
    /// Stored separately from Heros. Nothing here keeps it equal to the number of entries in Heros.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int HeroCount {
      get { return heroCount_; }
      set {
        heroCount_ = value;
      }
    }

    public const int HeroCountFieldNumber = 3;
    private int heroCount_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::SqlRole.sSoldier> Soldiers {
      get { return soldiers_; }
    }

    public const int SoldiersFieldNumber = 4;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> Heros {
      get { return heros_; }
    }

    public const int HerosFieldNumber = 5;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> Items {
      get { return items_; }
    }

    public const int ItemsFieldNumber = 6;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Type != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Type);
      }
      if (Durable != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Durable);
      }
      if (HeroCount != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(HeroCount);
      }
      // Written in field order 4, 5, 6. An empty packed list writes no tag and no length.
      soldiers_.WriteTo(output, _repeated_soldiers_codec);
      heros_.WriteTo(output, _repeated_heros_codec);
      items_.WriteTo(output, _repeated_items_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
      }
      if (Durable != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Durable);
      }
      if (HeroCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(HeroCount);
      }
      size += soldiers_.CalculateSize(_repeated_soldiers_codec);
      // A packed list costs one tag byte, a length varint and the summed varint sizes. For
      // example, Heros {3, 7} gives 1 + 1 + 2 = 4, and Items {200} gives 1 + 1 + 2 = 4 because 200
      // needs two varint bytes.
      size += heros_.CalculateSize(_repeated_heros_codec);
      size += items_.CalculateSize(_repeated_items_codec);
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
            Type = input.ReadInt32();
            break;
          }
          case 16: {
            Durable = input.ReadInt32();
            break;
          }
          case 24: {
            HeroCount = input.ReadInt32();
            break;
          }
          case 34: {
            soldiers_.AddEntriesFrom(input, _repeated_soldiers_codec);
            break;
          }
          // Both encodings are read for heroes: tag 42 carries a packed run and tag 40 (field 5,
          // wire type 0) carries one value. In both cases the values are appended to what is
          // already there.
          case 42:
          case 40: {
            heros_.AddEntriesFrom(input, _repeated_heros_codec);
            break;
          }
          // The same two-way handling applies to items: 50 is the packed run and 48 a single
          // varint value.
          case 50:
          case 48: {
            items_.AddEntriesFrom(input, _repeated_items_codec);
            break;
          }
        }
      }
    }

  }

  public sealed partial class sTask : pb::IMessage {
    /// <summary>
    /// Has three varint fields with tags 8, 16 and 24.
    /// </summary>
    private static readonly pb::MessageParser<sTask> _parser = new pb::MessageParser<sTask>(() => new sTask());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<sTask> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CfgId {
      get { return cfgId_; }
      set {
        cfgId_ = value;
      }
    }

    public const int CfgIdFieldNumber = 1;
    private int cfgId_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Value {
      get { return value_; }
      set {
        value_ = value;
      }
    }

    public const int ValueFieldNumber = 2;
    private int value_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    public const int StatusFieldNumber = 3;
    private int status_;

    /// <summary>
    /// For example, CfgId = 1001 and Status = 1 with Value = 0 writes 8, 0xE9, 0x07, 24, 1. Here
    /// 1001 = 7 × 128 + 105 splits into two varint bytes, and CalculateSize returns 5.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (CfgId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(CfgId);
      }
      if (Value != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Value);
      }
      if (Status != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Status);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (CfgId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CfgId);
      }
      if (Value != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Value);
      }
      if (Status != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Status);
      }
      return size;
    }

    /// <summary>
    /// Value is read as a signed int32, so a negative value written as ten varint bytes reads back
    /// unchanged. As in the other classes, a repeated tag keeps the last value read.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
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
            Value = input.ReadInt32();
            break;
          }
          case 24: {
            Status = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
