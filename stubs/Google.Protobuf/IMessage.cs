// Replacement for the trimmed protobuf runtime: the non-generic message contract, its parser and
// the byte-array helpers. The wire encoding itself is handed on to the Google.Protobuf NuGet package.
using System;

namespace Google.Protobuf
{
    /// <summary>
    /// The protobuf interface also carries a Descriptor property, which is left out here.
    /// </summary>
    public interface IMessage
    {
        void MergeFrom(CodedInputStream input);
        void WriteTo(CodedOutputStream output);
        int CalculateSize();
    }

    /// <summary>
    /// Unlike the protobuf parser, this one has no ParseFrom methods, and messages come only from
    /// the factory.
    /// </summary>
    public class MessageParser<T> where T : IMessage
    {
        private readonly Func<T> factory;

        public MessageParser(Func<T> factory)
        {
            this.factory = factory;
        }

        internal T CreateTemplate()
        {
            return factory();
        }
    }

    public static class MessageExtensions
    {
        public static byte[] ToByteArray(this IMessage message)
        {
            ProtoPreconditions.CheckNotNull(message, "message");
            byte[] result = new byte[message.CalculateSize()];
            CodedOutputStream output = new CodedOutputStream(result);
            message.WriteTo(output);
            output.CheckNoSpaceLeft();
            return result;
        }

        public static void MergeFrom(this IMessage message, byte[] data)
        {
            ProtoPreconditions.CheckNotNull(message, "message");
            ProtoPreconditions.CheckNotNull(data, "data");
            message.MergeFrom(new CodedInputStream(data));
        }
    }

    public static class ProtoPreconditions
    {
        public static T CheckNotNull<T>(T value, string name) where T : class
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
            return value;
        }
    }
}
