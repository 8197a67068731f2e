/*
 * Turns image bytes or streams into new encoded images held in memory: JPEGs kept under a kilobyte
 * budget, JPEGs at a chosen quality, images at set pixel sizes, or rotated images, plus snapshots
 * of XAML elements. Each image method first builds a BitmapDecoder through GetDecoder and then
 * passes it to the decoder overload of ReEncodeImage. That overload reads the pixels through a
 * BitmapTransform and writes them out with a new BitmapEncoder. The methods are static and share
 * no state, and every stream they return is rewound to its start.
 */
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Graphics.Display;
using Windows.Graphics.Imaging;
using Windows.Storage.Streams;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media.Imaging;
using Calnotec.Common.Utils;

namespace Calnotec.Utility.Helpers
{
    /// <summary>
    /// 	图片助手类
    /// </summary>
    public class ImageHelper
    {
        /// <summary>
        /// 按照指定文件大小压缩图片
        /// </summary>
        /// <param name="stream">文件流</param>
        /// <param name="maxSize">文件最大字节数，以 k 为单位</param>
        /// <returns>压缩后的文件流</returns>
        public static async Task<InMemoryRandomAccessStream> Compress(Stream stream, ulong maxSize = 300)
        {
            // The budget comes in as kilobytes and is turned into bytes here, because it is
            // compared with the stream's byte Size below.
            maxSize *= 1024;

            var decoder = await GetDecoder(stream);
            // The first try keeps the original dimensions at the default quality of 0.8, so an
            // image that is already small enough is only re-encoded as JPEG.
            var fullSize = await ReEncodeImage(decoder, decoder.PixelWidth, decoder.PixelHeight, BitmapRotation.None, BitmapEncoder.JpegEncoderId);
            if (fullSize.Size <= maxSize)
            {
                return fullSize;
            }
            // For example, a 900 KB first result against a 300 KB budget gives a ratio of 3.0, so
            // a 3000×1500 image is encoded again at 1000×500.
            var ratio = fullSize.Size * 1.0 / maxSize;
            // Each side is divided by the full ratio, so the pixel count falls by the ratio
            // squared. The second result is returned without checking its size again.
            // Convert.ToUInt32 rounds the double to the nearest whole number.
            return await ReEncodeImage(decoder, Convert.ToUInt32(decoder.PixelWidth / ratio),
                                Convert.ToUInt32(decoder.PixelHeight / ratio),
                                BitmapRotation.None, BitmapEncoder.JpegEncoderId);
        }

        /// <summary>
        /// Works the same way as the Stream overload above, with the decoder built from a byte
        /// array instead.
        /// </summary>
        public static async Task<InMemoryRandomAccessStream> Compress(byte[] data, ulong maxSize = 300)
        {
            maxSize *= 1024;

            var decoder = await GetDecoder(data);
            var fullSize = await ReEncodeImage(decoder, decoder.PixelWidth, decoder.PixelHeight, BitmapRotation.None, BitmapEncoder.JpegEncoderId);
            if (fullSize.Size <= maxSize)
            {
                return fullSize;
            }
            var ratio = fullSize.Size * 1.0 / maxSize;
            return await ReEncodeImage(decoder, Convert.ToUInt32(decoder.PixelWidth / ratio),
                                Convert.ToUInt32(decoder.PixelHeight / ratio),
                                BitmapRotation.None, BitmapEncoder.JpegEncoderId);
        }

        /// <summary>
        /// 按图片质量压缩图片
        /// </summary>
        public static async Task<InMemoryRandomAccessStream> Compress(byte[] data, double ratio, double quality = 0.8)
        {
            var decoder = await GetDecoder(data);
            // Keeps the original pixel dimensions and only re-encodes as JPEG at the given
            // quality, from 0 to 1.
            return await ReEncodeImage(decoder, decoder.PixelWidth, decoder.PixelHeight, BitmapRotation.None, BitmapEncoder.JpegEncoderId, quality);
        }

        /// <summary>
        /// 按图片质量压缩图片
        /// </summary>
        public static async Task<InMemoryRandomAccessStream> Compress(Stream stream, double ratio, double quality = 0.8)
        {
            var decoder = await GetDecoder(stream);
            return await ReEncodeImage(decoder, decoder.PixelWidth, decoder.PixelHeight, BitmapRotation.None, BitmapEncoder.JpegEncoderId, quality);
        }

        /// <summary>
        /// 修改图片尺寸（80%的质量）
        /// </summary>
        public static async Task<InMemoryRandomAccessStream> Resize(Stream stream, uint width, uint height, double quality = 0.8)
        {
            // Uses the JPEG encoder. The width and height are used exactly as given, so the aspect
            // ratio is not kept unless the caller keeps it.
            return await Resize(stream, width, height, BitmapEncoder.JpegEncoderId, quality);
        }

        /// <summary>
        /// 修改图片尺寸
        /// </summary>
        public static async Task<InMemoryRandomAccessStream> Resize(Stream stream, uint width, uint height, Guid encoderId, double quality = 0.8)
        {
            var decoder = await GetDecoder(stream);
            // Scales to exactly width × height. The quality only takes effect when encoderId is
            // the JPEG encoder.
            return await ReEncodeImage(decoder, width, height, BitmapRotation.None, encoderId, quality);
        }


        /// <summary>
        /// 修改图片尺寸（80%的质量）
        /// </summary>
        public static async Task<InMemoryRandomAccessStream> Resize(byte[] data, uint width, uint height, double quality = 0.8)
        {
            return await Resize(data, width, height, BitmapEncoder.JpegEncoderId, quality);
        }

        /// <summary>
        /// 修改图片尺寸
        /// </summary>
        public static async Task<InMemoryRandomAccessStream> Resize(byte[] data, uint width, uint height, Guid encoderId, double quality = 0.8)
        {
            var decoder = await GetDecoder(data);
            return await ReEncodeImage(decoder, width, height, BitmapRotation.None, encoderId, quality);
        }

        /// <summary>
        /// 旋转、变换图片
        /// </summary>
        public static async Task<InMemoryRandomAccessStream> Rotate(byte[] data, BitmapRotation rotation, Guid encoderId, double quality = 0.8)
        {
            var decoder = await GetDecoder(data);
            // Passes the original dimensions. ReEncodeImage swaps them for the encoder when the
            // turn is 90 or 270 degrees.
            return await ReEncodeImage(decoder, decoder.PixelWidth, decoder.PixelHeight, rotation, encoderId, quality);
        }

        /// <summary>
        /// 旋转、变换图片
        /// </summary>
        public static async Task<InMemoryRandomAccessStream> Rotate(Stream stream, BitmapRotation rotation, Guid encoderId, double quality = 0.8)
        {
            var decoder = await GetDecoder(stream);
            return await ReEncodeImage(decoder, decoder.PixelWidth, decoder.PixelHeight, rotation, encoderId, quality);
        }

        /// <summary>
        /// 获取图片像素
        /// </summary>
        public static async Task<Size> GetPixelSize(byte[] data)
        {
            var decoder = await GetDecoder(data);
            // PixelWidth and PixelHeight are the decoder's stored frame size, read without
            // decoding any pixels and before any EXIF orientation is applied.
            return new Size(decoder.PixelWidth, decoder.PixelHeight);
        }


        /// <summary>
        /// 获取图片像素
        /// </summary>
        public static async Task<Size> GetPixelSize(Stream stream)
        {
            var decoder = await GetDecoder(stream);
            return new Size(decoder.PixelWidth, decoder.PixelHeight);
        }


        /// <summary>
        /// 获取文件解码器
        /// </summary>
        private static async Task<BitmapDecoder> GetDecoder(byte[] data)
        {
            var stream = await MemoryRandomAccessStream.CreateMemoryRandomAccessStream(data);
            // BitmapDecoder.CreateAsync detects the image format from the stream's content and
            // fails if the data is not a supported image.
            return await BitmapDecoder.CreateAsync(stream);
        }


        /// <summary>
        /// 获取文件解码器
        /// </summary>
        private static async Task<BitmapDecoder> GetDecoder(Stream stream)
        {
            var memoryStream = await MemoryRandomAccessStream.CreateMemoryRandomAccessStream(stream);
            // Builds the decoder on the random-access stream from MemoryRandomAccessStream, since
            // BitmapDecoder cannot read a .NET Stream directly.
            return await BitmapDecoder.CreateAsync(memoryStream);
        }

        /// <summary>
        /// 指定UIElement 控件捕获快照
        /// </summary>
        /// <param name="element">UIElement 对象 如Button 、Image等</param>
        /// <returns></returns>
        public static async Task<RenderTargetBitmap> Capture(UIElement element)
        {
            var bitmapSource = new RenderTargetBitmap();
            // RenderAsync draws the element's current visual tree. The element generally has to be
            // in the live visual tree for the result to hold its content.
            await bitmapSource.RenderAsync(element);
            return bitmapSource;
        }



        /// <summary>
        /// 指定UIElement 控件捕获快照
        /// </summary>
        /// <param name="element">UIElement 对象 如Button 、Image等</param>
        /// <returns></returns>
        public static async Task<InMemoryRandomAccessStream> CaptureToStream(UIElement element)
        {
            var rtb = await Capture(element);
            //获取像素 
            var pixBuffer = await rtb.GetPixelsAsync();
            //将像素编码为byte[] 
            var stream = new InMemoryRandomAccessStream();

            var encoder = await BitmapEncoder.CreateAsync(BitmapEncoder.PngEncoderId, stream);
            // GetPixelsAsync returns BGRA8 data, which is why Bgra8 is used here. Ignore drops the
            // alpha channel from the PNG.
            encoder.SetPixelData(BitmapPixelFormat.Bgra8,
                BitmapAlphaMode.Ignore,
                (uint)rtb.PixelWidth,
                (uint)rtb.PixelHeight,
                DisplayInformation.GetForCurrentView().LogicalDpi,
                DisplayInformation.GetForCurrentView().LogicalDpi,
                pixBuffer.ToArray());
            await encoder.FlushAsync();

            // The encoder leaves the position at the end of the data, so the stream is rewound for
            // callers that read it next.
            stream.Seek(0);

            return stream;
        }

        /// <summary>
        /// 重新编码图片（常用重置文件大小/质量）
        /// </summary>
        private static async Task<InMemoryRandomAccessStream> ReEncodeImage(byte[] data, uint width, uint height, 
                                     BitmapRotation rotation, Guid encoderId, double quality = 0.80)
        {
            // Builds a fresh decoder and hands it to the overload below, which does all the work.
            var decoder = await GetDecoder(data);

            return await ReEncodeImage(decoder, width, height, rotation, encoderId, quality);
        }

        /// <summary>
        /// 重新编码图片（常用重置文件大小/质量）
        /// </summary>
        private static async Task<InMemoryRandomAccessStream> ReEncodeImage(BitmapDecoder decoder, uint width, uint height, 
                                     BitmapRotation rotation, Guid encoderId, double quality = .80)
        {
            var transform = new BitmapTransform();
            transform.ScaledWidth = width;
            transform.ScaledHeight = height;
            transform.Rotation = rotation;
            // The transform scales to width × height and then rotates. RespectExifOrientation also
            // applies the file's EXIF orientation, so a photo tagged as rotated comes out upright
            // before the requested rotation is added.
            PixelDataProvider pixelData = await decoder.GetPixelDataAsync(
                BitmapPixelFormat.Rgba8,
                BitmapAlphaMode.Straight,
                transform,
                ExifOrientationMode.RespectExifOrientation,
                ColorManagementMode.DoNotColorManage);
            //read the pixels
            var pixels = pixelData.DetachPixelData();

            //write to stream
            // Only the JPEG encoder takes a quality option.
            var resultProperties = new BitmapPropertySet();
            // The quality has to be typed as Single, because the ImageQuality encoder option
            // expects a single-precision value from 0 to 1.
            var imageQualityValue = new BitmapTypedValue(quality, Windows.Foundation.PropertyType.Single);
            if (encoderId == BitmapEncoder.JpegEncoderId)
            {
                resultProperties.Add("ImageQuality", imageQualityValue);
            }
            var stream = new InMemoryRandomAccessStream();
            var encoder = await BitmapEncoder.CreateAsync(encoderId, stream, resultProperties);
            // A quarter turn either way swaps the width and height of the pixels.
            var turned = rotation == BitmapRotation.Clockwise90Degrees || rotation == BitmapRotation.Clockwise270Degrees;
            // The pixel format, alpha mode and dimensions must match the buffer read above. For
            // example, 400×300 with Clockwise90Degrees yields 300×400 pixels, so 300 and 400 are
            // written.
            encoder.SetPixelData(
                BitmapPixelFormat.Rgba8,
                BitmapAlphaMode.Straight,
                turned ? height : width,
                turned ? width : height,
                decoder.DpiX,
                decoder.DpiY,
                pixels);

            // FlushAsync writes the encoded image into the stream. Nothing is readable before it
            // finishes.
            await encoder.FlushAsync();

            // Rewinds the stream so callers can read or send it from the first byte, and so that
            // Size reflects the whole image for Compress.
            stream.Seek(0);

            return stream;
        }
    }
}
