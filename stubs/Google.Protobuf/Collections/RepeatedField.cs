// Replacement for the trimmed protobuf runtime: the list behind every repeated field.
using System.Collections;
using System.Collections.Generic;

namespace Google.Protobuf.Collections
{
    /// <summary>
    /// Only enumeration, Count, an indexer and a few edits are offered, whereas the protobuf class
    /// also implements IList&lt;T&gt;, equality and deep cloning.
    /// </summary>
    public sealed class RepeatedField<T> : IEnumerable<T>
    {
        private readonly List<T> list = new List<T>();

        public int Count { get { return list.Count; } }

        public T this[int index]
        {
            get { return list[index]; }
            set
            {
                ProtoPreconditions.CheckNotNull((object)value, "value");
                list[index] = value;
            }
        }

        public void Add(T item)
        {
            ProtoPreconditions.CheckNotNull((object)item, "item");
            list.Add(item);
        }

        public void AddRange(IEnumerable<T> values)
        {
            foreach (T item in ProtoPreconditions.CheckNotNull(values, "values"))
            {
                Add(item);
            }
        }

        public void RemoveAt(int index) { list.RemoveAt(index); }

        public void Clear() { list.Clear(); }

        public IEnumerator<T> GetEnumerator() { return list.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>
        /// Reads the entries of the tag just read: a packed run when the codec is packed and the
        /// tag is length-delimited, otherwise one element.
        /// </summary>
        public void AddEntriesFrom(CodedInputStream input, FieldCodec<T> codec)
        {
            // A packed run is read only when the codec itself is packed, while the protobuf
            // runtime also accepts a packed run for an unpacked value-type field.
            if (codec.Packed && (input.LastTag & 7) == 2)
            {
                CodedInputStream run = input.ReadLengthDelimited();
                while (!run.IsAtEnd)
                {
                    list.Add(codec.Read(run));
                }
                return;
            }
            Add(codec.Read(input));
        }

        public int CalculateSize(FieldCodec<T> codec)
        {
            if (list.Count == 0)
            {
                return 0;
            }
            int dataSize = 0;
            foreach (T item in list)
            {
                dataSize += codec.Size(item);
            }
            int tagSize = CodedOutputStream.ComputeTagSize(codec.Tag);
            if (codec.Packed)
            {
                return tagSize + CodedOutputStream.ComputeLengthSize(dataSize) + dataSize;
            }
            return tagSize * list.Count + dataSize;
        }

        public void WriteTo(CodedOutputStream output, FieldCodec<T> codec)
        {
            if (list.Count == 0)
            {
                return;
            }
            if (codec.Packed)
            {
                int dataSize = 0;
                foreach (T item in list)
                {
                    dataSize += codec.Size(item);
                }
                output.WriteTag(codec.Tag);
                output.WriteLength(dataSize);
                foreach (T item in list)
                {
                    codec.Write(output, item);
                }
                return;
            }
            foreach (T item in list)
            {
                output.WriteTag(codec.Tag);
                codec.Write(output, item);
            }
        }
    }
}
