// Stand-in of the Windows Runtime (not on these machines): devices and the camera. The phone has one
// camera, on its back panel; a photo it takes is a small blank JPEG (nothing is imaged here).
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
        internal static readonly DeviceInformation BackCamera = new DeviceInformation { Id = "camera-back", EnclosureLocation = new EnclosureLocation { Panel = Panel.Back } };

        public string Id { get; internal set; }

        public EnclosureLocation EnclosureLocation { get; internal set; }

        public static IAsyncOperation<IReadOnlyList<DeviceInformation>> FindAllAsync(DeviceClass deviceClass)
        {
            // The device class is ignored: every query, audio or storage included, gives the one
            // back camera.
            return AsyncInfoFactory.From<IReadOnlyList<DeviceInformation>>(new[] { BackCamera });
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
        /// <summary>A baseline JPEG of one grey pixel.</summary>
        private const string BlankJpeg = "/9j/2wBDAAEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQH/wAALCAABAAEBAREA/8QAFAABAAAAAAAAAAAAAAAAAAAAAP/EABQQAQAAAAAAAAAAAAAAAAAAAAD/2gAIAQEAAD8AP//Z";

        private bool initialized;

        public IAsyncAction InitializeAsync(MediaCaptureInitializationSettings mediaCaptureInitializationSettings)
        {
            // Only the back camera's ID succeeds; a null or other ID fails, where the runtime
            // picks the default camera when no ID is given.
            initialized = mediaCaptureInitializationSettings.VideoDeviceId == DeviceInformation.BackCamera.Id;
            return initialized ? AsyncInfoFactory.Done() : NoCamera();
        }

        public IAsyncAction StartPreviewAsync()
        {
            return initialized ? AsyncInfoFactory.Done() : NoCamera();
        }

        public IAsyncAction StopPreviewAsync()
        {
            return AsyncInfoFactory.Done();
        }

        public IAsyncAction CapturePhotoToStorageFileAsync(ImageEncodingProperties type, IStorageFile file)
        {
            if (!initialized)
            {
                return NoCamera();
            }
            // The encoding properties are ignored and the file at that path is overwritten with
            // the same blank image on every capture.
            global::System.IO.File.WriteAllBytes(file.Path, Convert.FromBase64String(BlankJpeg));
            return AsyncInfoFactory.Done();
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
