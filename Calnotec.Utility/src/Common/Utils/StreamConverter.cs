/*
 * Wraps a byte array as a WinRT IBuffer for APIs that take buffers.
 */
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Storage.Streams;

namespace Calnotec.Common.Utils
{
    public static class StreamConverter
    {
        public static IBuffer BytesToBuffer(byte[] bytes)
        {
            return bytes.AsBuffer();
        }
    }
}
