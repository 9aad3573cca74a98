/*
 * Defines seven protobuf message classes that hold a role's data and convert it to and from the
 * protobuf wire format. Each class keeps its values in private fields behind properties, and its
 * three methods work as one contract. CalculateSize predicts the exact byte count that WriteTo
 * then emits, and MergeFrom reads the same tags back. Scalar fields are written only when they are
 * non-zero or non-empty. Repeated fields of nested message types go through static FieldCodec
 * instances that carry the field's tag and the nested type's parser. Instances come from a
 * constructor or from each class's static Parser, which creates a fresh object and fills it
 * through MergeFrom.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace SqlRole {
  /// <summary>
  /// Flat message of eleven scalar fields: two strings, one 64-bit integer and eight 32-bit
  /// integers, numbered 1 to 11. Every field number is at most 15, so every tag fits in a single
  /// byte. That is why each size term in CalculateSize adds exactly 1 for the tag.
  /// </summary>
  public sealed class Data1 : pb::IMessage {
    /// <summary>
    /// One parser is shared by every caller; its factory lambda gives each parse a new empty Data1,
    /// so parsed results never share state.
    /// </summary>
    private static readonly pb::MessageParser<Data1> _parser = new pb::MessageParser<Data1>(() => new Data1());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Data1> Parser { get { return _parser; } }

    public Data1() {
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 1;
    /// <summary>
    /// Starts as "" rather than null, so the Length checks in WriteTo and CalculateSize can run on
    /// a new instance without a null check.
    /// </summary>
    private string name_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Name {
      get { return name_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps the never-null invariant
        // that serialization relies on; an empty string is accepted and then simply left out of
        // the output.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "x" field.</summary>
    public const int XFieldNumber = 2;
    /// <summary>
    /// Defaults to 0, the same value WriteTo skips, so a freshly constructed Data1 serializes to
    /// zero bytes and parses back to an equal object.
    /// </summary>
    private int x_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int X {
      get { return x_; }
      set {
        x_ = value;
      }
    }

    /// <summary>Field number for the "y" field.</summary>
    public const int YFieldNumber = 3;
    private int y_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Y {
      get { return y_; }
      set {
        y_ = value;
      }
    }

    /// <summary>Field number for the "icon" field.</summary>
    public const int IconFieldNumber = 4;
    private int icon_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Icon {
      get { return icon_; }
      set {
        icon_ = value;
      }
    }

    /// <summary>Field number for the "level" field.</summary>
    public const int LevelFieldNumber = 5;
    private int level_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    /// <summary>Field number for the "guildName" field.</summary>
    public const int GuildNameFieldNumber = 6;
    private string guildName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GuildName {
      get { return guildName_; }
      set {
        guildName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "guildId" field.</summary>
    public const int GuildIdFieldNumber = 7;
    /// <summary>
    /// The only 64-bit field of Data1; it uses the int64 varint helpers rather than the int32 ones
    /// used by the other numeric fields.
    /// </summary>
    private long guildId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long GuildId {
      get { return guildId_; }
      set {
        guildId_ = value;
      }
    }

    /// <summary>Field number for the "guildIcon" field.</summary>
    public const int GuildIconFieldNumber = 8;
    private int guildIcon_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int GuildIcon {
      get { return guildIcon_; }
      set {
        guildIcon_ = value;
      }
    }

    /// <summary>Field number for the "storyIdx" field.</summary>
    public const int StoryIdxFieldNumber = 9;
    private int storyIdx_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int StoryIdx {
      get { return storyIdx_; }
      set {
        storyIdx_ = value;
      }
    }

    /// <summary>Field number for the "population" field.</summary>
    public const int PopulationFieldNumber = 10;
    private int population_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Population {
      get { return population_; }
      set {
        population_ = value;
      }
    }

    /// <summary>Field number for the "receiveRewardTime" field.</summary>
    public const int ReceiveRewardTimeFieldNumber = 11;
    private int receiveRewardTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ReceiveRewardTime {
      get { return receiveRewardTime_; }
      set {
        receiveRewardTime_ = value;
      }
    }

    /// <summary>
    /// Emits fields in ascending field-number order, each as a one-byte tag followed by its value.
    /// A field holding 0 or "" is omitted, so on decode a zero is indistinguishable from a field
    /// that was never set. The bytes written must match CalculateSize term for term, because the
    /// size is used as a length prefix when this message is nested.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is (field 1 << 3) | wire type 2, the length-delimited type that strings use;
      // WriteString then writes a varint byte length followed by the UTF-8 bytes.
      if (Name.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Name);
      }
      if (X != 0) {
        // Tag 16 is (field 2 << 3) | wire type 0, the varint type; the other integer fields follow
        // the same pattern, for example Y at 24 and Icon at 32.
        output.WriteRawTag(16);
        output.WriteInt32(X);
      }
      if (Y != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Y);
      }
      if (Icon != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Icon);
      }
      if (Level != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(Level);
      }
      if (GuildName.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(GuildName);
      }
      if (GuildId != 0L) {
        // Tag 56 is (7 << 3) | 0; a negative GuildId is encoded as a ten-byte varint.
        output.WriteRawTag(56);
        output.WriteInt64(GuildId);
      }
      if (GuildIcon != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(GuildIcon);
      }
      if (StoryIdx != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(StoryIdx);
      }
      if (Population != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(Population);
      }
      if (ReceiveRewardTime != 0) {
        // Tag 88 is (11 << 3) | 0 and is still below 128, so it stays a one-byte tag like all the
        // others here.
        output.WriteRawTag(88);
        output.WriteInt32(ReceiveRewardTime);
      }
    }

    /// <summary>
    /// Mirrors WriteTo one condition at a time. Any field added to one of the two methods must be
    /// added to the other with the same condition, or the predicted size and the bytes written will
    /// differ.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Name.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes. For Name "ab", that is
        // 1 + 2 = 3, and the 1 added for the tag gives 4.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (X != 0) {
        // Int32 values are varint sized. X = 300 needs 2 bytes, giving 3 with the tag; X = -1 is
        // sign-extended to 64 bits and needs 10 bytes, giving 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(X);
      }
      if (Y != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Y);
      }
      if (Icon != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Icon);
      }
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
      }
      if (GuildName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GuildName);
      }
      if (GuildId != 0L) {
        // A GuildId of 1 adds 1 + 1 = 2 bytes; large or negative values grow up to 10 varint
        // bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(GuildId);
      }
      if (GuildIcon != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GuildIcon);
      }
      if (StoryIdx != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(StoryIdx);
      }
      if (Population != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Population);
      }
      if (ReceiveRewardTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ReceiveRewardTime);
      }
      return size;
    }

    /// <summary>
    /// Reads tag/value pairs until the input is exhausted and assigns each known field through its
    /// property. Fields already set are overwritten only when their tag appears, so merging into a
    /// used instance keeps values the input does not mention.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which is the only way this loop ends apart from
      // an exception thrown by the stream on malformed data.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags that match no case, including a known field number arriving with a different
            // wire type, are skipped and discarded; they are not kept, so a later WriteTo will not
            // reproduce them.
            input.SkipLastField();
            break;
          case 10: {
            // Assigning through the property rather than the field applies the non-null check,
            // although ReadString itself yields a string.
            Name = input.ReadString();
            break;
          }
          case 16: {
            // If the same tag appears more than once, each read overwrites the last, so the final
            // occurrence wins.
            X = input.ReadInt32();
            break;
          }
          case 24: {
            Y = input.ReadInt32();
            break;
          }
          case 32: {
            Icon = input.ReadInt32();
            break;
          }
          case 40: {
            Level = input.ReadInt32();
            break;
          }
          case 50: {
            GuildName = input.ReadString();
            break;
          }
          case 56: {
            GuildId = input.ReadInt64();
            break;
          }
          case 64: {
            GuildIcon = input.ReadInt32();
            break;
          }
          case 72: {
            StoryIdx = input.ReadInt32();
            break;
          }
          case 80: {
            Population = input.ReadInt32();
            break;
          }
          case 88: {
            ReceiveRewardTime = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Message with two repeated fields of nested messages, numbered 1 and 2. It has no scalar
  /// fields, so an instance with two empty lists serializes to zero bytes.
  /// </summary>
  public sealed class Data2 : pb::IMessage {
    private static readonly pb::MessageParser<Data2> _parser = new pb::MessageParser<Data2>(() => new Data2());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Data2> Parser { get { return _parser; } }

    public Data2() {
    }

    /// <summary>Field number for the "resources" field.</summary>
    public const int ResourcesFieldNumber = 1;
    /// <summary>
    /// The codec's tag 10 is (field 1 &lt;&lt; 3) | wire type 2. Each nested sResource is framed as
    /// tag, varint length and the message bytes, and the codec uses sResource.Parser when decoding.
    /// </summary>
    private static readonly pb::FieldCodec<global::SqlRole.sResource> _repeated_resources_codec
        = pb::FieldCodec.ForMessage(10, global::SqlRole.sResource.Parser);
    /// <summary>
    /// Readonly and created at construction, so Resources is never null. Callers change its
    /// contents but cannot replace the list.
    /// </summary>
    private readonly pbc::RepeatedField<global::SqlRole.sResource> resources_ = new pbc::RepeatedField<global::SqlRole.sResource>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::SqlRole.sResource> Resources {
      get { return resources_; }
    }

    /// <summary>Field number for the "items" field.</summary>
    public const int ItemsFieldNumber = 2;
    private static readonly pb::FieldCodec<global::SqlRole.sItem> _repeated_items_codec
        = pb::FieldCodec.ForMessage(18, global::SqlRole.sItem.Parser);
    private readonly pbc::RepeatedField<global::SqlRole.sItem> items_ = new pbc::RepeatedField<global::SqlRole.sItem>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::SqlRole.sItem> Items {
      get { return items_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes every element in list order, each with its own tag and length prefix; an empty list
      // writes nothing. Resources are written before items, matching field-number order.
      resources_.WriteTo(output, _repeated_resources_codec);
      items_.WriteTo(output, _repeated_items_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Each element costs 1 tag byte, its varint length and its encoded size. Two resources of 5
      // bytes each add (1 + 1 + 5) × 2 = 14.
      size += resources_.CalculateSize(_repeated_resources_codec);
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
          case 10: {
            // AddEntriesFrom appends the decoded element rather than replacing the list. Merging
            // twice into the same instance therefore accumulates entries, including duplicates.
            resources_.AddEntriesFrom(input, _repeated_resources_codec);
            break;
          }
          case 18: {
            items_.AddEntriesFrom(input, _repeated_items_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Mixes two repeated message fields with one int32 scalar placed between them in field-number
  /// order: Builds is 1, BigNodeId is 2 and Workers is 3.
  /// </summary>
  public sealed class Data3 : pb::IMessage {
    private static readonly pb::MessageParser<Data3> _parser = new pb::MessageParser<Data3>(() => new Data3());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Data3> Parser { get { return _parser; } }

    public Data3() {
    }

    /// <summary>Field number for the "builds" field.</summary>
    public const int BuildsFieldNumber = 1;
    private static readonly pb::FieldCodec<global::SqlRole.sBuilding> _repeated_builds_codec
        = pb::FieldCodec.ForMessage(10, global::SqlRole.sBuilding.Parser);
    private readonly pbc::RepeatedField<global::SqlRole.sBuilding> builds_ = new pbc::RepeatedField<global::SqlRole.sBuilding>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::SqlRole.sBuilding> Builds {
      get { return builds_; }
    }

    /// <summary>Field number for the "bigNodeId" field.</summary>
    public const int BigNodeIdFieldNumber = 2;
    private int bigNodeId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int BigNodeId {
      get { return bigNodeId_; }
      set {
        bigNodeId_ = value;
      }
    }

    /// <summary>Field number for the "workers" field.</summary>
    public const int WorkersFieldNumber = 3;
    private static readonly pb::FieldCodec<global::SqlRole.sWorker> _repeated_workers_codec
        = pb::FieldCodec.ForMessage(26, global::SqlRole.sWorker.Parser);
    private readonly pbc::RepeatedField<global::SqlRole.sWorker> workers_ = new pbc::RepeatedField<global::SqlRole.sWorker>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::SqlRole.sWorker> Workers {
      get { return workers_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // The write order builds, then BigNodeId, then workers follows field numbers 1, 2 and 3;
      // CalculateSize sums the same three parts.
      builds_.WriteTo(output, _repeated_builds_codec);
      // BigNodeId follows the zero-skipping rule, with tag 16 = (2 << 3) | 0.
      if (BigNodeId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(BigNodeId);
      }
      workers_.WriteTo(output, _repeated_workers_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += builds_.CalculateSize(_repeated_builds_codec);
      if (BigNodeId != 0) {
        // A BigNodeId of 5 adds 1 + 1 = 2 bytes; zero adds nothing, matching the skip in WriteTo.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BigNodeId);
      }
      size += workers_.CalculateSize(_repeated_workers_codec);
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
          case 10: {
            // Each tag-10 occurrence decodes one sBuilding and appends it, so Builds grows in the
            // order the entries appear in the input.
            builds_.AddEntriesFrom(input, _repeated_builds_codec);
            break;
          }
          case 16: {
            BigNodeId = input.ReadInt32();
            break;
          }
          case 26: {
            // Tag 26 is (3 << 3) | 2; workers are appended the same way builds are.
            workers_.AddEntriesFrom(input, _repeated_workers_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds a single repeated field, Roads, whose element type is sBuilding, the same type as
  /// Data3's Builds. It uses its own codec with tag 10, since Roads is field 1 here.
  /// </summary>
  public sealed class Data4 : pb::IMessage {
    private static readonly pb::MessageParser<Data4> _parser = new pb::MessageParser<Data4>(() => new Data4());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Data4> Parser { get { return _parser; } }

    public Data4() {
    }

    /// <summary>Field number for the "roads" field.</summary>
    public const int RoadsFieldNumber = 1;
    private static readonly pb::FieldCodec<global::SqlRole.sBuilding> _repeated_roads_codec
        = pb::FieldCodec.ForMessage(10, global::SqlRole.sBuilding.Parser);
    private readonly pbc::RepeatedField<global::SqlRole.sBuilding> roads_ = new pbc::RepeatedField<global::SqlRole.sBuilding>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::SqlRole.sBuilding> Roads {
      get { return roads_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      roads_.WriteTo(output, _repeated_roads_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // An empty Roads list yields 0, so an empty Data4 serializes to nothing.
      size += roads_.CalculateSize(_repeated_roads_codec);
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
          case 10: {
            // Unknown tags reach the default branch and are skipped, so input carrying other
            // fields still parses and keeps only the roads.
            roads_.AddEntriesFrom(input, _repeated_roads_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Combines one int32 scalar, ProduceTime as field 1, with two repeated message fields: Materials
  /// as field 2 and Expedites as field 3.
  /// </summary>
  public sealed class Data5 : pb::IMessage {
    private static readonly pb::MessageParser<Data5> _parser = new pb::MessageParser<Data5>(() => new Data5());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Data5> Parser { get { return _parser; } }

    public Data5() {
    }

    /// <summary>Field number for the "produceTime" field.</summary>
    public const int ProduceTimeFieldNumber = 1;
    private int produceTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ProduceTime {
      get { return produceTime_; }
      set {
        produceTime_ = value;
      }
    }

    /// <summary>Field number for the "materials" field.</summary>
    public const int MaterialsFieldNumber = 2;
    private static readonly pb::FieldCodec<global::SqlRole.sBuildMaterial> _repeated_materials_codec
        = pb::FieldCodec.ForMessage(18, global::SqlRole.sBuildMaterial.Parser);
    private readonly pbc::RepeatedField<global::SqlRole.sBuildMaterial> materials_ = new pbc::RepeatedField<global::SqlRole.sBuildMaterial>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::SqlRole.sBuildMaterial> Materials {
      get { return materials_; }
    }

    /// <summary>Field number for the "expedites" field.</summary>
    public const int ExpeditesFieldNumber = 3;
    private static readonly pb::FieldCodec<global::SqlRole.sResourceExpedite> _repeated_expedites_codec
        = pb::FieldCodec.ForMessage(26, global::SqlRole.sResourceExpedite.Parser);
    private readonly pbc::RepeatedField<global::SqlRole.sResourceExpedite> expedites_ = new pbc::RepeatedField<global::SqlRole.sResourceExpedite>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::SqlRole.sResourceExpedite> Expedites {
      get { return expedites_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ProduceTime != 0) {
        // Tag 8 is (1 << 3) | 0; ProduceTime is written first because it is field 1, and only when
        // it is non-zero.
        output.WriteRawTag(8);
        output.WriteInt32(ProduceTime);
      }
      materials_.WriteTo(output, _repeated_materials_codec);
      expedites_.WriteTo(output, _repeated_expedites_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ProduceTime != 0) {
        // A ProduceTime of 1000 needs a 2-byte varint, so this adds 3; zero adds nothing.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ProduceTime);
      }
      size += materials_.CalculateSize(_repeated_materials_codec);
      // Expedites use tag 26 = (3 << 3) | 2. With an empty list and a zero ProduceTime, the whole
      // message sizes to the materials alone.
      size += expedites_.CalculateSize(_repeated_expedites_codec);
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
            ProduceTime = input.ReadInt32();
            break;
          }
          case 18: {
            materials_.AddEntriesFrom(input, _repeated_materials_codec);
            break;
          }
          case 26: {
            // Repeated occurrences of tag 26 append to Expedites in input order.
            expedites_.AddEntriesFrom(input, _repeated_expedites_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Largest message here, with nine fields: seven repeated message fields and two int32 scalars.
  /// WoundedSoldiers, DeathSoldiers and CureSoldiers share sSoldier with Soldiers and differ only
  /// by field number, so each has its own codec and tag.
  /// </summary>
  public sealed class Data6 : pb::IMessage {
    private static readonly pb::MessageParser<Data6> _parser = new pb::MessageParser<Data6>(() => new Data6());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Data6> Parser { get { return _parser; } }

    public Data6() {
    }

    /// <summary>Field number for the "heros" field.</summary>
    public const int HerosFieldNumber = 1;
    private static readonly pb::FieldCodec<global::SqlRole.sHero> _repeated_heros_codec
        = pb::FieldCodec.ForMessage(10, global::SqlRole.sHero.Parser);
    private readonly pbc::RepeatedField<global::SqlRole.sHero> heros_ = new pbc::RepeatedField<global::SqlRole.sHero>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::SqlRole.sHero> Heros {
      get { return heros_; }
    }

    /// <summary>Field number for the "soldiers" field.</summary>
    public const int SoldiersFieldNumber = 2;
    /// <summary>
    /// Tag 18 is (2 &lt;&lt; 3) | 2. Entries with this tag go to Soldiers and never to the other
    /// sSoldier lists, because MergeFrom routes purely by tag.
    /// </summary>
    private static readonly pb::FieldCodec<global::SqlRole.sSoldier> _repeated_soldiers_codec
        = pb::FieldCodec.ForMessage(18, global::SqlRole.sSoldier.Parser);
    private readonly pbc::RepeatedField<global::SqlRole.sSoldier> soldiers_ = new pbc::RepeatedField<global::SqlRole.sSoldier>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::SqlRole.sSoldier> Soldiers {
      get { return soldiers_; }
    }

    /// <summary>Field number for the "trucks" field.</summary>
    public const int TrucksFieldNumber = 3;
    private static readonly pb::FieldCodec<global::SqlRole.sTruck> _repeated_trucks_codec
        = pb::FieldCodec.ForMessage(26, global::SqlRole.sTruck.Parser);
    private readonly pbc::RepeatedField<global::SqlRole.sTruck> trucks_ = new pbc::RepeatedField<global::SqlRole.sTruck>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::SqlRole.sTruck> Trucks {
      get { return trucks_; }
    }

    /// <summary>Field number for the "woundedSoldiers" field.</summary>
    public const int WoundedSoldiersFieldNumber = 4;
    /// <summary>
    /// Tag 34 is (4 &lt;&lt; 3) | 2; an element moved between sSoldier lists changes only the tag
    /// it is written under.
    /// </summary>
    private static readonly pb::FieldCodec<global::SqlRole.sSoldier> _repeated_woundedSoldiers_codec
        = pb::FieldCodec.ForMessage(34, global::SqlRole.sSoldier.Parser);
    private readonly pbc::RepeatedField<global::SqlRole.sSoldier> woundedSoldiers_ = new pbc::RepeatedField<global::SqlRole.sSoldier>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::SqlRole.sSoldier> WoundedSoldiers {
      get { return woundedSoldiers_; }
    }

    /// <summary>Field number for the "deathSoldiers" field.</summary>
    public const int DeathSoldiersFieldNumber = 5;
    /// <summary>
    /// Tag 42 is (5 &lt;&lt; 3) | 2.
    /// </summary>
    private static readonly pb::FieldCodec<global::SqlRole.sSoldier> _repeated_deathSoldiers_codec
        = pb::FieldCodec.ForMessage(42, global::SqlRole.sSoldier.Parser);
    private readonly pbc::RepeatedField<global::SqlRole.sSoldier> deathSoldiers_ = new pbc::RepeatedField<global::SqlRole.sSoldier>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::SqlRole.sSoldier> DeathSoldiers {
      get { return deathSoldiers_; }
    }

    /// <summary>Field number for the "cureSoldiers" field.</summary>
    public const int CureSoldiersFieldNumber = 6;
    /// <summary>
    /// Tag 50 is (6 &lt;&lt; 3) | 2.
    /// </summary>
    private static readonly pb::FieldCodec<global::SqlRole.sSoldier> _repeated_cureSoldiers_codec
        = pb::FieldCodec.ForMessage(50, global::SqlRole.sSoldier.Parser);
    private readonly pbc::RepeatedField<global::SqlRole.sSoldier> cureSoldiers_ = new pbc::RepeatedField<global::SqlRole.sSoldier>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::SqlRole.sSoldier> CureSoldiers {
      get { return cureSoldiers_; }
    }

    /// <summary>Field number for the "cureBegTime" field.</summary>
    public const int CureBegTimeFieldNumber = 7;
    private int cureBegTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CureBegTime {
      get { return cureBegTime_; }
      set {
        cureBegTime_ = value;
      }
    }

    /// <summary>Field number for the "cureEndTime" field.</summary>
    public const int CureEndTimeFieldNumber = 8;
    private int cureEndTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CureEndTime {
      get { return cureEndTime_; }
      set {
        cureEndTime_ = value;
      }
    }

    /// <summary>Field number for the "soldierTrains" field.</summary>
    public const int SoldierTrainsFieldNumber = 9;
    /// <summary>
    /// Tag 74 is (9 &lt;&lt; 3) | 2, the highest field number in this message; it still fits in one
    /// tag byte.
    /// </summary>
    private static readonly pb::FieldCodec<global::SqlRole.sSoldierTrain> _repeated_soldierTrains_codec
        = pb::FieldCodec.ForMessage(74, global::SqlRole.sSoldierTrain.Parser);
    private readonly pbc::RepeatedField<global::SqlRole.sSoldierTrain> soldierTrains_ = new pbc::RepeatedField<global::SqlRole.sSoldierTrain>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::SqlRole.sSoldierTrain> SoldierTrains {
      get { return soldierTrains_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      heros_.WriteTo(output, _repeated_heros_codec);
      soldiers_.WriteTo(output, _repeated_soldiers_codec);
      trucks_.WriteTo(output, _repeated_trucks_codec);
      woundedSoldiers_.WriteTo(output, _repeated_woundedSoldiers_codec);
      deathSoldiers_.WriteTo(output, _repeated_deathSoldiers_codec);
      cureSoldiers_.WriteTo(output, _repeated_cureSoldiers_codec);
      // The two time scalars are fields 7 and 8, so they are written between the cureSoldiers list
      // (6) and the soldierTrains list (9) to keep field-number order. Each is skipped when zero,
      // with tags 56 and 64.
      if (CureBegTime != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(CureBegTime);
      }
      if (CureEndTime != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(CureEndTime);
      }
      soldierTrains_.WriteTo(output, _repeated_soldierTrains_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Adds the same nine parts as WriteTo in the same order. Any field added to WriteTo needs a
      // matching term here for nested length prefixes to stay correct.
      int size = 0;
      size += heros_.CalculateSize(_repeated_heros_codec);
      size += soldiers_.CalculateSize(_repeated_soldiers_codec);
      size += trucks_.CalculateSize(_repeated_trucks_codec);
      size += woundedSoldiers_.CalculateSize(_repeated_woundedSoldiers_codec);
      size += deathSoldiers_.CalculateSize(_repeated_deathSoldiers_codec);
      size += cureSoldiers_.CalculateSize(_repeated_cureSoldiers_codec);
      if (CureBegTime != 0) {
        // A CureBegTime of 1000 adds 1 + 2 = 3 bytes; a negative time would add 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CureBegTime);
      }
      if (CureEndTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CureEndTime);
      }
      size += soldierTrains_.CalculateSize(_repeated_soldierTrains_codec);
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
          case 10: {
            heros_.AddEntriesFrom(input, _repeated_heros_codec);
            break;
          }
          case 18: {
            soldiers_.AddEntriesFrom(input, _repeated_soldiers_codec);
            break;
          }
          case 26: {
            trucks_.AddEntriesFrom(input, _repeated_trucks_codec);
            break;
          }
          case 34: {
            // Entries are appended, so WoundedSoldiers keeps whatever it held before MergeFrom
            // plus the new entries.
            woundedSoldiers_.AddEntriesFrom(input, _repeated_woundedSoldiers_codec);
            break;
          }
          case 42: {
            deathSoldiers_.AddEntriesFrom(input, _repeated_deathSoldiers_codec);
            break;
          }
          case 50: {
            cureSoldiers_.AddEntriesFrom(input, _repeated_cureSoldiers_codec);
            break;
          }
          case 56: {
            // CureBegTime and CureEndTime are read independently; nothing here checks how the two
            // values relate.
            CureBegTime = input.ReadInt32();
            break;
          }
          case 64: {
            CureEndTime = input.ReadInt32();
            break;
          }
          case 74: {
            soldierTrains_.AddEntriesFrom(input, _repeated_soldierTrains_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Pairs two int32 scalars, CfgId as field 1 and Status as field 2, with a repeated list of sTask
  /// messages as field 3.
  /// </summary>
  public sealed class Data7 : pb::IMessage {
    private static readonly pb::MessageParser<Data7> _parser = new pb::MessageParser<Data7>(() => new Data7());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Data7> Parser { get { return _parser; } }

    public Data7() {
    }

    /// <summary>Field number for the "cfgId" field.</summary>
    public const int CfgIdFieldNumber = 1;
    private int cfgId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CfgId {
      get { return cfgId_; }
      set {
        cfgId_ = value;
      }
    }

    /// <summary>Field number for the "status" field.</summary>
    public const int StatusFieldNumber = 2;
    private int status_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    /// <summary>Field number for the "tasks" field.</summary>
    public const int TasksFieldNumber = 3;
    private static readonly pb::FieldCodec<global::SqlRole.sTask> _repeated_tasks_codec
        = pb::FieldCodec.ForMessage(26, global::SqlRole.sTask.Parser);
    private readonly pbc::RepeatedField<global::SqlRole.sTask> tasks_ = new pbc::RepeatedField<global::SqlRole.sTask>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::SqlRole.sTask> Tasks {
      get { return tasks_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is (1 << 3) | 0; CfgId is omitted when zero, so a CfgId of 0 and a missing CfgId
      // decode the same way.
      if (CfgId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(CfgId);
      }
      if (Status != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Status);
      }
      // Tasks are written last with tag 26 = (3 << 3) | 2, one length-delimited entry per element.
      tasks_.WriteTo(output, _repeated_tasks_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (CfgId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CfgId);
      }
      if (Status != 0) {
        // A Status of 2 adds 1 + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Status);
      }
      size += tasks_.CalculateSize(_repeated_tasks_codec);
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
            Status = input.ReadInt32();
            break;
          }
          case 26: {
            // Each tag-26 occurrence appends one sTask, so tasks keep their input order.
            tasks_.AddEntriesFrom(input, _repeated_tasks_codec);
            break;
          }
        }
      }
    }

  }
}
