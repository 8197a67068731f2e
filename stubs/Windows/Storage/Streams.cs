// Stand-in of the Windows Runtime (not on these machines): random-access streams and buffers over .NET
// streams and byte arrays. An input or output stream got at a position reads or writes the same data
// from its own position, leaving the random-access stream's position as it was.
using System;
using System.IO;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
        uint Capacity { get; }

        uint Length { get; set; }
    }

    public sealed partial class Buffer : IBuffer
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

    public interface IOutputStream : IDisposable
    {
        IAsyncOperationWithProgress<uint, uint> WriteAsync(IBuffer buffer);

        IAsyncOperation<bool> FlushAsync();

        internal Stream Stream { get; }
    }

    public interface IRandomAccessStream : IInputStream, IOutputStream
    {
        IInputStream GetInputStreamAt(ulong position);

        IOutputStream GetOutputStreamAt(ulong position);

        ulong Size { get; set; }

        ulong Position { get; }

        void Seek(ulong position);

        internal new Stream Stream { get; }
    }

    public interface IRandomAccessStreamWithContentType : IRandomAccessStream
    {
        string ContentType { get; }
    }

    public partial class RandomAccessStream : IRandomAccessStreamWithContentType
    {
        private readonly Stream stream;

        internal RandomAccessStream(Stream stream)
        {
            this.stream = stream;
            ContentType = "application/octet-stream";
        }

        Stream IRandomAccessStream.Stream
        {
            get { return stream; }
        }

        Stream IInputStream.Stream
        {
            get { return stream; }
        }

        Stream IOutputStream.Stream
        {
            get { return stream; }
        }

        public string ContentType { get; internal set; }

        public IInputStream GetInputStreamAt(ulong position)
        {
            return new StreamAt(stream, position);
        }

        public IOutputStream GetOutputStreamAt(ulong position)
        {
            return new StreamAt(stream, position);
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

        public IAsyncOperationWithProgress<uint, uint> WriteAsync(IBuffer buffer)
        {
            return StreamAt.Write(stream, buffer);
        }

        public IAsyncOperation<bool> FlushAsync()
        {
            stream.Flush();
            return AsyncInfoFactory.From(true);
        }

        public void Dispose()
        {
            stream.Dispose();
        }
    }

    public sealed partial class InMemoryRandomAccessStream : RandomAccessStream
    {
        public InMemoryRandomAccessStream()
            : base(new MemoryStream())
        {
        }
    }

    /// <summary>An input and output stream over the data of another stream, from its own position.</summary>
    internal sealed class StreamAt : Stream, IInputStream, IOutputStream
    {
        private readonly Stream inner;

        private long position;

        internal StreamAt(Stream inner, ulong position)
        {
            this.inner = inner;
            this.position = (long)position;
        }

        Stream IInputStream.Stream
        {
            get { return this; }
        }

        Stream IOutputStream.Stream
        {
            get { return this; }
        }

        public override bool CanRead
        {
            get { return inner.CanRead; }
        }

        public override bool CanSeek
        {
            get { return true; }
        }

        public override bool CanWrite
        {
            get { return inner.CanWrite; }
        }

        public override long Length
        {
            get { return inner.Length; }
        }

        public override long Position
        {
            get { return position; }
            set { position = value; }
        }

        internal static IAsyncOperationWithProgress<uint, uint> Write(Stream stream, IBuffer buffer)
        {
            // This stub accepts only its own Buffer, and any other IBuffer fails this cast with
            // InvalidCastException; Windows accepts any IBuffer implementation.
            var data = (Buffer)buffer;
            // The bytes are written before this method returns, and the operation reports Length
            // as already written; in Windows the write goes on after the call returns.
            stream.Write(data.Data, 0, (int)data.Length);
            return new AsyncOperationWithProgress<uint, uint>((token, progress) => global::System.Threading.Tasks.Task.FromResult(data.Length));
        }

        public IAsyncOperationWithProgress<uint, uint> WriteAsync(IBuffer buffer)
        {
            return Write(this, buffer);
        }

        public IAsyncOperation<bool> FlushAsync()
        {
            inner.Flush();
            return AsyncInfoFactory.From(true);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (inner)
            {
                var saved = inner.Position;
                inner.Position = position;
                var read = inner.Read(buffer, offset, count);
                position += read;
                inner.Position = saved;
                return read;
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            lock (inner)
            {
                var saved = inner.Position;
                inner.Position = position;
                inner.Write(buffer, offset, count);
                position += count;
                inner.Position = saved;
            }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            position = origin == SeekOrigin.Begin ? offset : origin == SeekOrigin.Current ? position + offset : Length + offset;
            return position;
        }

        public override void SetLength(long value)
        {
            inner.SetLength(value);
        }

        public override void Flush()
        {
            inner.Flush();
        }
    }

    /// <summary>Collects written values and stores them into the output stream.</summary>
    public sealed partial class DataWriter : IDisposable
    {
        private readonly MemoryStream pending = new MemoryStream();

        private readonly IOutputStream stream;

        public DataWriter(IOutputStream outputStream)
        {
            stream = outputStream;
        }

        public void WriteBytes(byte[] value)
        {
            pending.Write(value, 0, value.Length);
        }

        public IAsyncOperation<uint> StoreAsync()
        {
            var count = (uint)pending.Length;
            pending.Position = 0;
            pending.CopyTo(stream.Stream);
            pending.SetLength(0);
            return AsyncInfoFactory.From(count);
        }

        public void Dispose()
        {
            stream.Dispose();
        }
    }
}

namespace System.IO
{
    public static partial class WindowsRuntimeStreamExtensions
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

        public static IRandomAccessStream AsRandomAccessStream(this Stream stream)
        {
            return new RandomAccessStream(stream);
        }
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public static partial class WindowsRuntimeBufferExtensions
    {
        public static IBuffer AsBuffer(this byte[] source)
        {
            return new global::Windows.Storage.Streams.Buffer(0) { Data = source, Length = (uint)source.Length };
        }

        public static byte[] ToArray(this IBuffer source)
        {
            // As in the write path, only this stub's Buffer can be cast here; Windows takes any
            // IBuffer.
            var buffer = (global::Windows.Storage.Streams.Buffer)source;
            var result = new byte[buffer.Length];
            Array.Copy(buffer.Data, result, result.Length);
            return result;
        }

        /// <summary>A stream over the buffer's bytes: reading and writing it reads and writes the buffer itself.</summary>
        public static Stream AsStream(this IBuffer source)
        {
            var buffer = (global::Windows.Storage.Streams.Buffer)source;
            return new MemoryStream(buffer.Data, 0, (int)buffer.Length, true);
        }
    }
}
