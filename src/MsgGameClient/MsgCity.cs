/*
 * Encodes and decodes the city sync messages (buildings, resources, workers, items, build
 * materials, soldiers and resource speed-ups) in the Protocol Buffers wire format. Most classes
 * wrap one repeated field of element messages under field 1. They hand writing, sizing and reading
 * to RepeatedField, using a static FieldCodec that fixes the tag and names the element parser.
 * MsgSoldierSyn is the exception, with four repeated lists and one optional sSoldierUpgrade
 * message. For each class, Parser creates an empty instance that MergeFrom fills, and
 * CalculateSize must count exactly what WriteTo emits.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using scg = global::System.Collections.Generic;
namespace MsgGameClient {

  /// <summary>建筑信息推送</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class MsgBuildingSyn : pb::IMessage {
    /// <summary>
    /// One parser serves every MsgBuildingSyn parse, and each parse starts from a new, empty
    /// Buildings list.
    /// </summary>
    private static readonly pb::MessageParser<MsgBuildingSyn> _parser = new pb::MessageParser<MsgBuildingSyn>(() => new MsgBuildingSyn());
    public const int BuildingsFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 with wire type 2 (length-delimited), (1 &lt;&lt; 3) | 2. The codec writes
    /// this tag and a length prefix before each element, and it reads elements back with
    /// sBuilding.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgGameClient.sBuilding> _repeated_buildings_codec
        = pb::FieldCodec.ForMessage(10, global::MsgGameClient.sBuilding.Parser);
    /// <summary>
    /// The list is readonly and exposed only through a getter, so callers fill it with Add or Clear
    /// rather than replacing it.
    /// </summary>
    private readonly pbc::RepeatedField<global::MsgGameClient.sBuilding> buildings_ = new pbc::RepeatedField<global::MsgGameClient.sBuilding>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::MsgGameClient.sBuilding> Buildings {
      get { return buildings_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MsgBuildingSyn> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes one tag-and-length record per element, in list order. An empty list writes nothing,
      // so an empty sync and an absent one look the same on the wire.
      buildings_.WriteTo(output, _repeated_buildings_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // This must match WriteTo. Each element costs one tag byte, its length varint and its own
      // size, so a 5-byte element costs 1 + 1 + 5 = 7.
      size += buildings_.CalculateSize(_repeated_buildings_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop stops when ReadTag returns 0 at the end of the input.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Each occurrence of tag 10 appends one element. Entries are never replaced, so
            // merging into a message that already holds buildings adds to the list instead of
            // resetting it.
            buildings_.AddEntriesFrom(input, _repeated_buildings_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>资源信息推送</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class MsgResourceSyn : pb::IMessage {
    private static readonly pb::MessageParser<MsgResourceSyn> _parser = new pb::MessageParser<MsgResourceSyn>(() => new MsgResourceSyn());
    public const int ResourcesFieldNumber = 1;
    /// <summary>
    /// Same scheme as buildings: field 1, length-delimited, tag 10, with sResource.Parser reading
    /// each element.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgGameClient.sResource> _repeated_resources_codec
        = pb::FieldCodec.ForMessage(10, global::MsgGameClient.sResource.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sResource> resources_ = new pbc::RepeatedField<global::MsgGameClient.sResource>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::MsgGameClient.sResource> Resources {
      get { return resources_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MsgResourceSyn> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Resources go out in list order, and nothing is written when the list is empty.
      resources_.WriteTo(output, _repeated_resources_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += resources_.CalculateSize(_repeated_resources_codec);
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
            // Appends, so calling MergeFrom twice on one instance doubles up the resources rather
            // than replacing them.
            resources_.AddEntriesFrom(input, _repeated_resources_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>工人信息推送</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class MsgWorkerSyn : pb::IMessage {
    private static readonly pb::MessageParser<MsgWorkerSyn> _parser = new pb::MessageParser<MsgWorkerSyn>(() => new MsgWorkerSyn());
    public const int WorkersFieldNumber = 1;
    /// <summary>
    /// Field 1, tag 10; sWorker.Parser decodes each length-prefixed record.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgGameClient.sWorker> _repeated_workers_codec
        = pb::FieldCodec.ForMessage(10, global::MsgGameClient.sWorker.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sWorker> workers_ = new pbc::RepeatedField<global::MsgGameClient.sWorker>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::MsgGameClient.sWorker> Workers {
      get { return workers_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MsgWorkerSyn> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      workers_.WriteTo(output, _repeated_workers_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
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
            // Each tag-10 record adds one worker; the list keeps arrival order.
            workers_.AddEntriesFrom(input, _repeated_workers_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>道具信息推送</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class MsgItemSyn : pb::IMessage {
    private static readonly pb::MessageParser<MsgItemSyn> _parser = new pb::MessageParser<MsgItemSyn>(() => new MsgItemSyn());
    public const int ItemsFieldNumber = 1;
    /// <summary>
    /// Field 1, tag 10; sItem.Parser decodes each length-prefixed record.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgGameClient.sItem> _repeated_items_codec
        = pb::FieldCodec.ForMessage(10, global::MsgGameClient.sItem.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sItem> items_ = new pbc::RepeatedField<global::MsgGameClient.sItem>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::MsgGameClient.sItem> Items {
      get { return items_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MsgItemSyn> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      items_.WriteTo(output, _repeated_items_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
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
            // Each tag-10 record adds one item. Tags other than 10 are skipped by the default
            // branch.
            items_.AddEntriesFrom(input, _repeated_items_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Sync message for a list of build materials, following the same single-list layout as the other
  /// sync messages here.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class MsgBuildMaterialSyn : pb::IMessage {
    private static readonly pb::MessageParser<MsgBuildMaterialSyn> _parser = new pb::MessageParser<MsgBuildMaterialSyn>(() => new MsgBuildMaterialSyn());
    public const int MaterialsFieldNumber = 1;
    private static readonly pb::FieldCodec<global::MsgGameClient.sBuildMaterial> _repeated_materials_codec
        = pb::FieldCodec.ForMessage(10, global::MsgGameClient.sBuildMaterial.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sBuildMaterial> materials_ = new pbc::RepeatedField<global::MsgGameClient.sBuildMaterial>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::MsgGameClient.sBuildMaterial> Materials {
      get { return materials_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MsgBuildMaterialSyn> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // One length-delimited record per sBuildMaterial under tag 10, with nothing written for an
      // empty list.
      materials_.WriteTo(output, _repeated_materials_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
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
          case 10: {
            // Adds each incoming material to whatever the list already holds.
            materials_.AddEntriesFrom(input, _repeated_materials_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>士兵信息推送</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class MsgSoldierSyn : pb::IMessage {
    /// <summary>
    /// Unlike the single-list messages, this one spans field numbers 1 to 5, so its reader must
    /// handle five tags.
    /// </summary>
    private static readonly pb::MessageParser<MsgSoldierSyn> _parser = new pb::MessageParser<MsgSoldierSyn>(() => new MsgSoldierSyn());
    public const int Soldiers1FieldNumber = 1;
    /// <summary>
    /// The four lists use tags 10, 18, 26 and 34, which are fields 1 to 4 with wire type 2. For
    /// example, field 2 gives (2 &lt;&lt; 3) | 2 = 18.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgGameClient.sSoldier> _repeated_soldiers1_codec
        = pb::FieldCodec.ForMessage(10, global::MsgGameClient.sSoldier.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sSoldier> soldiers1_ = new pbc::RepeatedField<global::MsgGameClient.sSoldier>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::MsgGameClient.sSoldier> Soldiers1 {
      get { return soldiers1_; }
    }

    public const int Soldiers2FieldNumber = 2;
    private static readonly pb::FieldCodec<global::MsgGameClient.sSoldier> _repeated_soldiers2_codec
        = pb::FieldCodec.ForMessage(18, global::MsgGameClient.sSoldier.Parser);
    /// <summary>
    /// Soldiers2 holds the same element type as Soldiers1. Only the field number (2 versus 1) tells
    /// the two lists apart on the wire.
    /// </summary>
    private readonly pbc::RepeatedField<global::MsgGameClient.sSoldier> soldiers2_ = new pbc::RepeatedField<global::MsgGameClient.sSoldier>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::MsgGameClient.sSoldier> Soldiers2 {
      get { return soldiers2_; }
    }

    public const int SoldierTrainFieldNumber = 3;
    private static readonly pb::FieldCodec<global::MsgGameClient.sSoldierTrain> _repeated_soldierTrain_codec
        = pb::FieldCodec.ForMessage(26, global::MsgGameClient.sSoldierTrain.Parser);
    /// <summary>
    /// Field 3, tag 26 = (3 &lt;&lt; 3) | 2, decoded with sSoldierTrain.Parser.
    /// </summary>
    private readonly pbc::RepeatedField<global::MsgGameClient.sSoldierTrain> soldierTrain_ = new pbc::RepeatedField<global::MsgGameClient.sSoldierTrain>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::MsgGameClient.sSoldierTrain> SoldierTrain {
      get { return soldierTrain_; }
    }

    public const int SoldierRecoveryFieldNumber = 4;
    private static readonly pb::FieldCodec<global::MsgGameClient.sSoldierRecovery> _repeated_soldierRecovery_codec
        = pb::FieldCodec.ForMessage(34, global::MsgGameClient.sSoldierRecovery.Parser);
    /// <summary>
    /// Field 4, tag 34 = (4 &lt;&lt; 3) | 2, decoded with sSoldierRecovery.Parser.
    /// </summary>
    private readonly pbc::RepeatedField<global::MsgGameClient.sSoldierRecovery> soldierRecovery_ = new pbc::RepeatedField<global::MsgGameClient.sSoldierRecovery>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::MsgGameClient.sSoldierRecovery> SoldierRecovery {
      get { return soldierRecovery_; }
    }

    public const int SoldierUpgradeFieldNumber = 5;
    /// <summary>
    /// A single nested message rather than a list. Null means absent, and assigning null through
    /// the setter leaves it out of the output.
    /// </summary>
    private global::MsgGameClient.sSoldierUpgrade soldierUpgrade_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::MsgGameClient.sSoldierUpgrade SoldierUpgrade {
      get { return soldierUpgrade_; }
      set {
        soldierUpgrade_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MsgSoldierSyn> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in field-number order, 1 to 5. Each list writes one record per element
      // and nothing when empty.
      soldiers1_.WriteTo(output, _repeated_soldiers1_codec);
      soldiers2_.WriteTo(output, _repeated_soldiers2_codec);
      soldierTrain_.WriteTo(output, _repeated_soldierTrain_codec);
      soldierRecovery_.WriteTo(output, _repeated_soldierRecovery_codec);
      // A non-null SoldierUpgrade is written with tag 42 ((5 << 3) | 2), its length and its body.
      // This happens even when the body is empty, in which case the length is 0.
      if (soldierUpgrade_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(SoldierUpgrade);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += soldiers1_.CalculateSize(_repeated_soldiers1_codec);
      size += soldiers2_.CalculateSize(_repeated_soldiers2_codec);
      size += soldierTrain_.CalculateSize(_repeated_soldierTrain_codec);
      size += soldierRecovery_.CalculateSize(_repeated_soldierRecovery_codec);
      if (soldierUpgrade_ != null) {
        // One tag byte plus ComputeMessageSize, which counts the length prefix and the body. An
        // empty upgrade therefore still costs 1 + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SoldierUpgrade);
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
          case 10: {
            // Tags 10 and 18 both decode sSoldier values but feed different lists, so mixing up
            // the cases would swap Soldiers1 and Soldiers2.
            soldiers1_.AddEntriesFrom(input, _repeated_soldiers1_codec);
            break;
          }
          case 18: {
            soldiers2_.AddEntriesFrom(input, _repeated_soldiers2_codec);
            break;
          }
          case 26: {
            soldierTrain_.AddEntriesFrom(input, _repeated_soldierTrain_codec);
            break;
          }
          case 34: {
            soldierRecovery_.AddEntriesFrom(input, _repeated_soldierRecovery_codec);
            break;
          }
          case 42: {
            // An existing instance is reused, so a second tag-42 record merges its fields into the
            // first rather than replacing it. A new instance is created only when none is held
            // yet.
            if (soldierUpgrade_ == null) {
              soldierUpgrade_ = new global::MsgGameClient.sSoldierUpgrade();
            }
            // ReadMessage reads the length prefix and limits reading to that many bytes while
            // filling soldierUpgrade_.
            input.ReadMessage(soldierUpgrade_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// 资源加速信息 List
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class MsgResourceExpediteSyn : pb::IMessage {
    private static readonly pb::MessageParser<MsgResourceExpediteSyn> _parser = new pb::MessageParser<MsgResourceExpediteSyn>(() => new MsgResourceExpediteSyn());
    public const int ExpeditesFieldNumber = 1;
    /// <summary>
    /// Field 1, tag 10, length-delimited; sResourceExpedite.Parser decodes each record.
    /// </summary>
    private static readonly pb::FieldCodec<global::MsgGameClient.sResourceExpedite> _repeated_expedites_codec
        = pb::FieldCodec.ForMessage(10, global::MsgGameClient.sResourceExpedite.Parser);
    private readonly pbc::RepeatedField<global::MsgGameClient.sResourceExpedite> expedites_ = new pbc::RepeatedField<global::MsgGameClient.sResourceExpedite>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::MsgGameClient.sResourceExpedite> Expedites {
      get { return expedites_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MsgResourceExpediteSyn> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Speed-up entries go out in list order, and nothing is written for an empty list.
      expedites_.WriteTo(output, _repeated_expedites_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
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
          case 10: {
            // Each tag-10 record appends one entry, and unknown tags fall to the default branch
            // and are skipped.
            expedites_.AddEntriesFrom(input, _repeated_expedites_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
