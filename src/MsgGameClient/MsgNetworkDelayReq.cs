/*
 * Holds a request counter for a network delay round trip as a single-field protobuf message:
 * WriteTo writes the counter, CalculateSize sizes it and MergeFrom reads it back.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using scg = global::System.Collections.Generic;
#region Messages
namespace MsgGameClient {

    /// <summary>
    /// 网络延迟请求
    /// </summary>
    public sealed class MsgNetworkDelayReq : pb::IMessage {

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<MsgNetworkDelayReq> Parser { get { return _parser; } }

        /// <summary>
        /// 请求发送 客户端自增量
        /// </summary>
        public const int ReqIdFieldNumber = 1;
        /// <summary>
        /// Zero is not written, so a request numbered 0 arrives as an empty message and still reads
        /// back as 0.
        /// </summary>
        private uint reqId_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint ReqId {
            get { return reqId_; }
            set {
                reqId_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            if (ReqId != 0) {
                // Tag 8 = (1 << 3) | 0. Example: ReqId 1 is written as bytes 8, 1, which matches
                // the size of 2 from CalculateSize.
                output.WriteRawTag(8);
                output.WriteUInt32(ReqId);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (ReqId != 0) {
                size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ReqId);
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
                    // If the tag appears more than once, the last value wins. Any other tag is
                    // skipped by the default branch.
                    case 8: {
                        ReqId = input.ReadUInt32();
                        break;
                    }
                }
            }
        }

        private static readonly pb::MessageParser<MsgNetworkDelayReq> _parser = new pb::MessageParser<MsgNetworkDelayReq>(() => new MsgNetworkDelayReq());
    }

}

#endregion
