/*
 * Lets a user write a short post of up to 300 characters, tag it with one of six moods and attach
 * one picture, then publish it. A picture comes either from the file picker, whose result returns
 * through ContinueFileOpenPicker, or from the camera page, which sends a StorageFile through the
 * event aggregator. Both paths end in HandleAsync, which keeps the opened stream in iconStream and
 * shows it as FirstImage. Publish uploads that stream first, then sends the text, the mood value
 * and the uploaded picture URL. On success it broadcasts the result and goes back.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using Caliburn.Micro;

using Telrotec.Domain.Interface;
using Telrotec.Helpers;
using Telrotec.ViewModels.Common;
using Telrotec.Domain.Models;
using Telrotec.Domain.Service;

using Calnotec.UI.Common;
using Calnotec.Utility.Extensions;
using Calnotec.Utility.Helpers;
using Windows.Storage;
using Windows.Storage.Streams;
using Calnotec.UI.Utility;
using Windows.Storage.Pickers;
using Windows.UI.Xaml.Media.Imaging;
using Calnotec.Common.Utils;
using Windows.Phone.UI.Input;

namespace Telrotec.ViewModels
{
    /// <summary>
    /// IFileOpenPickerContinuable lets the picker's result reach this view model, and
    /// IHandle&lt;StorageFile&gt; lets the camera page's photo reach it.
    /// </summary>
    public class FragmentAddViewModel : ViewModelBase, IFileOpenPickerContinuable, IHandle<StorageFile>
    {
        private readonly ICommonService commonService;
        private readonly IEventAggregator eventAggregator;
        private readonly IFragmentService fragmentService;

        /// <summary>
        /// The mood choices shown to the user; SelectedItem holds the chosen one, and its Value is
        /// what Publish sends.
        /// </summary>
        public ObservableCollection<IconHeaderItem> Hearts { get; set; }

        private string content;
        /// <summary>
        /// Raises a change notification only when the text actually differs; both Publish and the
        /// back-key prompt read this value.
        /// </summary>
        public string Content
        {
            get
            {
                return content;
            }
            set
            {
                if (content != value)
                {
                    content = value;
                    NotifyOfPropertyChange("Content");
                }
            }
        }

        private BitmapImage firstImage;
        /// <summary>
        /// Preview of the attached picture; HandleAsync sets it and RemoveImage clears it.
        /// </summary>
        public BitmapImage FirstImage
        {
            get
            {
                return firstImage;
            }
            set
            {
                if (firstImage != value)
                {
                    firstImage = value;
                    NotifyOfPropertyChange("FirstImage");
                }
            }
        }

        private IconHeaderItem selectedItem;

        public IconHeaderItem SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                if (selectedItem != value)
                {
                    selectedItem = value;
                    NotifyOfPropertyChange("SelectedItem");
                }
            }
        }

        public FragmentAddViewModel(ICommonService commonService, IFragmentService fragmentService, IEventAggregator eventAggregator)
        {
            this.commonService = commonService;
            this.eventAggregator = eventAggregator;
            this.fragmentService = fragmentService;
            // Six fixed moods with Values c1 to c6; each Title is what the user sees, and each
            // icon URI points at a packaged asset.
            Hearts = new ObservableCollection<IconHeaderItem>
            {
                new IconHeaderItem{Title = "兴奋",SelectedIconUri = "ms-appx:///Assets/Icons/Heart/icon_list_exciting.png",Value="c1"},
                new IconHeaderItem{Title = "高兴",SelectedIconUri = "ms-appx:///Assets/Icons/Heart/icon_list_happy.png",Value="c2"},
                new IconHeaderItem{Title = "无聊",SelectedIconUri = "ms-appx:///Assets/Icons/Heart/icon_list_boring.png",Value="c3"},
                new IconHeaderItem{Title = "平静",SelectedIconUri = "ms-appx:///Assets/Icons/Heart/icon_list_peace.png",Value="c4"},
                new IconHeaderItem{Title = "悲伤",SelectedIconUri = "ms-appx:///Assets/Icons/Heart/icon_list_sad.png",Value="c5"},
                new IconHeaderItem{Title = "愤怒",SelectedIconUri = "ms-appx:///Assets/Icons/Heart/icon_list_angry.png",Value="c6"},
            };
        }

        protected override void NavigationOnNavigatedTo(object sender, Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            base.NavigationOnNavigatedTo(sender, e);
            // Attached only while this page is shown, so the unsaved-text prompt does not run for
            // other pages; NavigationOnNavigatedFrom detaches it.
            NavigationService.BackPressed += NavigationService_BackPressed;
        }

        protected override void NavigationOnNavigatedFrom(object sender, Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            base.NavigationOnNavigatedFrom(sender, e);
            NavigationService.BackPressed -= NavigationService_BackPressed;
            // Left by going back, the page is done with the picked picture's stream.
            if (e.NavigationMode == Windows.UI.Xaml.Navigation.NavigationMode.Back)
            {
                // The null-conditional call covers leaving the page without ever picking a
                // picture.
                iconStream?.Dispose();
            }
        }

        private async void NavigationService_BackPressed(object sender, Windows.Phone.UI.Input.BackPressedEventArgs e)
        {
            // With empty text the event is left unhandled, so back navigation proceeds normally.
            if (!string.IsNullOrEmpty(Content))
            {
                // Marking the event handled stops the default back navigation before the dialog is
                // awaited; only an OK answer then goes back explicitly.
                e.Handled = true;
                var res = await MessageBox.ShowAsync("您编写的内容未发表，确定要离开吗", "提示", MessageBoxButton.OKCancel, "确定", "取消");
                if (res == MessageBoxResult.OK)
                {
                    NavigationService.GoBack();
                }
            }
        }

        public async void Publish()
        {
            // Validation runs before the mask appears. For example, 301 characters is rejected and
            // exactly 300 is accepted.
            if (string.IsNullOrEmpty(Content))
            {
                ToastManager.Show("内容不能为空");
                return;
            }
            if (Content.Length > 300)
            {
                ToastManager.Show("内容不能超过300个字符");
                return;
            }
            // Becomes true when the user cancels the mask or when the picture upload fails; if it
            // is already true when checked below, the post request is skipped.
            bool isCancel = false;
            PopupHelper.ShowMask("正在发表", () =>
                {
                    isCancel = true;
                });
            UploadIconResult uploadedImage = null;
            // The picture is uploaded first because the post carries the URL that the upload
            // returns.
            if (iconStream != null)
            {
                var iconReqResult = await commonService.UploadImage(UserInfoManager.User.Auth, iconStream);
                if (iconReqResult.IsSuccess)
                {
                    // A Result of 1 means the picture was accepted. Any other Result shows the
                    // server's message if present, otherwise a generic failure toast, and it stops
                    // the post.
                    if (iconReqResult.Content.Result == 1)
                    {
                        uploadedImage = iconReqResult.Content.Data;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(iconReqResult.Content.Data.Msg))
                        {
                            ToastManager.Show(iconReqResult.Content.Data.Msg);
                            isCancel = true;
                            PopupHelper.HideMask();
                        }
                        else
                        {
                            ToastManager.Show("图片上传失败");
                            isCancel = true;
                            PopupHelper.HideMask();
                        }
                    }
                }
                else
                {
                    ToastManager.Show(iconReqResult.ErrorMessage);
                    isCancel = true;
                    PopupHelper.HideMask();
                }
            }
            if (!isCancel)
            {
                // A missing mood or picture is sent as null, so a text-only post is still sent.
                var reqResult = await fragmentService.Add(UserInfoManager.User.Auth, selectedItem == null ? null : selectedItem.Value, uploadedImage == null ? null : uploadedImage.PicUrl, Content);
                if (reqResult.IsSuccess)
                {
                    if (reqResult.Content.Result == 1)
                    {
                        ToastManager.Show("发表成功");
                        // Broadcasts the returned data on the UI thread to any subscriber that
                        // handles its type, then leaves the page.
                        eventAggregator.PublishOnUIThreadAsync(reqResult.Content.Data);
                        NavigationService.GoBack();
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(reqResult.Content.Message))
                        {
                            ToastManager.Show(reqResult.Content.Message);
                        }
                        else
                        {
                            ToastManager.Show("发表失败");
                        }
                    }
                }
                else
                {
                    ToastManager.Show(reqResult.ErrorMessage);
                }
                // The mask is hidden here only if the user has not cancelled it while the request
                // was running.
                if (!isCancel)
                {
                    PopupHelper.HideMask();
                }
            }
        }

        /// <summary>
        /// 选择图片
        /// </summary>
        public void ChangeImage()
        {
            FileOpenPicker fileOpenPicker = new FileOpenPicker()
            {
                ViewMode = PickerViewMode.Thumbnail,
                SuggestedStartLocation = PickerLocationId.PicturesLibrary,
            };
            fileOpenPicker.FileTypeFilter.Add(".jpg");
            fileOpenPicker.FileTypeFilter.Add(".png");
            fileOpenPicker.FileTypeFilter.Add(".bmp");

            // The app may be suspended while the picker is open, so the chosen file comes back
            // through ContinueFileOpenPicker rather than as a return value.
            fileOpenPicker.PickSingleFileAndContinue();
        }

        /// <summary>
        /// Stays open after picking and is reused by Publish; it is closed by RemoveImage, by the
        /// next pick and when the page is left by going back.
        /// </summary>
        IRandomAccessStream iconStream = null;

        /// <summary>
        /// 移除图片
        /// </summary>
        public void RemoveImage()
        {
            // Disposing and then clearing the field releases the file; Publish then sees null and
            // posts without a picture.
            iconStream?.Dispose();
            iconStream = null;
            FirstImage = null;
        }

        public async void ContinueFileOpenPicker(Windows.ApplicationModel.Activation.FileOpenPickerContinuationEventArgs args)
        {
            // FirstOrDefault yields null when the picker was cancelled, and HandleAsync then
            // leaves the current picture unchanged.
            var file = args.Files.FirstOrDefault();
            await HandleAsync(file, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// A photo the camera page took arrives here, and is shown and posted as a picked picture is.
        /// </summary>
        public async System.Threading.Tasks.Task HandleAsync(StorageFile file, System.Threading.CancellationToken cancellationToken)
        {
            if (file != null)
            {
                // The previous stream is disposed before it is replaced, so repeated picks do not
                // keep old files open.
                this.iconStream?.Dispose();
                // The stream stays open after it is displayed because Publish reads this same
                // stream for the upload.
                this.iconStream = await file.OpenAsync(FileAccessMode.Read);
                BitmapImage img = new BitmapImage();
                await img.SetSourceAsync(iconStream);
                FirstImage = img;
            }
        }

        public void CancelMood()
        {
            // Clearing the selection makes Publish send a null mood.
            SelectedItem = null;
        }

        public async void CameraCapture()
        {
            // Subscribes just before navigating away, so the StorageFile published by the camera
            // page reaches HandleAsync.
            eventAggregator.Subscribe(this);
            NavigationService.UriFor<CameraCaptureViewModel>().Navigate();
        }
    }
}
