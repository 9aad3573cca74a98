/*
 * Defines four protobuf messages that encode ranking data by hand with Google.Protobuf. sData and
 * sReward each hold a few scalar fields, and sDataList and sRewardList wrap repeated lists of
 * them. Every type follows one pattern: WriteTo emits each field as a tag followed by a value,
 * CalculateSize predicts exactly how many bytes WriteTo will emit, and MergeFrom reads tags back
 * until the input ends. Because the list types delegate to each element's parser, a list
 * round-trips only while these three methods stay in agreement.
 */
using Google.Protobuf;
namespace SqlRanking
{
    /// <summary>
    /// One reward entry with a role id, a rank and a received flag, serialized as protobuf fields
    /// 1, 2 and 3.
    /// </summary>
    public sealed class sReward : IMessage
    {
        /// <summary>
        /// The factory creates a fresh instance for each parse, so parsed messages never share
        /// state.
        /// </summary>
        private static readonly MessageParser<sReward> _parser = new MessageParser<sReward>(() => new sReward());
        [System.Diagnostics.DebuggerNonUserCode]
        public static MessageParser<sReward> Parser { get { return _parser; } }

        /// <summary>
        /// Each field number feeds the raw tag, which is the field number shifted left by three
        /// plus wire type 0 for varints. So field 1 gives tag 8, field 2 gives 16 and field 3 gives
        /// 24.
        /// </summary>
        public const int RoleIdFieldNumber = 1;
        [System.Diagnostics.DebuggerNonUserCode]
        public long RoleId
        {
            get { return roleId_; }
            set
            {
                roleId_ = value;
            }
        }
        private long roleId_;

        public const int RankFieldNumber = 2;
        [System.Diagnostics.DebuggerNonUserCode]
        public int Rank
        {
            get { return rank_; }
            set
            {
                rank_ = value;
            }
        }
        private int rank_;

        public const int IsReceiveFieldNumber = 3;
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsReceive
        {
            get { return isReceive_; }
            set
            {
                isReceive_ = value;
            }
        }
        private bool isReceive_;
        [System.Diagnostics.DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            if (RoleId != 0L)
            {
                output.WriteRawTag(8);
                output.WriteInt64(RoleId);
            }
            if (Rank != 0)
            {
                output.WriteRawTag(16);
                output.WriteInt32(Rank);
            }
            if (IsReceive != false)
            {
                output.WriteRawTag(24);
                output.WriteBool(IsReceive);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (RoleId != 0L)
            {
                size += 1 + CodedOutputStream.ComputeInt64Size(RoleId);
            }
            if (Rank != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(Rank);
            }
            if (IsReceive != false)
            {
                // A bool is one tag byte plus a single varint byte.
                size += 1 + 1;
            }
            return size;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        input.SkipLastField();
                        break;
                    case 8:
                        {
                            RoleId = input.ReadInt64();
                            break;
                        }
                    case 16:
                        {
                            Rank = input.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            IsReceive = input.ReadBool();
                            break;
                        }
                }
            }
        }

    }

    /// <summary>
    /// A ranking row with an id, two integer values and a rank, encoded as fields 1 to 4. It
    /// follows the same write, size and merge rules as sReward.
    /// </summary>
    public sealed class sData : IMessage
    {
        private static readonly MessageParser<sData> _parser = new MessageParser<sData>(() => new sData());
        [System.Diagnostics.DebuggerNonUserCode]
        public static MessageParser<sData> Parser { get { return _parser; } }

        public const int IdFieldNumber = 1;
        [System.Diagnostics.DebuggerNonUserCode]
        public long Id
        {
            get { return id_; }
            set
            {
                id_ = value;
            }
        }
        private long id_;

        public const int Value1FieldNumber = 2;
        [System.Diagnostics.DebuggerNonUserCode]
        public int Value1
        {
            get { return value1_; }
            set
            {
                value1_ = value;
            }
        }
        private int value1_;

        public const int Value2FieldNumber = 3;
        [System.Diagnostics.DebuggerNonUserCode]
        public int Value2
        {
            get { return value2_; }
            set
            {
                value2_ = value;
            }
        }
        private int value2_;

        public const int RankFieldNumber = 4;
        [System.Diagnostics.DebuggerNonUserCode]
        public int Rank
        {
            get { return rank_; }
            set
            {
                rank_ = value;
            }
        }
        private int rank_;
        [System.Diagnostics.DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            if (Id != 0L)
            {
                output.WriteRawTag(8);
                output.WriteInt64(Id);
            }
            if (Value1 != 0)
            {
                output.WriteRawTag(16);
                output.WriteInt32(Value1);
            }
            if (Value2 != 0)
            {
                output.WriteRawTag(24);
                output.WriteInt32(Value2);
            }
            if (Rank != 0)
            {
                // Field 4 shifted left by three gives tag 32.
                output.WriteRawTag(32);
                output.WriteInt32(Rank);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (Id != 0L)
            {
                size += 1 + CodedOutputStream.ComputeInt64Size(Id);
            }
            if (Value1 != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(Value1);
            }
            if (Value2 != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(Value2);
            }
            if (Rank != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(Rank);
            }
            return size;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        input.SkipLastField();
                        break;
                    case 8:
                        {
                            Id = input.ReadInt64();
                            break;
                        }
                    case 16:
                        {
                            Value1 = input.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            Value2 = input.ReadInt32();
                            break;
                        }
                    case 32:
                        {
                            Rank = input.ReadInt32();
                            break;
                        }
                }
            }
        }

    }

    /// <summary>
    /// A container holding a repeated list of sData rows under field 1.
    /// </summary>
    public sealed class sDataList : IMessage
    {
        private static readonly MessageParser<sDataList> _parser = new MessageParser<sDataList>(() => new sDataList());
        [System.Diagnostics.DebuggerNonUserCode]
        public static MessageParser<sDataList> Parser { get { return _parser; } }

        public const int DatasFieldNumber = 1;
        /// <summary>
        /// Tag 10 is field 1 with wire type 2, length-delimited, so each row is written as its own
        /// tag, length prefix and message bytes.
        /// </summary>
        private static readonly FieldCodec<sData> _repeated_datas_codec = FieldCodec.ForMessage(10u, sData.Parser);
        [System.Diagnostics.DebuggerNonUserCode]
        public Google.Protobuf.Collections.RepeatedField<sData> Datas
        {
            get { return datas_; }
        }
        /// <summary>
        /// The list is created once and never replaced. Callers must add to or clear it in place
        /// because the property has no setter.
        /// </summary>
        private readonly Google.Protobuf.Collections.RepeatedField<sData> datas_ = new Google.Protobuf.Collections.RepeatedField<sData>();

        [System.Diagnostics.DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            // An empty list writes nothing, and each element is encoded with the codec's tag and
            // length.
            datas_.WriteTo(output, _repeated_datas_codec);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            // Each element adds one tag byte, the varint size of its length, and its own
            // CalculateSize.
            size += datas_.CalculateSize(_repeated_datas_codec);
            return size;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        input.SkipLastField();
                        break;
                    case 10:
                        {
                            // Each tag 10 entry parses one sData and appends it. Merging into a
                            // list that already has rows accumulates them rather than replacing
                            // them.
                            this.datas_.AddEntriesFrom(input, _repeated_datas_codec);
                            break;
                        }
                }
            }
        }

    }

    /// <summary>
    /// A container holding a repeated list of sReward entries under field 1, built the same way as
    /// sDataList.
    /// </summary>
    public sealed class sRewardList : IMessage
    {
        private static readonly MessageParser<sRewardList> _parser = new MessageParser<sRewardList>(() => new sRewardList());
        [System.Diagnostics.DebuggerNonUserCode]
        public static MessageParser<sRewardList> Parser { get { return _parser; } }

        public const int RewardsFieldNumber = 1;
        /// <summary>
        /// Same length-delimited tag 10 as the sData list codec, here with sReward's parser.
        /// </summary>
        private static readonly FieldCodec<sReward> _repeated_rewards_codec = FieldCodec.ForMessage(10u, sReward.Parser);
        [System.Diagnostics.DebuggerNonUserCode]
        public Google.Protobuf.Collections.RepeatedField<sReward> Rewards
        {
            get { return rewards_; }
        }
        private readonly Google.Protobuf.Collections.RepeatedField<sReward> rewards_ = new Google.Protobuf.Collections.RepeatedField<sReward>();

        [System.Diagnostics.DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            // Rewards are written in list order, and an empty list produces no bytes.
            rewards_.WriteTo(output, _repeated_rewards_codec);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            // The sum covers each reward's tag, length prefix and body, matching what WriteTo
            // emits.
            size += rewards_.CalculateSize(_repeated_rewards_codec);
            return size;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        input.SkipLastField();
                        break;
                    case 10:
                        {
                            // Appends one parsed reward per occurrence of tag 10, so repeated
                            // merges grow the list.
                            this.rewards_.AddEntriesFrom(input, _repeated_rewards_codec);
                            break;
                        }
                }
            }
        }
    }
}
