// Replacement for the trimmed protobuf runtime: how one element of a repeated field is read,
// written and sized. An int32 codec whose tag has the length-delimited wire type is packed.
using System;

namespace Google.Protobuf
{
    public static class FieldCodec
    {
        public static FieldCodec<int> ForInt32(uint tag)
        {
            return new FieldCodec<int>(tag, (tag & 7) == 2, input => input.ReadInt32(),
                (output, value) => output.WriteInt32(value), CodedOutputStream.ComputeInt32Size);
        }

        public static FieldCodec<T> ForMessage<T>(uint tag, MessageParser<T> parser) where T : IMessage
        {
            return new FieldCodec<T>(tag, false, input =>
            {
                T message = parser.CreateTemplate();
                input.ReadMessage(message);
                return message;
            }, (output, value) => output.WriteMessage(value), value => CodedOutputStream.ComputeMessageSize(value));
        }
    }

    public sealed class FieldCodec<T>
    {
        internal readonly uint Tag;
        internal readonly bool Packed;
        internal readonly Func<CodedInputStream, T> Read;
        internal readonly Action<CodedOutputStream, T> Write;
        internal readonly Func<T, int> Size;

        internal FieldCodec(uint tag, bool packed, Func<CodedInputStream, T> read, Action<CodedOutputStream, T> write, Func<T, int> size)
        {
            Tag = tag;
            Packed = packed;
            Read = read;
            Write = write;
            Size = size;
        }
    }
}
