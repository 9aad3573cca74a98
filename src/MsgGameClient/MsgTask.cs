/*
 * Protocol-buffer messages for the task push and the task and chapter reward exchanges, built
 * directly on Google.Protobuf. A static Parser builds a fresh instance and fills it through
 * MergeFrom. WriteTo emits each nonzero field as a tag plus a varint or nested message.
 * CalculateSize must return exactly the byte count WriteTo produces. Fields at 0 are skipped on
 * write and stay 0 on read, so zero and absent look the same on the wire.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace MsgGameClient
{
    /// <summary>
    /// Carries a list of sMsgTask entries in field 1, and an empty list writes no bytes at all.
    /// </summary>
    public sealed class MsgTaskSyn : IMessage
    {
        /// <summary>
        /// The parser is shared by all callers, and its factory returns a new empty message each
        /// time, so parsed results never share state.
        /// </summary>
        private static readonly MessageParser<MsgTaskSyn> _parser = new MessageParser<MsgTaskSyn>(() => new MsgTaskSyn());

        [DebuggerNonUserCode]
        public static MessageParser<MsgTaskSyn> Parser { get { return _parser; } }

        [DebuggerNonUserCode]
        public MsgTaskSyn()
        {
        }

        public const int TasksFieldNumber = 1;
        /// <summary>
        /// Tag 10 is field 1 with wire type 2 (1 &lt;&lt; 3 | 2), the length-prefixed form in which
        /// each nested sMsgTask is written.
        /// </summary>
        private static readonly FieldCodec<sMsgTask> _repeated_tasks_codec = FieldCodec.ForMessage(10, sMsgTask.Parser);
        /// <summary>
        /// Readonly and created up front, so Tasks is never null and callers add to the list
        /// instead of replacing it.
        /// </summary>
        private readonly RepeatedField<sMsgTask> tasks_ = new RepeatedField<sMsgTask>();

        [DebuggerNonUserCode]
        public RepeatedField<sMsgTask> Tasks
        {
            get { return tasks_; }
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            // Writes one tag-10 entry per task, each followed by that task's length and bytes.
            tasks_.WriteTo(output, _repeated_tasks_codec);
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            // Uses the same codec as WriteTo, so the counted size includes every tag and length
            // prefix.
            size += tasks_.CalculateSize(_repeated_tasks_codec);
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            // ReadTag returns 0 at the end of the input, which ends the loop.
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        // Unknown tags are skipped rather than rejected, so data that carries
                        // extra fields still parses.
                        input.SkipLastField();
                        break;
                    case 10:
                        // Appends rather than replaces, so merging two payloads into one instance
                        // concatenates their task lists.
                        tasks_.AddEntriesFrom(input, _repeated_tasks_codec);
                        break;
                }
            }
        }
    }

    public sealed class MsgTaskRewardReq : IMessage
    {
        private static readonly MessageParser<MsgTaskRewardReq> _parser = new MessageParser<MsgTaskRewardReq>(() => new MsgTaskRewardReq());

        [DebuggerNonUserCode]
        public static MessageParser<MsgTaskRewardReq> Parser { get { return _parser; } }

        [DebuggerNonUserCode]
        public MsgTaskRewardReq()
        {
        }

        public const int CfgIdFieldNumber = 1;
        private int cfgId_;

        [DebuggerNonUserCode]
        public int CfgId
        {
            get { return cfgId_; }
            set { cfgId_ = value; }
        }

        public const int TypeFieldNumber = 2;
        private int type_;

        [DebuggerNonUserCode]
        public int Type
        {
            get { return type_; }
            set { type_ = value; }
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            // Zero fields are left out, so a request with CfgId 0 and Type 0 serializes to zero
            // bytes.
            if (CfgId != 0)
            {
                // The varint tag for field 1 is 1 << 3 | 0 = 8, and for field 2 it is 16, matching
                // the cases MergeFrom reads.
                output.WriteRawTag(8);
                output.WriteInt32(CfgId);
            }
            if (Type != 0)
            {
                output.WriteRawTag(16);
                output.WriteInt32(Type);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (CfgId != 0)
            {
                // One tag byte plus the varint length. For example, CfgId 300 takes 2 varint bytes
                // for a total of 3, and a negative CfgId takes 10 varint bytes for 11.
                size += 1 + CodedOutputStream.ComputeInt32Size(CfgId);
            }
            if (Type != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(Type);
            }
            return size;
        }

        [DebuggerNonUserCode]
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
                        // A repeated field 1 overwrites the earlier value, so the last occurrence
                        // wins.
                        CfgId = input.ReadInt32();
                        break;
                    case 16:
                        Type = input.ReadInt32();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Same field numbers and tags as MsgTaskRewardReq, so bytes written by one parse as the other
    /// with identical values.
    /// </summary>
    public sealed class MsgTaskRewardRes : IMessage
    {
        private static readonly MessageParser<MsgTaskRewardRes> _parser = new MessageParser<MsgTaskRewardRes>(() => new MsgTaskRewardRes());

        [DebuggerNonUserCode]
        public static MessageParser<MsgTaskRewardRes> Parser { get { return _parser; } }

        [DebuggerNonUserCode]
        public MsgTaskRewardRes()
        {
        }

        public const int CfgIdFieldNumber = 1;
        private int cfgId_;

        [DebuggerNonUserCode]
        public int CfgId
        {
            get { return cfgId_; }
            set { cfgId_ = value; }
        }

        public const int TypeFieldNumber = 2;
        private int type_;

        [DebuggerNonUserCode]
        public int Type
        {
            get { return type_; }
            set { type_ = value; }
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            if (CfgId != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(CfgId);
            }
            if (Type != 0)
            {
                output.WriteRawTag(16);
                output.WriteInt32(Type);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (CfgId != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(CfgId);
            }
            if (Type != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(Type);
            }
            return size;
        }

        [DebuggerNonUserCode]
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
                        CfgId = input.ReadInt32();
                        break;
                    case 16:
                        Type = input.ReadInt32();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Has a single varint field 1 (tag 8), so a ChapterId of 0 encodes as an empty message.
    /// </summary>
    public sealed class MsgTaskChapterRewardRes : IMessage
    {
        private static readonly MessageParser<MsgTaskChapterRewardRes> _parser = new MessageParser<MsgTaskChapterRewardRes>(() => new MsgTaskChapterRewardRes());

        [DebuggerNonUserCode]
        public static MessageParser<MsgTaskChapterRewardRes> Parser { get { return _parser; } }

        [DebuggerNonUserCode]
        public MsgTaskChapterRewardRes()
        {
        }

        public const int ChapterIdFieldNumber = 1;
        private int chapterId_;

        [DebuggerNonUserCode]
        public int ChapterId
        {
            get { return chapterId_; }
            set { chapterId_ = value; }
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            if (ChapterId != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(ChapterId);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (ChapterId != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(ChapterId);
            }
            return size;
        }

        [DebuggerNonUserCode]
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
                        ChapterId = input.ReadInt32();
                        break;
                }
            }
        }
    }
}
