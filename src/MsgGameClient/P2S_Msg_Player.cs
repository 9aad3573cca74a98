/*
 * Protobuf message classes, each mapping a few int32 fields, nested sPointInt messages and
 * repeated message lists onto the protobuf wire format. Each class keeps its data in private
 * backing members and exposes a static Parser that creates an empty instance and fills it through
 * MergeFrom. WriteTo serializes the fields in field-number order, and CalculateSize returns the
 * exact byte count WriteTo will produce. All three methods must agree on each field's tag, or
 * sizes come out wrong or fields are skipped as unknown. Zero integers and null nested messages
 * are left out on write and read back as their defaults, while MergeFrom appends to repeated lists
 * and never clears them.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace MsgGameClient {
  /// <summary>
  /// Holds one int32 under field 1 and four repeated message lists under fields 2 to 5. Each list
  /// has its own static codec, and the codec's tag must equal the matching case label in MergeFrom.
  /// </summary>
  public sealed class MsgPlayerData3Res : pb::IMessage {
    /// <summary>
    /// Every parse goes through this parser: the factory gives a fresh empty instance and the input
    /// is merged into it, so parsed messages never share lists.
    /// </summary>
    private static readonly pb::MessageParser<MsgPlayerData3Res> _parser = new pb::MessageParser<MsgPlayerData3Res>(() => new MsgPlayerData3Res());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgPlayerData3Res> Parser { get { return _parser; } }

    /// <summary>
    /// Field 1 is varint-encoded, so its wire tag is (1 &lt;&lt; 3) | 0 = 8, the byte WriteTo emits
    /// and MergeFrom matches.
    /// </summary>
    public const int BigNodeIdFieldNumber = 1;
    /// <summary>
    /// Zero is both the default and the absent value: WriteTo skips it, so the receiver cannot tell
    /// an explicit 0 from an unset field.
    /// </summary>
    private int bigNodeId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int BigNodeId {
      get { return bigNodeId_; }
      set {
        bigNodeId_ = value;
      }
    }

    /// <summary>Field number for the "buildings" field.</summary>
    public const int BuildingsFieldNumber = 2;
    /// <summary>
    /// Tag 18 = (2 &lt;&lt; 3) | 2, field 2 with the length-delimited wire type. Message lists are
    /// never packed, so each building gets its own tag and length prefix.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgGameClient.sBuilding> _repeated_buildings_codec
        = pb::FieldCodec.ForMessage(18, global::MsgGameClient.sBuilding.Parser);
    /// <summary>
    /// Readonly and created eagerly, so Buildings is never null. Callers add or clear entries
    /// through the getter and cannot replace the list.
    /// </summary>
    private readonly pbc::RepeatedField<global::MsgGameClient.sBuilding> buildings_ = new pbc::RepeatedField<global::MsgGameClient.sBuilding>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::MsgGameClient.sBuilding> Buildings {
      get { return buildings_; }
    }

    /// <summary>Field number for the "roads" field.</summary>
    public const int RoadsFieldNumber = 3;
    /// <summary>
    /// Tag 26 = (3 &lt;&lt; 3) | 2. It must equal the case label in MergeFrom, or incoming roads
    /// are skipped as unknown fields.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgGameClient.sRoad> _repeated_roads_codec
        = pb::FieldCodec.ForMessage(26, global::MsgGameClient.sRoad.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sRoad> roads_ = new pbc::RepeatedField<global::MsgGameClient.sRoad>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::MsgGameClient.sRoad> Roads {
      get { return roads_; }
    }

    /// <summary>Field number for the "materials" field.</summary>
    public const int MaterialsFieldNumber = 4;
    /// <summary>
    /// Tag 34 = (4 &lt;&lt; 3) | 2, field 4 length-delimited.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgGameClient.sBuildMaterial> _repeated_materials_codec
        = pb::FieldCodec.ForMessage(34, global::MsgGameClient.sBuildMaterial.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sBuildMaterial> materials_ = new pbc::RepeatedField<global::MsgGameClient.sBuildMaterial>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::MsgGameClient.sBuildMaterial> Materials {
      get { return materials_; }
    }

    /// <summary>Field number for the "expedites" field.</summary>
    public const int ExpeditesFieldNumber = 5;
    /// <summary>
    /// Tag 42 = (5 &lt;&lt; 3) | 2, field 5 length-delimited.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgGameClient.sResourceExpedite> _repeated_expedites_codec
        = pb::FieldCodec.ForMessage(42, global::MsgGameClient.sResourceExpedite.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sResourceExpedite> expedites_ = new pbc::RepeatedField<global::MsgGameClient.sResourceExpedite>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::MsgGameClient.sResourceExpedite> Expedites {
      get { return expedites_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // A BigNodeId of 0 produces no bytes at all, and the reader leaves the field at 0.
      if (BigNodeId != 0) {
        // Tag 8 fits in one byte because every tag for field numbers 1 to 15 is below 128. That is
        // the 1 counted in CalculateSize.
        output.WriteRawTag(8);
        // The int32 varint encoding sign-extends negative values to 64 bits, so any negative id
        // takes 10 bytes.
        output.WriteInt32(BigNodeId);
      }
      // An empty list writes nothing. Otherwise each element goes out as tag, length varint, then
      // the element's own bytes, in list order.
      buildings_.WriteTo(output, _repeated_buildings_codec);
      roads_.WriteTo(output, _repeated_roads_codec);
      materials_.WriteTo(output, _repeated_materials_codec);
      expedites_.WriteTo(output, _repeated_expedites_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Must mirror WriteTo exactly. If the two disagree, a buffer sized from this value is either
      // too small or left with trailing bytes.
      int size = 0;
      if (BigNodeId != 0) {
        // One tag byte plus the varint length. For BigNodeId = 300 that is 1 + 2 = 3; for -1 it is
        // 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BigNodeId);
      }
      // Each element adds its tag byte, the varint of its length and its own CalculateSize, so an
      // empty list adds 0.
      size += buildings_.CalculateSize(_repeated_buildings_codec);
      size += roads_.CalculateSize(_repeated_roads_codec);
      size += materials_.CalculateSize(_repeated_materials_codec);
      size += expedites_.CalculateSize(_repeated_expedites_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Fields may arrive in any
      // order.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and not stored, so WriteTo never re-emits them. A known
            // field sent with a different wire type also lands here and is dropped silently; for
            // example, field 1 as length-delimited has tag 10.
            input.SkipLastField();
            break;
          case 8: {
            // A repeated occurrence of field 1 overwrites the earlier one, so the last value in
            // the stream wins.
            BigNodeId = input.ReadInt32();
            break;
          }
          case 18: {
            // AddEntriesFrom appends. Merging two buffers into one instance therefore concatenates
            // their lists instead of replacing them.
            buildings_.AddEntriesFrom(input, _repeated_buildings_codec);
            break;
          }
          case 26: {
            roads_.AddEntriesFrom(input, _repeated_roads_codec);
            break;
          }
          case 34: {
            materials_.AddEntriesFrom(input, _repeated_materials_codec);
            break;
          }
          case 42: {
            expedites_.AddEntriesFrom(input, _repeated_expedites_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Holds only a repeated sWorker list under field 1. With no workers it serializes to zero bytes,
  /// and parsing an empty buffer gives an empty list.
  /// </summary>
  public sealed class MsgWorkerListRes : pb::IMessage {
    private static readonly pb::MessageParser<MsgWorkerListRes> _parser = new pb::MessageParser<MsgWorkerListRes>(() => new MsgWorkerListRes());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgWorkerListRes> Parser { get { return _parser; } }

    /// <summary>Field number for the "workers" field.</summary>
    public const int WorkersFieldNumber = 1;
    /// <summary>
    /// Tag 10 = (1 &lt;&lt; 3) | 2, field 1 length-delimited.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgGameClient.sWorker> _repeated_workers_codec
        = pb::FieldCodec.ForMessage(10, global::MsgGameClient.sWorker.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sWorker> workers_ = new pbc::RepeatedField<global::MsgGameClient.sWorker>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::MsgGameClient.sWorker> Workers {
      get { return workers_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      workers_.WriteTo(output, _repeated_workers_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      size += workers_.CalculateSize(_repeated_workers_codec);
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
            // Each tag-10 record adds one worker, and arrival order is kept.
            workers_.AddEntriesFrom(input, _repeated_workers_codec);
            break;
          }
        }
      }
    }
  }
  /// <summary>
  /// The lists under fields 1 and 2 share the element type sResource, so only their tags (10 and
  /// 18) tell them apart on the wire. Swapping the codecs would silently swap the two lists. Fields
  /// 3 to 5 are plain int32 values.
  /// </summary>
  public sealed class MsgPlayerData5Res : pb::IMessage {
    private static readonly pb::MessageParser<MsgPlayerData5Res> _parser = new pb::MessageParser<MsgPlayerData5Res>(() => new MsgPlayerData5Res());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgPlayerData5Res> Parser { get { return _parser; } }

    /// <summary>Field number for the "resMax" field.</summary>
    public const int ResMaxFieldNumber = 1;
    /// <summary>
    /// Tag 10 = (1 &lt;&lt; 3) | 2, field 1 length-delimited.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgGameClient.sResource> _repeated_resMax_codec
        = pb::FieldCodec.ForMessage(10, global::MsgGameClient.sResource.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sResource> resMax_ = new pbc::RepeatedField<global::MsgGameClient.sResource>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::MsgGameClient.sResource> ResMax {
      get { return resMax_; }
    }

    /// <summary>Field number for the "resYield" field.</summary>
    public const int ResYieldFieldNumber = 2;
    /// <summary>
    /// Tag 18 = (2 &lt;&lt; 3) | 2, field 2 length-delimited.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgGameClient.sResource> _repeated_resYield_codec
        = pb::FieldCodec.ForMessage(18, global::MsgGameClient.sResource.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sResource> resYield_ = new pbc::RepeatedField<global::MsgGameClient.sResource>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::MsgGameClient.sResource> ResYield {
      get { return resYield_; }
    }

    /// <summary>Field number for the "population" field.</summary>
    public const int PopulationFieldNumber = 3;
    /// <summary>
    /// Defaults to 0, and 0 is never written.
    /// </summary>
    private int population_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Population {
      get { return population_; }
      set {
        population_ = value;
      }
    }

    /// <summary>Field number for the "populationMax" field.</summary>
    public const int PopulationMaxFieldNumber = 4;
    private int populationMax_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int PopulationMax {
      get { return populationMax_; }
      set {
        populationMax_ = value;
      }
    }

    /// <summary>Field number for the "combat" field.</summary>
    public const int CombatFieldNumber = 5;
    private int combat_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Combat {
      get { return combat_; }
      set {
        combat_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // The two lists go first so the output stays in field-number order 1 to 5.
      resMax_.WriteTo(output, _repeated_resMax_codec);
      resYield_.WriteTo(output, _repeated_resYield_codec);
      // Population, PopulationMax and Combat are each left out when 0. A message with all three at
      // 0 and both lists empty is zero bytes long.
      if (Population != 0) {
        // 24 = (3 << 3) | 0, varint field 3. Tags 32 and 40 below follow the same pattern for
        // fields 4 and 5.
        output.WriteRawTag(24);
        output.WriteInt32(Population);
      }
      if (PopulationMax != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(PopulationMax);
      }
      if (Combat != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(Combat);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      size += resMax_.CalculateSize(_repeated_resMax_codec);
      size += resYield_.CalculateSize(_repeated_resYield_codec);
      // Same 1 + varint rule as WriteTo. For example, Population = 150 costs 1 + 2 = 3 bytes.
      if (Population != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Population);
      }
      if (PopulationMax != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PopulationMax);
      }
      if (Combat != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Combat);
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
            resMax_.AddEntriesFrom(input, _repeated_resMax_codec);
            break;
          }
          case 18: {
            resYield_.AddEntriesFrom(input, _repeated_resYield_codec);
            break;
          }
          case 24: {
            // Scalar fields overwrite on each occurrence, while the two lists above accumulate.
            Population = input.ReadInt32();
            break;
          }
          case 32: {
            PopulationMax = input.ReadInt32();
            break;
          }
          case 40: {
            Combat = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// A single int32 under field 1. With NodeId 0 the message encodes to an empty byte array, which
  /// parses back to NodeId 0.
  /// </summary>
  public sealed class MsgBigNodeUnlockRes : pb::IMessage {
    private static readonly pb::MessageParser<MsgBigNodeUnlockRes> _parser = new pb::MessageParser<MsgBigNodeUnlockRes>(() => new MsgBigNodeUnlockRes());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgBigNodeUnlockRes> Parser { get { return _parser; } }

    /// <summary>
    /// Tag (1 &lt;&lt; 3) | 0 = 8.
    /// </summary>
    public const int NodeIdFieldNumber = 1;
    private int nodeId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int NodeId {
      get { return nodeId_; }
      set {
        nodeId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (NodeId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NodeId);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (NodeId != 0) {
        // For NodeId = 5 this gives 1 + 1 = 2 bytes, written as tag 8 followed by the single
        // varint byte 5.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NodeId);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any other tag is skipped, so bytes meant for a wider message still parse and keep
            // only field 1.
            input.SkipLastField();
            break;
          case 8: {
            NodeId = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// An int32 under field 1 plus an optional nested sPointInt under field 2; a null Pos means
  /// absent.
  /// </summary>
  public sealed class MsgBuildingCreateReq : pb::IMessage {
    private static readonly pb::MessageParser<MsgBuildingCreateReq> _parser = new pb::MessageParser<MsgBuildingCreateReq>(() => new MsgBuildingCreateReq());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgBuildingCreateReq> Parser { get { return _parser; } }

    /// <summary>
    /// Tag (1 &lt;&lt; 3) | 0 = 8.
    /// </summary>
    public const int TypeFieldNumber = 1;
    private int type_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    /// <summary>Field number for the "pos" field.</summary>
    public const int PosFieldNumber = 2;
    /// <summary>
    /// Stays null until it is assigned or a tag 18 is read. A null position is left out of the
    /// output entirely, which differs from a present point whose fields are all default.
    /// </summary>
    private global::MsgGameClient.sPointInt pos_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::MsgGameClient.sPointInt Pos {
      get { return pos_; }
      set {
        // Stores the reference as given, so later changes to the assigned point, including those
        // made by MergeFrom, are seen through both references.
        pos_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Type != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Type);
      }
      // Presence is tested on the reference, not the contents. A non-null point with all-default
      // fields is still written, as tag 18 followed by length 0.
      if (pos_ != null) {
        output.WriteRawTag(18);
        // Writes the nested message's length prefix and then its bytes, so sPointInt's own
        // CalculateSize must match its WriteTo.
        output.WriteMessage(Pos);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
      }
      if (pos_ != null) {
        // One tag byte plus ComputeMessageSize, which covers both the length varint and the nested
        // body. An empty point costs 1 + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Pos);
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
          case 18: {
            // The nested instance is created only when the field appears, so an absent position
            // stays null after parsing.
            if (pos_ == null) {
              pos_ = new global::MsgGameClient.sPointInt();
            }
            // ReadMessage merges into the existing instance. A second tag-18 record therefore
            // merges field by field into the same point instead of replacing it, and this also
            // changes any object assigned earlier through Pos.
            input.ReadMessage(pos_);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// The wire layout matches MsgBuildingCreateReq (int32 under tag 8, sPointInt under tag 18), so
  /// the bytes alone do not say which of the two was sent. The receiver must know which type to
  /// parse.
  /// </summary>
  public sealed class MsgBuildingMoveReq : pb::IMessage {
    private static readonly pb::MessageParser<MsgBuildingMoveReq> _parser = new pb::MessageParser<MsgBuildingMoveReq>(() => new MsgBuildingMoveReq());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgBuildingMoveReq> Parser { get { return _parser; } }

    /// <summary>
    /// Tag (1 &lt;&lt; 3) | 0 = 8. An Id of 0 is not sent.
    /// </summary>
    public const int IdFieldNumber = 1;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "pos" field.</summary>
    public const int PosFieldNumber = 2;
    private global::MsgGameClient.sPointInt pos_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::MsgGameClient.sPointInt Pos {
      get { return pos_; }
      set {
        pos_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      // A null Pos writes nothing, while a non-null empty point still writes tag 18 and length 0.
      if (pos_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Pos);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (pos_ != null) {
        // Counts the tag byte plus the nested length varint and body, matching the WriteMessage
        // call.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Pos);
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
            Id = input.ReadInt32();
            break;
          }
          case 18: {
            // Allocated only when field 2 arrives, so a message without it parses with Pos null.
            if (pos_ == null) {
              pos_ = new global::MsgGameClient.sPointInt();
            }
            // Merges into the existing point, including one assigned by the caller before
            // MergeFrom.
            input.ReadMessage(pos_);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// A single repeated sRoad list under field 1. Its bytes have the same layout as MsgRoadRemoveReq
  /// and MsgRoadRemoveRes.
  /// </summary>
  public sealed class MsgRoadCreateReq : pb::IMessage {
    private static readonly pb::MessageParser<MsgRoadCreateReq> _parser = new pb::MessageParser<MsgRoadCreateReq>(() => new MsgRoadCreateReq());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgRoadCreateReq> Parser { get { return _parser; } }

    /// <summary>Field number for the "roads" field.</summary>
    public const int RoadsFieldNumber = 1;
    /// <summary>
    /// Tag 10 = (1 &lt;&lt; 3) | 2, field 1 length-delimited.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgGameClient.sRoad> _repeated_roads_codec
        = pb::FieldCodec.ForMessage(10, global::MsgGameClient.sRoad.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sRoad> roads_ = new pbc::RepeatedField<global::MsgGameClient.sRoad>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::MsgGameClient.sRoad> Roads {
      get { return roads_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes one tag-length-body record per road, or nothing when the list is empty.
      roads_.WriteTo(output, _repeated_roads_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      size += roads_.CalculateSize(_repeated_roads_codec);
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
            // Appends each incoming road, so parsing into a reused instance keeps the roads
            // already in it.
            roads_.AddEntriesFrom(input, _repeated_roads_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Roads under field 1 and sResource entries under field 2. A reader that knows only field 1
  /// parses this successfully and skips the resources.
  /// </summary>
  public sealed class MsgRoadCreateRes : pb::IMessage {
    private static readonly pb::MessageParser<MsgRoadCreateRes> _parser = new pb::MessageParser<MsgRoadCreateRes>(() => new MsgRoadCreateRes());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgRoadCreateRes> Parser { get { return _parser; } }

    /// <summary>Field number for the "roads" field.</summary>
    public const int RoadsFieldNumber = 1;
    private static readonly pb::FieldCodec<global::MsgGameClient.sRoad> _repeated_roads_codec
        = pb::FieldCodec.ForMessage(10, global::MsgGameClient.sRoad.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sRoad> roads_ = new pbc::RepeatedField<global::MsgGameClient.sRoad>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::MsgGameClient.sRoad> Roads {
      get { return roads_; }
    }

    /// <summary>Field number for the "resources" field.</summary>
    public const int ResourcesFieldNumber = 2;
    /// <summary>
    /// Tag 18 = (2 &lt;&lt; 3) | 2, field 2 length-delimited.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgGameClient.sResource> _repeated_resources_codec
        = pb::FieldCodec.ForMessage(18, global::MsgGameClient.sResource.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sResource> resources_ = new pbc::RepeatedField<global::MsgGameClient.sResource>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::MsgGameClient.sResource> Resources {
      get { return resources_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      roads_.WriteTo(output, _repeated_roads_codec);
      // Written after roads to keep field-number order.
      resources_.WriteTo(output, _repeated_resources_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      size += roads_.CalculateSize(_repeated_roads_codec);
      // Each list contributes 0 when empty, so an empty message has size 0.
      size += resources_.CalculateSize(_repeated_resources_codec);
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
            roads_.AddEntriesFrom(input, _repeated_roads_codec);
            break;
          }
          case 18: {
            // Resources accumulate across tag-18 records just like roads do under tag 10.
            resources_.AddEntriesFrom(input, _repeated_resources_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// A repeated sRoad list under field 1 with the same wire layout as MsgRoadCreateReq.
  /// </summary>
  public sealed class MsgRoadRemoveReq : pb::IMessage {
    private static readonly pb::MessageParser<MsgRoadRemoveReq> _parser = new pb::MessageParser<MsgRoadRemoveReq>(() => new MsgRoadRemoveReq());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgRoadRemoveReq> Parser { get { return _parser; } }

    /// <summary>Field number for the "roads" field.</summary>
    public const int RoadsFieldNumber = 1;
    private static readonly pb::FieldCodec<global::MsgGameClient.sRoad> _repeated_roads_codec
        = pb::FieldCodec.ForMessage(10, global::MsgGameClient.sRoad.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sRoad> roads_ = new pbc::RepeatedField<global::MsgGameClient.sRoad>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::MsgGameClient.sRoad> Roads {
      get { return roads_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each road is written as its own tag-10 record.
      roads_.WriteTo(output, _repeated_roads_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      size += roads_.CalculateSize(_repeated_roads_codec);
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
            // Appends one road per tag-10 record, keeping wire order.
            roads_.AddEntriesFrom(input, _repeated_roads_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// A repeated sRoad list under field 1; bytes of this type parse as any other single-road-list
  /// message in this file.
  /// </summary>
  public sealed class MsgRoadRemoveRes : pb::IMessage {
    private static readonly pb::MessageParser<MsgRoadRemoveRes> _parser = new pb::MessageParser<MsgRoadRemoveRes>(() => new MsgRoadRemoveRes());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgRoadRemoveRes> Parser { get { return _parser; } }

    /// <summary>Field number for the "roads" field.</summary>
    public const int RoadsFieldNumber = 1;
    private static readonly pb::FieldCodec<global::MsgGameClient.sRoad> _repeated_roads_codec
        = pb::FieldCodec.ForMessage(10, global::MsgGameClient.sRoad.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sRoad> roads_ = new pbc::RepeatedField<global::MsgGameClient.sRoad>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::MsgGameClient.sRoad> Roads {
      get { return roads_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // An empty list writes nothing, so the message body can be zero bytes.
      roads_.WriteTo(output, _repeated_roads_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      size += roads_.CalculateSize(_repeated_roads_codec);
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
            // Adds to whatever the list already holds.
            roads_.AddEntriesFrom(input, _repeated_roads_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Four int32 fields under 1 to 4 (tags 8, 16, 24, 32) and a repeated sResource list under field
  /// 5 (tag 42).
  /// </summary>
  public sealed class MsgWorkerDispatchReq : pb::IMessage {
    private static readonly pb::MessageParser<MsgWorkerDispatchReq> _parser = new pb::MessageParser<MsgWorkerDispatchReq>(() => new MsgWorkerDispatchReq());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MsgWorkerDispatchReq> Parser { get { return _parser; } }

    /// <summary>
    /// Tag (1 &lt;&lt; 3) | 0 = 8.
    /// </summary>
    public const int WorkerTypeFieldNumber = 1;
    private int workerType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int WorkerType {
      get { return workerType_; }
      set {
        workerType_ = value;
      }
    }

    /// <summary>Field number for the "action" field.</summary>
    public const int ActionFieldNumber = 2;
    private int action_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Action {
      get { return action_; }
      set {
        action_ = value;
      }
    }

    /// <summary>Field number for the "targetId" field.</summary>
    public const int TargetIdFieldNumber = 3;
    private int targetId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int TargetId {
      get { return targetId_; }
      set {
        targetId_ = value;
      }
    }

    /// <summary>Field number for the "moveTime" field.</summary>
    public const int MoveTimeFieldNumber = 4;
    private int moveTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int MoveTime {
      get { return moveTime_; }
      set {
        moveTime_ = value;
      }
    }

    /// <summary>Field number for the "resources" field.</summary>
    public const int ResourcesFieldNumber = 5;
    /// <summary>
    /// Tag 42 = (5 &lt;&lt; 3) | 2, field 5 length-delimited.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgGameClient.sResource> _repeated_resources_codec
        = pb::FieldCodec.ForMessage(42, global::MsgGameClient.sResource.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sResource> resources_ = new pbc::RepeatedField<global::MsgGameClient.sResource>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::MsgGameClient.sResource> Resources {
      get { return resources_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (WorkerType != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(WorkerType);
      }
      if (Action != 0) {
        // 16 = (2 << 3) | 0, varint field 2.
        output.WriteRawTag(16);
        output.WriteInt32(Action);
      }
      if (TargetId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(TargetId);
      }
      // A MoveTime of 0 is not sent and reads back as 0, the same as if the field were never set.
      if (MoveTime != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(MoveTime);
      }
      // Written last as field 5, after the four scalars.
      resources_.WriteTo(output, _repeated_resources_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (WorkerType != 0) {
        // Each scalar costs 1 tag byte plus its varint. For WorkerType = 2, Action = 1, TargetId =
        // 0 and MoveTime = 0 the scalars total 2 + 2 = 4 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(WorkerType);
      }
      if (Action != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Action);
      }
      if (TargetId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetId);
      }
      if (MoveTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MoveTime);
      }
      // Adds nothing when there are no resources.
      size += resources_.CalculateSize(_repeated_resources_codec);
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
            WorkerType = input.ReadInt32();
            break;
          }
          case 16: {
            // Later occurrences of a scalar tag overwrite earlier ones.
            Action = input.ReadInt32();
            break;
          }
          case 24: {
            TargetId = input.ReadInt32();
            break;
          }
          case 32: {
            MoveTime = input.ReadInt32();
            break;
          }
          case 42: {
            // Appends resources. Callers that reuse an instance must clear the list before parsing
            // into it, or old entries remain.
            resources_.AddEntriesFrom(input, _repeated_resources_codec);
            break;
          }
        }
      }
    }
  }
}
