using System;
using System.Linq;
using Caliburn.Micro;
using Windows.Devices.Enumeration;
using Windows.Media.Capture;
using Windows.Media.MediaProperties;
using Windows.Storage;

namespace Telrotec.ViewModels.Common
{
    public class CameraCaptureViewModel : ViewModelBase
    {
        public MediaCapture NewCapture { get; set; }
        public CameraCaptureViewModel()
        {
            NewCapture = new MediaCapture();
        }
        protected override async void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            // All devices are enumerated and filtered by panel, so non-camera devices without an
            // enclosure location are skipped.
            var webcamList = await DeviceInformation.FindAllAsync(DeviceClass.All);
            var frontCam = webcamList.Where(webcam => webcam.EnclosureLocation != null && webcam.EnclosureLocation.Panel == Windows.Devices.Enumeration.Panel.Front).FirstOrDefault();
            var backCam = webcamList.Where(webcam => webcam.EnclosureLocation != null && webcam.EnclosureLocation.Panel == Windows.Devices.Enumeration.Panel.Back).FirstOrDefault();
            // Only the back camera is used; if none reports a back panel, backCam is null and
            // reading its Id throws.
            await NewCapture.InitializeAsync(new MediaCaptureInitializationSettings()
            {
                VideoDeviceId = backCam.Id,
                AudioDeviceId = "",
                StreamingCaptureMode = StreamingCaptureMode.Video,
                PhotoCaptureSource = PhotoCaptureSource.VideoPreview,
            });
            await NewCapture.StartPreviewAsync();
        }
        public async void TakePicture()
        {
            var storageFolder = ApplicationData.Current.LocalFolder;
            // GenerateUniqueName gives each capture a new file name instead of overwriting the
            // previous picture.
            var file = await storageFolder.CreateFileAsync("\\Pictures\\newPic.jpg", CreationCollisionOption.GenerateUniqueName);
            var pictureEncoding = ImageEncodingProperties.CreateJpeg();
            await NewCapture.CapturePhotoToStorageFileAsync(pictureEncoding, file);
            // Back on the page that opened the camera, which takes the photo as a picked picture.
            NavigationService.GoBack();
            await IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(file);
        }
    }
}
