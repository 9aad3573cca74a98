/*
 * Defines two protobuf messages for a player's stored state: a full snapshot (sPlayerData) and the
 * record for a newly created player (sPlayerCreateSave). Each type keeps scalars in private fields
 * behind properties and lists in read-only RepeatedField instances. WriteTo serializes them,
 * CalculateSize sizes them and MergeFrom reads them back. The three must agree field for field:
 * each tag WriteTo writes is counted by CalculateSize, matched by a case in MergeFrom, and for
 * lists also carried by the static codec. Both types reuse SqlRole element types under different
 * field numbers, so their bytes are not interchangeable.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using scg = global::System.Collections.Generic;
#region Messages
namespace DataCache {

    /// <summary>
    /// 玩家信息
    /// </summary>
    public sealed class sPlayerData : pb::IMessage {

        /// <summary>
        /// Shared parser backed by _parser, whose factory creates an empty sPlayerData that
        /// MergeFrom then fills. Parsing therefore always starts from default values, never from an
        /// existing instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<sPlayerData> Parser { get { return _parser; } }

        /// <summary>
        /// 一级数据
        /// </summary>
        public const int Data1FieldNumber = 1;
        /// <summary>
        /// Null means the nested Data1 is absent. WriteTo and CalculateSize skip it in that case,
        /// and MergeFrom creates it only when tag 10 first appears.
        /// </summary>
        private SqlRole.Data1 data1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SqlRole.Data1 Data1 {
            get { return data1_; }
            // Accepts null, unlike a string setter with a null check. The object is stored by
            // reference, so later changes made through the caller's reference show up in this
            // message.
            set {
                data1_ = value;
            }
        }

        /// <summary>
        /// 资源信息2级
        /// </summary>
        public const int ResourcesFieldNumber = 2;
        /// <summary>
        /// Readonly, so the list instance is never replaced. Callers change its contents through
        /// Resources, and MergeFrom appends to it. An empty list adds no bytes to the output.
        /// </summary>
        private readonly pbc::RepeatedField<SqlRole.sResource> resources_ = new pbc::RepeatedField<SqlRole.sResource>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<SqlRole.sResource> Resources {
            get { return resources_; }
        }

        /// <summary>
        /// 道具信息
        /// </summary>
        public const int ItemsFieldNumber = 3;
        private readonly pbc::RepeatedField<SqlRole.sItem> items_ = new pbc::RepeatedField<SqlRole.sItem>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<SqlRole.sItem> Items {
            get { return items_; }
        }

        /// <summary>
        /// 建筑信息
        /// </summary>
        public const int BuildingsFieldNumber = 4;
        private readonly pbc::RepeatedField<SqlRole.sBuilding> buildings_ = new pbc::RepeatedField<SqlRole.sBuilding>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<SqlRole.sBuilding> Buildings {
            get { return buildings_; }
        }

        /// <summary>
        /// 铺路信息
        /// </summary>
        public const int RoadsFieldNumber = 5;
        private readonly pbc::RepeatedField<SqlRole.sRoad> roads_ = new pbc::RepeatedField<SqlRole.sRoad>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<SqlRole.sRoad> Roads {
            get { return roads_; }
        }

        /// <summary>
        /// 当前所在巨城id
        /// </summary>
        public const int BigNodeIdFieldNumber = 6;
        /// <summary>
        /// Zero is the proto3 default and is never written, so after a round trip an explicit 0
        /// cannot be told apart from a value that was never set.
        /// </summary>
        private int bigNodeId_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int BigNodeId {
            get { return bigNodeId_; }
            set {
                bigNodeId_ = value;
            }
        }

        /// <summary>
        /// 工人信息
        /// </summary>
        public const int WorkersFieldNumber = 7;
        private readonly pbc::RepeatedField<SqlRole.sWorker> workers_ = new pbc::RepeatedField<SqlRole.sWorker>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<SqlRole.sWorker> Workers {
            get { return workers_; }
        }

        /// <summary>
        /// 资源产出
        /// </summary>
        public const int ProduceTimeFieldNumber = 8;
        /// <summary>
        /// Field 8 with varint wire type, so its tag is (8 &lt;&lt; 3) | 0 = 64, as used in WriteTo
        /// and MergeFrom.
        /// </summary>
        private int produceTime_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int ProduceTime {
            get { return produceTime_; }
            set {
                produceTime_ = value;
            }
        }

        /// <summary>
        /// 建材
        /// </summary>
        public const int MaterialsFieldNumber = 9;
        private readonly pbc::RepeatedField<SqlRole.sBuildMaterial> materials_ = new pbc::RepeatedField<SqlRole.sBuildMaterial>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<SqlRole.sBuildMaterial> Materials {
            get { return materials_; }
        }

        /// <summary>
        /// 英雄
        /// </summary>
        public const int HerosFieldNumber = 10;
        private readonly pbc::RepeatedField<SqlRole.sHero> heros_ = new pbc::RepeatedField<SqlRole.sHero>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<SqlRole.sHero> Heros {
            get { return heros_; }
        }

        /// <summary>
        /// 士兵
        /// </summary>
        public const int SoldiersFieldNumber = 11;
        /// <summary>
        /// Soldiers, WoundedSoldiers, DeathSoldiers and CureSoldiers all hold sSoldier. Only their
        /// field numbers (11, 13, 14, 15) and tags (90, 106, 114, 122) keep them apart on the wire.
        /// </summary>
        private readonly pbc::RepeatedField<SqlRole.sSoldier> soldiers_ = new pbc::RepeatedField<SqlRole.sSoldier>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<SqlRole.sSoldier> Soldiers {
            get { return soldiers_; }
        }

        /// <summary>
        /// 马车
        /// </summary>
        public const int TrucksFieldNumber = 12;
        private readonly pbc::RepeatedField<SqlRole.sTruck> trucks_ = new pbc::RepeatedField<SqlRole.sTruck>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<SqlRole.sTruck> Trucks {
            get { return trucks_; }
        }

        /// <summary>
        /// 伤兵
        /// </summary>
        public const int WoundedSoldiersFieldNumber = 13;
        /// <summary>
        /// Tag 106 = (13 &lt;&lt; 3) | 2. Moving a soldier between lists means removing it from one
        /// RepeatedField and adding it to another; nothing here links the four lists.
        /// </summary>
        private readonly pbc::RepeatedField<SqlRole.sSoldier> woundedSoldiers_ = new pbc::RepeatedField<SqlRole.sSoldier>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<SqlRole.sSoldier> WoundedSoldiers {
            get { return woundedSoldiers_; }
        }

        /// <summary>
        /// 死兵
        /// </summary>
        public const int DeathSoldiersFieldNumber = 14;
        private readonly pbc::RepeatedField<SqlRole.sSoldier> deathSoldiers_ = new pbc::RepeatedField<SqlRole.sSoldier>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<SqlRole.sSoldier> DeathSoldiers {
            get { return deathSoldiers_; }
        }

        /// <summary>
        /// 治疗中的伤兵
        /// </summary>
        public const int CureSoldiersFieldNumber = 15;
        private readonly pbc::RepeatedField<SqlRole.sSoldier> cureSoldiers_ = new pbc::RepeatedField<SqlRole.sSoldier>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<SqlRole.sSoldier> CureSoldiers {
            get { return cureSoldiers_; }
        }

        /// <summary>
        /// 开始治疗时间
        /// </summary>
        public const int CureBegTimeFieldNumber = 16;
        /// <summary>
        /// Field 16 is the first field whose tag needs two bytes, which is why WriteTo and
        /// CalculateSize treat it differently from fields 1 to 15.
        /// </summary>
        private int cureBegTime_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CureBegTime {
            get { return cureBegTime_; }
            set {
                cureBegTime_ = value;
            }
        }

        /// <summary>
        /// 治疗结束时间
        /// </summary>
        public const int CureEndTimeFieldNumber = 17;
        /// <summary>
        /// Written only when nonzero, like CureBegTime, so a reader sees 0 for both "unset" and
        /// "explicitly zero".
        /// </summary>
        private int cureEndTime_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CureEndTime {
            get { return cureEndTime_; }
            set {
                cureEndTime_ = value;
            }
        }

        /// <summary>
        /// 士兵训练
        /// </summary>
        public const int SoldierTrainFieldNumber = 18;
        /// <summary>
        /// Field 18, tag (18 &lt;&lt; 3) | 2 = 146, encoded as two bytes. Because the codec sizes
        /// the tag itself, no manual +2 appears for this list in CalculateSize.
        /// </summary>
        private readonly pbc::RepeatedField<SqlRole.sSoldierTrain> soldierTrain_ = new pbc::RepeatedField<SqlRole.sSoldierTrain>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<SqlRole.sSoldierTrain> SoldierTrain {
            get { return soldierTrain_; }
        }

        /// <summary>
        /// 资源加速
        /// </summary>
        public const int ExpeditesFieldNumber = 19;
        private readonly pbc::RepeatedField<SqlRole.sResourceExpedite> expedites_ = new pbc::RepeatedField<SqlRole.sResourceExpedite>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<SqlRole.sResourceExpedite> Expedites {
            get { return expedites_; }
        }

        /// <summary>
        /// 任务
        /// </summary>
        public const int TasksFieldNumber = 20;
        private readonly pbc::RepeatedField<SqlRole.sTask> tasks_ = new pbc::RepeatedField<SqlRole.sTask>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<SqlRole.sTask> Tasks {
            get { return tasks_; }
        }

        /// <summary>
        /// 最大章节
        /// </summary>
        public const int TaskChapterIdFieldNumber = 21;
        /// <summary>
        /// Field 21, written with the two-byte tag (168, 1). Zero is skipped, so a chapter id of 0
        /// is indistinguishable from no chapter.
        /// </summary>
        private int taskChapterId_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int TaskChapterId {
            get { return taskChapterId_; }
            set {
                taskChapterId_ = value;
            }
        }

        /// <summary>
        /// 章节状态
        /// </summary>
        public const int TaskChapterStatusFieldNumber = 22;
        /// <summary>
        /// Field 22, tag (22 &lt;&lt; 3) | 0 = 176, written as bytes 176, 1.
        /// </summary>
        private int taskChapterStatus_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int TaskChapterStatus {
            get { return taskChapterStatus_; }
            set {
                taskChapterStatus_ = value;
            }
        }

        /// <summary>
        /// Emits fields in ascending field-number order. A scalar is written only when nonzero;
        /// each list writes one tag, length and body per element through its codec. The byte count
        /// must equal CalculateSize, because an enclosing message's length prefix for this one
        /// comes from that method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            // A present but empty Data1 is still written as tag 10 plus a zero length, so "set
            // but empty" survives a round trip, unlike zero scalars.
            if (data1_ != null) {
                // 10 is (1 << 3) | 2, field 1 as length-delimited. WriteMessage then writes the
                // length prefix and the Data1 body.
                output.WriteRawTag(10);
                output.WriteMessage(Data1);
            }
            // With a message codec, each element is written as tag 18, a length and its body. An
            // empty list writes nothing.
            resources_.WriteTo(output, _repeated_resources_codec);
            items_.WriteTo(output, _repeated_items_codec);
            buildings_.WriteTo(output, _repeated_buildings_codec);
            roads_.WriteTo(output, _repeated_roads_codec);
            if (BigNodeId != 0) {
                // 48 = (6 << 3) | 0, a varint field. A negative BigNodeId is sign-extended to ten
                // bytes.
                output.WriteRawTag(48);
                output.WriteInt32(BigNodeId);
            }
            workers_.WriteTo(output, _repeated_workers_codec);
            if (ProduceTime != 0) {
                output.WriteRawTag(64);
                output.WriteInt32(ProduceTime);
            }
            materials_.WriteTo(output, _repeated_materials_codec);
            heros_.WriteTo(output, _repeated_heros_codec);
            soldiers_.WriteTo(output, _repeated_soldiers_codec);
            trucks_.WriteTo(output, _repeated_trucks_codec);
            woundedSoldiers_.WriteTo(output, _repeated_woundedSoldiers_codec);
            deathSoldiers_.WriteTo(output, _repeated_deathSoldiers_codec);
            cureSoldiers_.WriteTo(output, _repeated_cureSoldiers_codec);
            if (CureBegTime != 0) {
                // Tags at field 16 and above do not fit in one varint byte: (16 << 3) = 128
                // encodes as 0x80 0x01, hence the pair (128, 1). The same rule gives (136, 1) for
                // 17, (168, 1) for 21 and (176, 1) for 22.
                output.WriteRawTag(128, 1);
                output.WriteInt32(CureBegTime);
            }
            if (CureEndTime != 0) {
                output.WriteRawTag(136, 1);
                output.WriteInt32(CureEndTime);
            }
            soldierTrain_.WriteTo(output, _repeated_soldierTrain_codec);
            expedites_.WriteTo(output, _repeated_expedites_codec);
            tasks_.WriteTo(output, _repeated_tasks_codec);
            if (TaskChapterId != 0) {
                output.WriteRawTag(168, 1);
                output.WriteInt32(TaskChapterId);
            }
            if (TaskChapterStatus != 0) {
                output.WriteRawTag(176, 1);
                output.WriteInt32(TaskChapterStatus);
            }
        }

        /// <summary>
        /// Mirrors WriteTo branch for branch: same null checks, same nonzero checks, same codecs.
        /// Adding a field in one method without the other gives wrong length prefixes when this
        /// message is nested.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (data1_ != null) {
                // One tag byte plus ComputeMessageSize, which already includes the length prefix.
                // Example: a Data1 body of 5 bytes gives 1 + 1 + 5 = 7.
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Data1);
            }
            size += resources_.CalculateSize(_repeated_resources_codec);
            size += items_.CalculateSize(_repeated_items_codec);
            size += buildings_.CalculateSize(_repeated_buildings_codec);
            size += roads_.CalculateSize(_repeated_roads_codec);
            if (BigNodeId != 0) {
                // Example: BigNodeId 300 needs a two-byte varint, so 1 + 2 = 3. BigNodeId -1 needs
                // ten bytes, so 11.
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(BigNodeId);
            }
            size += workers_.CalculateSize(_repeated_workers_codec);
            if (ProduceTime != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(ProduceTime);
            }
            size += materials_.CalculateSize(_repeated_materials_codec);
            size += heros_.CalculateSize(_repeated_heros_codec);
            size += soldiers_.CalculateSize(_repeated_soldiers_codec);
            size += trucks_.CalculateSize(_repeated_trucks_codec);
            size += woundedSoldiers_.CalculateSize(_repeated_woundedSoldiers_codec);
            size += deathSoldiers_.CalculateSize(_repeated_deathSoldiers_codec);
            size += cureSoldiers_.CalculateSize(_repeated_cureSoldiers_codec);
            if (CureBegTime != 0) {
                // 2 rather than 1, because fields 16 to 22 use two-byte tags. Example: CureBegTime
                // 100 gives 2 + 1 = 3.
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(CureBegTime);
            }
            if (CureEndTime != 0) {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(CureEndTime);
            }
            size += soldierTrain_.CalculateSize(_repeated_soldierTrain_codec);
            size += expedites_.CalculateSize(_repeated_expedites_codec);
            size += tasks_.CalculateSize(_repeated_tasks_codec);
            if (TaskChapterId != 0) {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(TaskChapterId);
            }
            if (TaskChapterStatus != 0) {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(TaskChapterStatus);
            }
            return size;
        }

        /// <summary>
        /// Reads tags until ReadTag returns 0 at the end of input. It merges into the current state
        /// rather than resetting it: for scalars the last occurrence wins, lists append, and Data1
        /// merges into an existing instance. Calling it twice on one object therefore doubles list
        /// contents.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
                switch(tag) {
                    default:
                        // Unknown fields are skipped and dropped, and so is a known field sent
                        // with another wire type. Example: field 6 sent length-delimited arrives
                        // as tag 50 rather than 48, so it falls here.
                        input.SkipLastField();
                        break;
                    case 10: {
                        // An existing instance is reused so that several occurrences of field 1
                        // merge into one Data1 instead of the last one replacing the rest.
                        if (data1_ == null) {
                            data1_ = new SqlRole.Data1();
                        }
                        input.ReadMessage(data1_);
                        break;
                    }
                    case 18: {
                        // Each occurrence of tag 18 carries one element, which AddEntriesFrom
                        // parses with sResource.Parser and appends, so list order follows input
                        // order.
                        resources_.AddEntriesFrom(input, _repeated_resources_codec);
                        break;
                    }
                    case 26: {
                        items_.AddEntriesFrom(input, _repeated_items_codec);
                        break;
                    }
                    case 34: {
                        buildings_.AddEntriesFrom(input, _repeated_buildings_codec);
                        break;
                    }
                    case 42: {
                        roads_.AddEntriesFrom(input, _repeated_roads_codec);
                        break;
                    }
                    case 48: {
                        // Assigned through the property; a later tag 48 in the same input
                        // overwrites this value.
                        BigNodeId = input.ReadInt32();
                        break;
                    }
                    case 58: {
                        workers_.AddEntriesFrom(input, _repeated_workers_codec);
                        break;
                    }
                    case 64: {
                        ProduceTime = input.ReadInt32();
                        break;
                    }
                    case 74: {
                        materials_.AddEntriesFrom(input, _repeated_materials_codec);
                        break;
                    }
                    case 82: {
                        heros_.AddEntriesFrom(input, _repeated_heros_codec);
                        break;
                    }
                    case 90: {
                        soldiers_.AddEntriesFrom(input, _repeated_soldiers_codec);
                        break;
                    }
                    case 98: {
                        trucks_.AddEntriesFrom(input, _repeated_trucks_codec);
                        break;
                    }
                    case 106: {
                        woundedSoldiers_.AddEntriesFrom(input, _repeated_woundedSoldiers_codec);
                        break;
                    }
                    case 114: {
                        deathSoldiers_.AddEntriesFrom(input, _repeated_deathSoldiers_codec);
                        break;
                    }
                    case 122: {
                        cureSoldiers_.AddEntriesFrom(input, _repeated_cureSoldiers_codec);
                        break;
                    }
                    case 128: {
                        // ReadTag returns the decoded varint, so the two wire bytes 128, 1 arrive
                        // here as the single value 128.
                        CureBegTime = input.ReadInt32();
                        break;
                    }
                    case 136: {
                        CureEndTime = input.ReadInt32();
                        break;
                    }
                    case 146: {
                        soldierTrain_.AddEntriesFrom(input, _repeated_soldierTrain_codec);
                        break;
                    }
                    case 154: {
                        expedites_.AddEntriesFrom(input, _repeated_expedites_codec);
                        break;
                    }
                    case 162: {
                        tasks_.AddEntriesFrom(input, _repeated_tasks_codec);
                        break;
                    }
                    case 168: {
                        TaskChapterId = input.ReadInt32();
                        break;
                    }
                    case 176: {
                        // Last of the known cases. Any tag above 176, or an unlisted one in
                        // between, goes to the default branch.
                        TaskChapterStatus = input.ReadInt32();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The factory gives each parse a fresh instance with empty lists and null Data1.
        /// </summary>
        private static readonly pb::MessageParser<sPlayerData> _parser = new pb::MessageParser<sPlayerData>(() => new sPlayerData());
        /// <summary>
        /// Each codec tag is (field &lt;&lt; 3) | 2 and must equal both the case label in MergeFrom
        /// and the tag written by WriteTo. Example: Resources is field 2, so 18.
        /// </summary>
        private static readonly pb::FieldCodec<SqlRole.sResource> _repeated_resources_codec
            = pb::FieldCodec.ForMessage(18, SqlRole.sResource.Parser);
        private static readonly pb::FieldCodec<SqlRole.sItem> _repeated_items_codec
            = pb::FieldCodec.ForMessage(26, SqlRole.sItem.Parser);
        private static readonly pb::FieldCodec<SqlRole.sBuilding> _repeated_buildings_codec
            = pb::FieldCodec.ForMessage(34, SqlRole.sBuilding.Parser);
        private static readonly pb::FieldCodec<SqlRole.sRoad> _repeated_roads_codec
            = pb::FieldCodec.ForMessage(42, SqlRole.sRoad.Parser);
        private static readonly pb::FieldCodec<SqlRole.sWorker> _repeated_workers_codec
            = pb::FieldCodec.ForMessage(58, SqlRole.sWorker.Parser);
        private static readonly pb::FieldCodec<SqlRole.sBuildMaterial> _repeated_materials_codec
            = pb::FieldCodec.ForMessage(74, SqlRole.sBuildMaterial.Parser);
        private static readonly pb::FieldCodec<SqlRole.sHero> _repeated_heros_codec
            = pb::FieldCodec.ForMessage(82, SqlRole.sHero.Parser);
        private static readonly pb::FieldCodec<SqlRole.sSoldier> _repeated_soldiers_codec
            = pb::FieldCodec.ForMessage(90, SqlRole.sSoldier.Parser);
        private static readonly pb::FieldCodec<SqlRole.sTruck> _repeated_trucks_codec
            = pb::FieldCodec.ForMessage(98, SqlRole.sTruck.Parser);
        /// <summary>
        /// 106 = (13 &lt;&lt; 3) | 2. This codec shares sSoldier.Parser with the soldiers, death
        /// and cure codecs and differs from them only in its tag.
        /// </summary>
        private static readonly pb::FieldCodec<SqlRole.sSoldier> _repeated_woundedSoldiers_codec
            = pb::FieldCodec.ForMessage(106, SqlRole.sSoldier.Parser);
        private static readonly pb::FieldCodec<SqlRole.sSoldier> _repeated_deathSoldiers_codec
            = pb::FieldCodec.ForMessage(114, SqlRole.sSoldier.Parser);
        private static readonly pb::FieldCodec<SqlRole.sSoldier> _repeated_cureSoldiers_codec
            = pb::FieldCodec.ForMessage(122, SqlRole.sSoldier.Parser);
        /// <summary>
        /// 146 = (18 &lt;&lt; 3) | 2. Its varint takes two bytes, which the codec accounts for when
        /// sizing.
        /// </summary>
        private static readonly pb::FieldCodec<SqlRole.sSoldierTrain> _repeated_soldierTrain_codec
            = pb::FieldCodec.ForMessage(146, SqlRole.sSoldierTrain.Parser);
        private static readonly pb::FieldCodec<SqlRole.sResourceExpedite> _repeated_expedites_codec
            = pb::FieldCodec.ForMessage(154, SqlRole.sResourceExpedite.Parser);
        private static readonly pb::FieldCodec<SqlRole.sTask> _repeated_tasks_codec
            = pb::FieldCodec.ForMessage(162, SqlRole.sTask.Parser);
    }

    /// <summary>
    /// 初始化玩家数据
    /// </summary>
    public sealed class sPlayerCreateSave : pb::IMessage {

        /// <summary>
        /// Parser for sPlayerCreateSave, built from _parser. Bytes of an sPlayerData must not be
        /// fed to it, because the same tags mean different fields here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<sPlayerCreateSave> Parser { get { return _parser; } }

        /// <summary>
        /// 账号id（渠道id+渠道标识）
        /// </summary>
        public const int UserIdFieldNumber = 1;
        /// <summary>
        /// Unsigned 64-bit id, written only when nonzero. As a plain varint, large values take up
        /// to ten bytes.
        /// </summary>
        private ulong userId_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong UserId {
            get { return userId_; }
            set {
                userId_ = value;
            }
        }

        /// <summary>
        /// 玩家服务器id 
        /// </summary>
        public const int PlayerIdFieldNumber = 2;
        private ulong playerId_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong PlayerId {
            get { return playerId_; }
            set {
                playerId_ = value;
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public const int NameFieldNumber = 3;
        /// <summary>
        /// Starts out empty and the setter rejects null, so WriteTo and CalculateSize can read
        /// Name.Length without a null check.
        /// </summary>
        private string name_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Name {
            get { return name_; }
            set {
                // CheckNotNull throws ArgumentNullException for null, so Name can never be null
                // after construction or parsing.
                name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>
        /// 玩家所在位置x
        /// </summary>
        public const int XFieldNumber = 4;
        /// <summary>
        /// X and Y are plain int32 varints. A position of 0 on either axis is not written and reads
        /// back as the default 0.
        /// </summary>
        private int x_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int X {
            get { return x_; }
            set {
                x_ = value;
            }
        }

        /// <summary>
        /// 玩家所在位置y
        /// </summary>
        public const int YFieldNumber = 5;
        private int y_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Y {
            get { return y_; }
            set {
                y_ = value;
            }
        }

        /// <summary>
        /// 头标
        /// </summary>
        public const int IconFieldNumber = 6;
        private int icon_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Icon {
            get { return icon_; }
            set {
                icon_ = value;
            }
        }

        /// <summary>
        /// 等级
        /// </summary>
        public const int LevelFieldNumber = 7;
        private int level_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Level {
            get { return level_; }
            set {
                level_ = value;
            }
        }

        /// <summary>
        /// 资源信息2级
        /// </summary>
        public const int ResourcesFieldNumber = 8;
        /// <summary>
        /// Field 8 here but field 2 in sPlayerData, so its tag is (8 &lt;&lt; 3) | 2 = 66 rather
        /// than 18.
        /// </summary>
        private readonly pbc::RepeatedField<SqlRole.sResource> resources_ = new pbc::RepeatedField<SqlRole.sResource>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<SqlRole.sResource> Resources {
            get { return resources_; }
        }

        /// <summary>
        /// 道具信息
        /// </summary>
        public const int ItemsFieldNumber = 9;
        private readonly pbc::RepeatedField<SqlRole.sItem> items_ = new pbc::RepeatedField<SqlRole.sItem>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<SqlRole.sItem> Items {
            get { return items_; }
        }

        /// <summary>
        /// 建筑信息
        /// </summary>
        public const int BuildingsFieldNumber = 10;
        private readonly pbc::RepeatedField<SqlRole.sBuilding> buildings_ = new pbc::RepeatedField<SqlRole.sBuilding>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<SqlRole.sBuilding> Buildings {
            get { return buildings_; }
        }

        /// <summary>
        /// 铺路信息
        /// </summary>
        public const int RoadsFieldNumber = 11;
        private readonly pbc::RepeatedField<SqlRole.sRoad> roads_ = new pbc::RepeatedField<SqlRole.sRoad>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<SqlRole.sRoad> Roads {
            get { return roads_; }
        }

        /// <summary>
        /// 当前所在巨城id
        /// </summary>
        public const int BigNodeIdFieldNumber = 12;
        /// <summary>
        /// Field 12, tag 96, while sPlayerData uses field 6 (tag 48) for the same value.
        /// </summary>
        private int bigNodeId_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int BigNodeId {
            get { return bigNodeId_; }
            set {
                bigNodeId_ = value;
            }
        }

        /// <summary>
        /// 工人信息
        /// </summary>
        public const int WorkersFieldNumber = 13;
        private readonly pbc::RepeatedField<SqlRole.sWorker> workers_ = new pbc::RepeatedField<SqlRole.sWorker>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<SqlRole.sWorker> Workers {
            get { return workers_; }
        }

        /// <summary>
        /// 人口信息
        /// </summary>
        public const int PopulationFieldNumber = 14;
        /// <summary>
        /// Field 14 is still below 16, so its tag 112 = (14 &lt;&lt; 3) | 0 fits in one byte.
        /// </summary>
        private int population_;
        /// <summary>
        /// 人口
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Population {
            get { return population_; }
            set {
                population_ = value;
            }
        }

        /// <summary>
        /// Writes fields 1 to 14 in ascending order, skipping zero scalars, an empty Name and empty
        /// lists. Each tag here is a single byte, because every field number is at most 15.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            if (UserId != 0UL) {
                output.WriteRawTag(8);
                // WriteUInt64 writes a plain varint. Example: PlayerId 1 gives bytes 16, 1.
                output.WriteUInt64(UserId);
            }
            if (PlayerId != 0UL) {
                output.WriteRawTag(16);
                output.WriteUInt64(PlayerId);
            }
            if (Name.Length != 0) {
                output.WriteRawTag(26);
                // Tag 26 = (3 << 3) | 2. WriteString writes the UTF-8 byte length followed by the
                // bytes, so the length is in bytes, not characters.
                output.WriteString(Name);
            }
            if (X != 0) {
                output.WriteRawTag(32);
                output.WriteInt32(X);
            }
            if (Y != 0) {
                output.WriteRawTag(40);
                output.WriteInt32(Y);
            }
            if (Icon != 0) {
                output.WriteRawTag(48);
                output.WriteInt32(Icon);
            }
            if (Level != 0) {
                output.WriteRawTag(56);
                output.WriteInt32(Level);
            }
            resources_.WriteTo(output, _repeated_resources_codec);
            items_.WriteTo(output, _repeated_items_codec);
            buildings_.WriteTo(output, _repeated_buildings_codec);
            roads_.WriteTo(output, _repeated_roads_codec);
            if (BigNodeId != 0) {
                // 96 = (12 << 3) | 0.
                output.WriteRawTag(96);
                output.WriteInt32(BigNodeId);
            }
            workers_.WriteTo(output, _repeated_workers_codec);
            if (Population != 0) {
                output.WriteRawTag(112);
                output.WriteInt32(Population);
            }
        }

        /// <summary>
        /// Adds 1 for every tag, because all field numbers here are at most 15. Every condition
        /// must match its counterpart in WriteTo.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (UserId != 0UL) {
                size += 1 + pb::CodedOutputStream.ComputeUInt64Size(UserId);
            }
            if (PlayerId != 0UL) {
                size += 1 + pb::CodedOutputStream.ComputeUInt64Size(PlayerId);
            }
            if (Name.Length != 0) {
                // ComputeStringSize includes the length prefix and counts UTF-8 bytes. Example:
                // Name "abc" gives 1 + 1 + 3 = 5.
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
            }
            if (X != 0) {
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
            size += resources_.CalculateSize(_repeated_resources_codec);
            size += items_.CalculateSize(_repeated_items_codec);
            size += buildings_.CalculateSize(_repeated_buildings_codec);
            size += roads_.CalculateSize(_repeated_roads_codec);
            if (BigNodeId != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(BigNodeId);
            }
            size += workers_.CalculateSize(_repeated_workers_codec);
            if (Population != 0) {
                // Example: Population 150 needs a two-byte varint, so this adds 1 + 2 = 3.
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Population);
            }
            return size;
        }

        /// <summary>
        /// Same merge rules as in sPlayerData: the loop ends when ReadTag returns 0, scalars keep
        /// their last value, lists append, and unknown tags are skipped.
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
                        UserId = input.ReadUInt64();
                        break;
                    }
                    case 16: {
                        PlayerId = input.ReadUInt64();
                        break;
                    }
                    case 26: {
                        // Goes through the setter. ReadString returns a string, never null, so the
                        // null check passes.
                        Name = input.ReadString();
                        break;
                    }
                    case 32: {
                        X = input.ReadInt32();
                        break;
                    }
                    case 40: {
                        Y = input.ReadInt32();
                        break;
                    }
                    case 48: {
                        Icon = input.ReadInt32();
                        break;
                    }
                    case 56: {
                        Level = input.ReadInt32();
                        break;
                    }
                    // 66 is Resources at field 8. In sPlayerData, tag 66 would not match any case
                    // and would be skipped.
                    case 66: {
                        resources_.AddEntriesFrom(input, _repeated_resources_codec);
                        break;
                    }
                    case 74: {
                        items_.AddEntriesFrom(input, _repeated_items_codec);
                        break;
                    }
                    case 82: {
                        buildings_.AddEntriesFrom(input, _repeated_buildings_codec);
                        break;
                    }
                    case 90: {
                        roads_.AddEntriesFrom(input, _repeated_roads_codec);
                        break;
                    }
                    case 96: {
                        BigNodeId = input.ReadInt32();
                        break;
                    }
                    // 106 is Workers here but WoundedSoldiers in sPlayerData, an example of why
                    // the two messages cannot parse each other's bytes.
                    case 106: {
                        workers_.AddEntriesFrom(input, _repeated_workers_codec);
                        break;
                    }
                    case 112: {
                        // Tag 112 is field 14 as a varint, the last known case. Anything else goes
                        // to the default branch and is skipped.
                        Population = input.ReadInt32();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The factory gives each parse a fresh instance with Name set to its initial value and
        /// empty lists.
        /// </summary>
        private static readonly pb::MessageParser<sPlayerCreateSave> _parser = new pb::MessageParser<sPlayerCreateSave>(() => new sPlayerCreateSave());
        /// <summary>
        /// Codec tags follow (field &lt;&lt; 3) | 2 for this message's numbering: Resources 8 gives
        /// 66, Items 9 gives 74, Buildings 10 gives 82, Roads 11 gives 90, Workers 13 gives 106.
        /// </summary>
        private static readonly pb::FieldCodec<SqlRole.sResource> _repeated_resources_codec
            = pb::FieldCodec.ForMessage(66, SqlRole.sResource.Parser);
        private static readonly pb::FieldCodec<SqlRole.sItem> _repeated_items_codec
            = pb::FieldCodec.ForMessage(74, SqlRole.sItem.Parser);
        private static readonly pb::FieldCodec<SqlRole.sBuilding> _repeated_buildings_codec
            = pb::FieldCodec.ForMessage(82, SqlRole.sBuilding.Parser);
        private static readonly pb::FieldCodec<SqlRole.sRoad> _repeated_roads_codec
            = pb::FieldCodec.ForMessage(90, SqlRole.sRoad.Parser);
        /// <summary>
        /// Must stay 106 to match the case label in MergeFrom. If only one of them changes, the
        /// list is written but skipped on read.
        /// </summary>
        private static readonly pb::FieldCodec<SqlRole.sWorker> _repeated_workers_codec
            = pb::FieldCodec.ForMessage(106, SqlRole.sWorker.Parser);
    }

}

#endregion
