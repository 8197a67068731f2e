// Stand-in of the Windows Runtime (not on these machines): random-access streams and buffers over .NET
// streams and byte arrays.
using System;
using System.IO;
using Windows.Storage.Streams;

namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
        uint Capacity { get; }

        uint Length { get; set; }
    }

    public sealed class Buffer : IBuffer
    {
        internal byte[] Data;

        public Buffer(uint capacity)
        {
            Data = new byte[capacity];
        }

        public uint Capacity
        {
            get { return (uint)Data.Length; }
        }

        public uint Length { get; set; }
    }

    public interface IInputStream : IDisposable
    {
        internal Stream Stream { get; }
    }

    public interface IRandomAccessStream : IDisposable
    {
        IInputStream GetInputStreamAt(ulong position);

        ulong Size { get; set; }

        ulong Position { get; }

        void Seek(ulong position);

        internal Stream Stream { get; }
    }

    public class RandomAccessStream : IRandomAccessStream, IInputStream
    {
        private readonly Stream stream;

        internal RandomAccessStream(Stream stream)
        {
            this.stream = stream;
        }

        Stream IRandomAccessStream.Stream
        {
            get { return stream; }
        }

        Stream IInputStream.Stream
        {
            get { return stream; }
        }

        /// <summary>This stream, read on from the position.</summary>
        public IInputStream GetInputStreamAt(ulong position)
        {
            Seek(position);
            return this;
        }

        public ulong Size
        {
            get { return (ulong)stream.Length; }
            set { stream.SetLength((long)value); }
        }

        public ulong Position
        {
            get { return (ulong)stream.Position; }
        }

        public void Seek(ulong position)
        {
            stream.Position = (long)position;
        }

        public void Dispose()
        {
            stream.Dispose();
        }
    }

    public sealed class InMemoryRandomAccessStream : RandomAccessStream
    {
        public InMemoryRandomAccessStream()
            : base(new MemoryStream())
        {
        }
    }
}

namespace System.IO
{
    public static class WindowsRuntimeStreamExtensions
    {
        /// <summary>The .NET stream behind a random-access stream; position and data are shared.</summary>
        public static Stream AsStream(this IRandomAccessStream windowsRuntimeStream)
        {
            return windowsRuntimeStream.Stream;
        }

        public static Stream AsStreamForRead(this IInputStream windowsRuntimeStream)
        {
            return windowsRuntimeStream.Stream;
        }
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public static class WindowsRuntimeBufferExtensions
    {
        public static IBuffer AsBuffer(this byte[] source)
        {
            return new global::Windows.Storage.Streams.Buffer(0) { Data = source, Length = (uint)source.Length };
        }

        public static byte[] ToArray(this IBuffer source)
        {
            var buffer = (global::Windows.Storage.Streams.Buffer)source;
            var result = new byte[buffer.Length];
            Array.Copy(buffer.Data, result, result.Length);
            return result;
        }
    }
}
