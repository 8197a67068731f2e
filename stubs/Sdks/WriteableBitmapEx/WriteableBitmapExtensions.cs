// Stand-in of WriteableBitmapEx (not served here): its two loading extensions, on the WinRT stand-in's
// bitmaps (which have no image decoder).
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Storage.Streams;

namespace Windows.UI.Xaml.Media.Imaging
{
    public static partial class WriteableBitmapExtensions
    {
        /// <summary>Loads the image in the stream into the bitmap.</summary>
        public static Task<WriteableBitmap> FromStream(this WriteableBitmap bmp, IRandomAccessStream stream)
        {
            bmp.SetSource(stream);
            return Task.FromResult(bmp);
        }

        /// <summary>Copies raw pixel bytes (BGRA) into the bitmap, as far as both reach.</summary>
        public static WriteableBitmap FromByteArray(this WriteableBitmap bmp, byte[] buffer)
        {
            using (var pixels = bmp.PixelBuffer.AsStream())
            {
                pixels.Write(buffer, 0, (int)Math.Min(buffer.Length, bmp.PixelBuffer.Length));
            }
            return bmp;
        }
    }
}
