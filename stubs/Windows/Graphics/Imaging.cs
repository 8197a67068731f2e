// Stand-in of the Windows Runtime (not on these machines): there is no image codec here. A decoder keeps
// the encoded bytes as its "pixels" and an encoder writes the pixels it is given, so images pass through
// unchanged (a transcoding encoder writes the decoded image's bytes as they were); sizes are those the
// image header gives, and the display reports the phone's 96 dpi.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Graphics.Imaging
{
    public enum BitmapInterpolationMode { NearestNeighbor, Linear, Cubic, Fant }

    public enum BitmapRotation { None, Clockwise90Degrees, Clockwise180Degrees, Clockwise270Degrees }

    public enum BitmapPixelFormat { Rgba8, Bgra8 }

    public enum BitmapAlphaMode { Premultiplied, Straight, Ignore }

    public enum ExifOrientationMode { IgnoreExifOrientation, RespectExifOrientation }

    public enum ColorManagementMode { DoNotColorManage, ColorManageToSRgb }

    public partial class BitmapTransform
    {
        public uint ScaledWidth { get; set; }

        public uint ScaledHeight { get; set; }

        public BitmapRotation Rotation { get; set; }

        public BitmapInterpolationMode InterpolationMode { get; set; }
    }

    public partial class BitmapTypedValue
    {
        public BitmapTypedValue(object value, PropertyType type)
        {
            Value = value;
            Type = type;
        }

        public object Value { get; private set; }

        public PropertyType Type { get; private set; }
    }

    public partial class BitmapPropertySet : Dictionary<string, BitmapTypedValue>
    {
    }

    public partial class PixelDataProvider
    {
        private readonly byte[] pixels;

        internal PixelDataProvider(byte[] pixels)
        {
            this.pixels = pixels;
        }

        public byte[] DetachPixelData()
        {
            return pixels;
        }
    }

    public sealed partial class BitmapCodecInformation
    {
        internal BitmapCodecInformation(Guid codecId)
        {
            CodecId = codecId;
        }

        public Guid CodecId { get; private set; }
    }

    public partial class BitmapDecoder
    {
        private readonly byte[] data;

        private BitmapDecoder(byte[] data)
        {
            this.data = data;
            int width, height;
            ImageHeader.ReadSize(data, out width, out height);
            PixelWidth = (uint)width;
            PixelHeight = (uint)height;
        }

        internal byte[] Data
        {
            get { return data; }
        }

        public uint FrameCount
        {
            // Always 1 here, even for a multi-frame GIF, which the runtime reports frame by frame.
            get { return 1; }
        }

        public uint PixelWidth { get; private set; }

        public uint PixelHeight { get; private set; }

        public double DpiX
        {
            // Fixed at 96 whatever the file's header records, where the runtime reads the
            // resolution from the image.
            get { return 96; }
        }

        public double DpiY
        {
            get { return 96; }
        }

        public static IAsyncOperation<BitmapDecoder> CreateAsync(IRandomAccessStream stream)
        {
            var copy = new MemoryStream();
            stream.AsStream().CopyTo(copy);
            return AsyncInfoFactory.From(new BitmapDecoder(copy.ToArray()));
        }

        public IAsyncOperation<PixelDataProvider> GetPixelDataAsync(BitmapPixelFormat pixelFormat, BitmapAlphaMode alphaMode,
            BitmapTransform transform, ExifOrientationMode exifOrientationMode, ColorManagementMode colorManagementMode)
        {
            // Every argument is ignored: the bytes returned are the encoded file as read, not
            // pixels decoded in the asked format, size or rotation as the runtime gives.
            return AsyncInfoFactory.From(new PixelDataProvider(data));
        }
    }

    public partial class BitmapEncoder
    {
        public static readonly Guid JpegEncoderId = new Guid("1a34f5c1-4a5a-46dc-b644-1f4567e7a676");

        public static readonly Guid PngEncoderId = new Guid("27949969-876a-41d7-9447-568f6a35a4dc");

        public static readonly Guid GifEncoderId = new Guid("114f5598-0b22-40a0-86a1-c83ea495adbd");

        private readonly IRandomAccessStream stream;

        private byte[] pixels = new byte[0];

        private BitmapEncoder(Guid encoderId, IRandomAccessStream stream)
        {
            this.stream = stream;
            EncoderInformation = new BitmapCodecInformation(encoderId);
            BitmapTransform = new BitmapTransform();
        }

        public BitmapCodecInformation EncoderInformation { get; private set; }

        public BitmapTransform BitmapTransform { get; private set; }

        public static IAsyncOperation<BitmapEncoder> CreateAsync(Guid encoderId, IRandomAccessStream stream)
        {
            return AsyncInfoFactory.From(new BitmapEncoder(encoderId, stream));
        }

        /// <summary>An encoder of the decoded image's format (known from its header), holding its bytes.</summary>
        public static IAsyncOperation<BitmapEncoder> CreateForTranscodingAsync(IRandomAccessStream stream, BitmapDecoder bitmapDecoder)
        {
            var data = bitmapDecoder.Data;
            var codec = data.Length > 3 && data[0] == 'G' && data[1] == 'I' && data[2] == 'F' ? GifEncoderId
                : data.Length > 3 && data[0] == 0x89 && data[1] == 'P' ? PngEncoderId : JpegEncoderId;
            return AsyncInfoFactory.From(new BitmapEncoder(codec, stream) { pixels = data });
        }

        public IAsyncAction GoToNextFrameAsync()
        {
            // No new frame is started here: a later SetPixelData replaces the earlier bytes, so
            // only the last frame is written.
            return AsyncInfoFactory.Done();
        }

        public static IAsyncOperation<BitmapEncoder> CreateAsync(Guid encoderId, IRandomAccessStream stream, IEnumerable<KeyValuePair<string, BitmapTypedValue>> encodingOptions)
        {
            return CreateAsync(encoderId, stream);
        }

        /// <summary>
        /// Only the byte array is kept; format, size and dpi are ignored, and FlushAsync writes
        /// these bytes as they are, where the runtime encodes them with the chosen codec.
        /// </summary>
        public void SetPixelData(BitmapPixelFormat pixelFormat, BitmapAlphaMode alphaMode, uint width, uint height, double dpiX, double dpiY, byte[] pixels)
        {
            this.pixels = pixels;
        }

        public IAsyncAction FlushAsync()
        {
            stream.AsStream().Write(pixels, 0, pixels.Length);
            return AsyncInfoFactory.Done();
        }
    }
}

namespace Windows.Graphics.Display
{
    public partial class DisplayInformation
    {
        public float LogicalDpi
        {
            get { return 96; }
        }

        public static DisplayInformation GetForCurrentView()
        {
            return new DisplayInformation();
        }
    }
}

namespace Windows.UI.Xaml.Media.Imaging
{
    using global::System.Runtime.InteropServices.WindowsRuntime;

    /// <summary>Nothing is rendered here, so a capture holds no pixels.</summary>
    public partial class RenderTargetBitmap
    {
        public int PixelWidth { get; private set; }

        public int PixelHeight { get; private set; }

        public IAsyncAction RenderAsync(UIElement element)
        {
            return AsyncInfoFactory.Done();
        }

        public IAsyncOperation<IBuffer> GetPixelsAsync()
        {
            return AsyncInfoFactory.From(new byte[0].AsBuffer());
        }
    }
}
