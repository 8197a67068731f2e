/*
 * Edits the signed-in user's name, signature, gender and avatar, then submits them. The text
 * setters and GenderCheck mark the page as changed. ChangeImage opens the platform picker, and the
 * chosen image comes back through ContinueFileOpenPicker, which uploads it at once and stores the
 * returned URL in Icon. Save sends every field, Icon included, through EditUserInfo; on success it
 * updates the stored user and goes back. While the page is shown, pressing back with unsaved edits
 * asks for confirmation first.
 */
using Caliburn.Micro;

using Telrotec.Domain.Interface;

using Calnotec.UI.Common;

using System;
using System.Linq;

using Calnotec.UI.Extensions;

namespace Telrotec.ViewModels.Me
{
    public class ProfileEditViewModel : ViewModelBase, IFileOpenPickerContinuable
    {
        private readonly ICommonService commonService;
        private readonly IEventAggregator eventAggregator;

        /// <summary>
        /// Set by the UserName and Signature setters, by GenderCheck and by a successful icon
        /// upload, and cleared when the view loads. When true, the back-press handler intercepts
        /// navigation.
        /// </summary>
        private bool isChanged;

        //是否有头像修改 
        private bool hasNewIcon;
        private Windows.Storage.Streams.IRandomAccessStream iconStream;

        private string userName = string.Empty;

        private string signature = string.Empty;

        public ProfileEditViewModel(ICommonService commonService, IEventAggregator eventAggregator)
        {
            this.commonService = commonService;
            this.eventAggregator = eventAggregator;
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            // Cleared after the view loads, so values assigned before that point do not count as
            // unsaved edits.
            this.isChanged = false;
        }

        protected override void NavigationOnNavigatedTo(object sender, Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            base.NavigationOnNavigatedTo(sender, e);

            // Added here and removed in NavigationOnNavigatedFrom, so the unsaved-changes prompt
            // only runs while this page is the current one.
            this.NavigationService.BackPressed += this.NavigationService_BackPressed;
        }

        protected override void NavigationOnNavigatedFrom(object sender, Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            base.NavigationOnNavigatedFrom(sender, e);

            this.NavigationService.BackPressed -= this.NavigationService_BackPressed;
        }

        private async void NavigationService_BackPressed(object sender, Windows.Phone.UI.Input.BackPressedEventArgs e)
        {
            // With no edits the event is left unhandled and the default back navigation goes
            // ahead. With edits it is marked handled, and the page only leaves if the user picks
            // OK. The prompt text depends on whether a new avatar is pending.
            if (this.isChanged)
            {
                e.Handled = true;

                if (this.hasNewIcon)
                {
                    var result = await Calnotec.Common.Utils.MessageBox.ShowAsync("你的头像还没有保存哦，确定要离开吗", "提示", Calnotec.Common.Utils.MessageBoxButton.OKCancel, "确定", "取消");

                    if (result == Calnotec.Common.Utils.MessageBoxResult.OK)
                        this.NavigationService.GoBack();
                }
                else
                {
                    var result = await Calnotec.Common.Utils.MessageBox.ShowAsync("当前修改没有保存哦，确定要离开吗", "提示", Calnotec.Common.Utils.MessageBoxButton.OKCancel, "确定", "取消");

                    if (result == Calnotec.Common.Utils.MessageBoxResult.OK)
                        this.NavigationService.GoBack();
                }
            }
        }

        /// <summary>
        /// Has no change notification and is set by GenderCheck; 1 and 2 are the only values it
        /// assigns.
        /// </summary>
        public Int32 Gender { get; set; }

        public String Icon { get; set; }

        public String UserName
        {
            get { return userName; }
            set
            {
                userName = value;
                isChanged = true;
                NotifyOfPropertyChange("UserName");
            }
        }

        public String Signature
        {
            get { return signature; }
            set
            {
                signature = value;
                isChanged = true;
                NotifyOfPropertyChange("Signature");
            }
        }

        /// <summary>
        /// Uses the continuation form of the picker: the call returns at once, and the picked file
        /// is delivered later to ContinueFileOpenPicker through IFileOpenPickerContinuable. Only
        /// .jpg, .png and .bmp files are offered.
        /// </summary>
        public void ChangeImage()
        {
            Windows.Storage.Pickers.FileOpenPicker opener = new Windows.Storage.Pickers.FileOpenPicker();

            opener.ViewMode = Windows.Storage.Pickers.PickerViewMode.List;
            opener.SuggestedStartLocation = Windows.Storage.Pickers.PickerLocationId.PicturesLibrary;
            opener.FileTypeFilter.Add(".jpg");
            opener.FileTypeFilter.Add(".png");
            opener.FileTypeFilter.Add(".bmp");

            opener.PickSingleFileAndContinue();

        }

        public async void Save()
        {
            // Set by the mask's cancel callback. Once it is set, a successful response no longer
            // updates the user or navigates, and the mask is not hidden here. A failure message is
            // still shown.
            bool isCancel = false;

            var onResult = new Action<Domain.Models.ApiResult<Domain.Models.OperationResult>>((result) =>
            {
                // A Result of 1 counts as success; any other value shows the server message from
                // Data.Msg.
                if (result.Result == 1)
                {
                    if (!isCancel)
                    {
                        // The current user object gets the edited fields and is assigned back to
                        // User. It is then published on the UI thread, so subscribers of the event
                        // aggregator receive the new profile.
                        var userInfo = this.UserInfoManager.User;
                        userInfo.Icon = this.Icon;
                        userInfo.Uname = this.userName;
                        userInfo.Desc = this.signature;
                        userInfo.Gender = this.Gender;
                        this.UserInfoManager.User = userInfo;
                        this.eventAggregator.PublishOnUIThreadAsync(userInfo);
                        Calnotec.Utility.Helpers.ToastManager.Show(result.Data.Msg);

                        this.NavigationService.GoBack();
                    }
                }
                else
                {
                    Calnotec.Utility.Helpers.ToastManager.Show(result.Data.Msg);
                }
            });

            Calnotec.UI.Utility.PopupHelper.ShowMask("正在提交", () =>
            {
                isCancel = true;
            }, false, 0.8);

            // Icon holds the URL returned by an earlier upload in ContinueFileOpenPicker, or its
            // existing value if no new image was picked.
            await this.Request(this.commonService.EditUserInfo(this.UserInfoManager.User.Auth, this.userName, this.signature, this.Gender, this.UserInfoManager.User.Uid, this.Icon), onResult);

            if (!isCancel)
                Calnotec.UI.Utility.PopupHelper.HideMask();
        }

        /// <summary>
        /// Maps "man" to 1 and "woman" to 2. Any other string leaves Gender unchanged but still
        /// marks the page as changed.
        /// </summary>
        public void GenderCheck(string type)
        {
            this.isChanged = true;

            switch (type)
            {
                case "man":
                    this.Gender = 1;
                    break;
                case "woman":
                    this.Gender = 2;
                    break;
            }
        }

        public async void ContinueFileOpenPicker(Windows.ApplicationModel.Activation.FileOpenPickerContinuationEventArgs args)
        {
            // FirstOrDefault yields null when the picker returned no file, and then nothing is
            // uploaded.
            Windows.Storage.StorageFile storageFile = args.Files.FirstOrDefault();

            if (storageFile != null)
            {
                bool isCancel = false;

                Calnotec.UI.Utility.PopupHelper.ShowMask("正在提交", () =>
                {
                    isCancel = true;
                }, false, 0.8);

                // The stream is kept in a field, sent to UploadIcon as it is and closed after it.
                this.iconStream = await storageFile.OpenAsync(Windows.Storage.FileAccessMode.Read);

                var onResult = new Action<Domain.Models.ApiResult<Domain.Models.UploadIconResult>>((result) =>
                {
                    if (!isCancel)
                    {
                        if (result.Result == 1)
                        {
                            // Only Icon changes here. The new URL reaches EditUserInfo when Save
                            // runs, and hasNewIcon switches the back prompt to the avatar message.
                            Icon = result.Data.PicUrl;
                            this.isChanged = true;
                            this.hasNewIcon = true;
                            NotifyOfPropertyChange("Icon");
                        }
                        else
                        {
                            Calnotec.Utility.Helpers.ToastManager.Show(result.Data.Msg);
                        }
                    }
                });

                await this.Request(this.commonService.UploadIcon(this.UserInfoManager.User.Auth, this.iconStream), onResult);
                this.iconStream.Dispose();

                if (!isCancel)
                    Calnotec.UI.Utility.PopupHelper.HideMask();
            }
        }
    }
}
