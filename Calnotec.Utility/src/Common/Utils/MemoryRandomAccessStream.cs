/*
 * Copies bytes or a stream into an in-memory WinRT random-access stream, for APIs that take
 * IRandomAccessStream.
 */
using System.IO;
using System.Threading.Tasks;
using Windows.Storage.Streams;

namespace Calnotec.Common.Utils
{
    public static class MemoryRandomAccessStream
    {
        public static async Task<IRandomAccessStream> CreateMemoryRandomAccessStream(byte[] data)
        {
            var stream = new InMemoryRandomAccessStream();
            await stream.AsStream().WriteAsync(data, 0, data.Length);
            // Rewinds so readers start at the first byte rather than at the end the write left.
            stream.Seek(0);
            return stream;
        }

        public static async Task<IRandomAccessStream> CreateMemoryRandomAccessStream(Stream data)
        {
            var stream = new InMemoryRandomAccessStream();
            // Copies from data's current position to its end. The source is neither rewound nor
            // disposed.
            await data.CopyToAsync(stream.AsStream());
            stream.Seek(0);
            return stream;
        }
    }
}
