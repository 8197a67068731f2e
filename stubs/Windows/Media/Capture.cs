// Stand-in of the Windows Runtime (not on these machines): devices and the camera. This machine has no
// camera, so no capture device is found and capturing fails, as on a phone without one.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.Devices.Enumeration;
using Windows.Foundation;
using Windows.Media.MediaProperties;
using Windows.Storage;

namespace Windows.Devices.Enumeration
{
    public enum DeviceClass { All, AudioCapture, AudioRender, PortableStorageDevice, VideoCapture }

    public enum Panel { Unknown, Front, Back, Top, Bottom, Left, Right }

    public sealed partial class EnclosureLocation
    {
        public Panel Panel { get; internal set; }
    }

    public sealed partial class DeviceInformation
    {
        public string Id { get; internal set; }

        public EnclosureLocation EnclosureLocation { get; internal set; }

        public static IAsyncOperation<IReadOnlyList<DeviceInformation>> FindAllAsync(DeviceClass deviceClass)
        {
            return AsyncInfoFactory.From<IReadOnlyList<DeviceInformation>>(new DeviceInformation[0]);
        }
    }
}

namespace Windows.Media.MediaProperties
{
    public sealed partial class ImageEncodingProperties
    {
        public string Subtype { get; set; }

        public static ImageEncodingProperties CreateJpeg()
        {
            return new ImageEncodingProperties { Subtype = "JPEG" };
        }
    }
}

namespace Windows.Media.Capture
{
    public enum StreamingCaptureMode { AudioAndVideo, Audio, Video }

    public enum PhotoCaptureSource { Auto, VideoPreview, Photo }

    public sealed partial class MediaCaptureInitializationSettings
    {
        public string VideoDeviceId { get; set; }

        public string AudioDeviceId { get; set; }

        public StreamingCaptureMode StreamingCaptureMode { get; set; }

        public PhotoCaptureSource PhotoCaptureSource { get; set; }
    }

    public sealed partial class MediaCapture : IDisposable
    {
        public IAsyncAction InitializeAsync(MediaCaptureInitializationSettings mediaCaptureInitializationSettings)
        {
            return NoCamera();
        }

        public IAsyncAction StartPreviewAsync()
        {
            return NoCamera();
        }

        public IAsyncAction CapturePhotoToStorageFileAsync(ImageEncodingProperties type, IStorageFile file)
        {
            return NoCamera();
        }

        public void Dispose()
        {
        }

        private static IAsyncAction NoCamera()
        {
            return AsyncInfoFactory.Action(Task.FromException(new Exception("No capture devices are available.")));
        }
    }
}

namespace Windows.Media.Core
{
    public sealed partial class MediaStreamSample
    {
        private MediaStreamSample()
        {
        }

        public Windows.Storage.Streams.IBuffer Buffer { get; private set; }

        public TimeSpan Timestamp { get; private set; }

        public static MediaStreamSample CreateFromBuffer(Windows.Storage.Streams.IBuffer buffer, TimeSpan timestamp)
        {
            return new MediaStreamSample { Buffer = buffer, Timestamp = timestamp };
        }
    }
}
