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
            // The video capture devices are enumerated and filtered by panel; a camera without an
            // enclosure location is skipped.
            var webcamList = await DeviceInformation.FindAllAsync(DeviceClass.VideoCapture);
            var frontCam = webcamList.Where(webcam => webcam.EnclosureLocation != null && webcam.EnclosureLocation.Panel == Windows.Devices.Enumeration.Panel.Front).FirstOrDefault();
            var backCam = webcamList.Where(webcam => webcam.EnclosureLocation != null && webcam.EnclosureLocation.Panel == Windows.Devices.Enumeration.Panel.Back).FirstOrDefault();
            // The back camera is used; if none reports a back panel, the empty id leaves the
            // choice to the system's default camera.
            await NewCapture.InitializeAsync(new MediaCaptureInitializationSettings()
            {
                VideoDeviceId = backCam == null ? "" : backCam.Id,
                AudioDeviceId = "",
                StreamingCaptureMode = StreamingCaptureMode.Video,
                PhotoCaptureSource = PhotoCaptureSource.VideoPreview,
            });
            await NewCapture.StartPreviewAsync();
        }
        public async void TakePicture()
        {
            var storageFolder = await ApplicationData.Current.LocalFolder.CreateFolderAsync("Pictures", CreationCollisionOption.OpenIfExists);
            // GenerateUniqueName gives each capture a new file name instead of overwriting the
            // previous picture.
            var file = await storageFolder.CreateFileAsync("newPic.jpg", CreationCollisionOption.GenerateUniqueName);
            var pictureEncoding = ImageEncodingProperties.CreateJpeg();
            await NewCapture.CapturePhotoToStorageFileAsync(pictureEncoding, file);
            // Back on the page that opened the camera, which takes the photo as a picked picture.
            NavigationService.GoBack();
            await IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(file);
        }

        protected override async void NavigationOnNavigatedFrom(object sender, Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            base.NavigationOnNavigatedFrom(sender, e);
            // Left by going back, the page is done with the camera: the preview stops and the
            // capture is released.
            if (e.NavigationMode == Windows.UI.Xaml.Navigation.NavigationMode.Back)
            {
                await NewCapture.StopPreviewAsync();
                NewCapture.Dispose();
            }
        }
    }
}
