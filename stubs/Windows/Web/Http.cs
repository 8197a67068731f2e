// Stand-in of the Windows Runtime (not on these machines): the WinRT HTTP client, over .NET's HttpClient
// (so the process's proxy settings apply).
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Web.Http
{
    public struct HttpProgress
    {
        public ulong BytesReceived;

        public ulong? TotalBytesToReceive;
    }

    public sealed partial class HttpClient : IDisposable
    {
        private readonly global::System.Net.Http.HttpClient client = new global::System.Net.Http.HttpClient();

        public IAsyncOperationWithProgress<IBuffer, HttpProgress> GetBufferAsync(Uri uri)
        {
            return new AsyncOperationWithProgress<IBuffer, HttpProgress>(async (token, progress) =>
            {
                var bytes = await client.GetByteArrayAsync(uri, token);
                return bytes.AsBuffer();
            });
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }
}
