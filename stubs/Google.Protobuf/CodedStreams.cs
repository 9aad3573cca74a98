// Replacement for the trimmed protobuf runtime: the coded streams the message classes read and
// write. Varints, lengths, strings, tags and field skipping are done by the NuGet package.
extern alias wire;

namespace Google.Protobuf
{
    /// <summary>
    /// Adapts the package's wire-level coded streams to the Google.Protobuf names the message
    /// classes call, and most members just forward to the wrapped stream. Nested messages are read
    /// and written through ReadMessage and WriteMessage with a length prefix.
    /// </summary>
    public sealed class CodedInputStream
    {
        private readonly wire::Google.Protobuf.CodedInputStream input;
        private uint lastTag;

        public CodedInputStream(byte[] buffer)
        {
            input = new wire::Google.Protobuf.CodedInputStream(ProtoPreconditions.CheckNotNull(buffer, "buffer"));
        }

        internal uint LastTag { get { return lastTag; } }

        internal bool IsAtEnd { get { return input.IsAtEnd; } }

        /// <summary>Returns 0 at the end of the input.</summary>
        public uint ReadTag() { return lastTag = input.ReadTag(); }

        public void SkipLastField() { input.SkipLastField(); }

        public bool ReadBool() { return input.ReadBool(); }

        public int ReadInt32() { return input.ReadInt32(); }

        public long ReadInt64() { return input.ReadInt64(); }

        public uint ReadUInt32() { return input.ReadUInt32(); }

        public ulong ReadUInt64() { return input.ReadUInt64(); }

        public string ReadString() { return input.ReadString(); }

        /// <summary>Reads one length-delimited run as its own stream.</summary>
        internal CodedInputStream ReadLengthDelimited()
        {
            return new CodedInputStream(input.ReadBytes().ToByteArray());
        }

        /// <summary>Merges a length-delimited sub-message into an existing instance.</summary>
        public void ReadMessage(IMessage builder)
        {
            // Each sub-message is parsed from its own copied stream, so no nesting depth is
            // counted here. Google.Protobuf's ReadMessage does count it and throws once the
            // recursion limit is passed.
            builder.MergeFrom(ReadLengthDelimited());
        }
    }

    public sealed class CodedOutputStream
    {
        private readonly wire::Google.Protobuf.CodedOutputStream output;

        public CodedOutputStream(byte[] flatArray)
        {
            output = new wire::Google.Protobuf.CodedOutputStream(flatArray);
        }

        internal void CheckNoSpaceLeft() { output.CheckNoSpaceLeft(); }

        internal void WriteTag(uint tag) { output.WriteTag(tag); }

        internal void WriteLength(int length) { output.WriteLength(length); }

        public void WriteRawTag(byte b1) { output.WriteRawTag(b1); }

        public void WriteRawTag(byte b1, byte b2) { output.WriteRawTag(b1, b2); }

        public void WriteBool(bool value) { output.WriteBool(value); }

        public void WriteInt32(int value) { output.WriteInt32(value); }

        public void WriteInt64(long value) { output.WriteInt64(value); }

        public void WriteUInt32(uint value) { output.WriteUInt32(value); }

        public void WriteUInt64(ulong value) { output.WriteUInt64(value); }

        public void WriteString(string value) { output.WriteString(value); }

        public void WriteMessage(IMessage value)
        {
            output.WriteLength(value.CalculateSize());
            value.WriteTo(this);
        }

        internal static int ComputeTagSize(uint tag) { return wire::Google.Protobuf.CodedOutputStream.ComputeRawVarint32Size(tag); }

        internal static int ComputeLengthSize(int length) { return wire::Google.Protobuf.CodedOutputStream.ComputeLengthSize(length); }

        public static int ComputeInt32Size(int value) { return wire::Google.Protobuf.CodedOutputStream.ComputeInt32Size(value); }

        public static int ComputeInt64Size(long value) { return wire::Google.Protobuf.CodedOutputStream.ComputeInt64Size(value); }

        public static int ComputeUInt32Size(uint value) { return wire::Google.Protobuf.CodedOutputStream.ComputeUInt32Size(value); }

        public static int ComputeUInt64Size(ulong value) { return wire::Google.Protobuf.CodedOutputStream.ComputeUInt64Size(value); }

        public static int ComputeStringSize(string value) { return wire::Google.Protobuf.CodedOutputStream.ComputeStringSize(value); }

        public static int ComputeMessageSize(IMessage value)
        {
            int size = value.CalculateSize();
            return ComputeLengthSize(size) + size;
        }
    }
}
