/*
 * Takes an email and a password, checks that both are non-empty, then calls the login service
 * behind a mask the user can cancel. On a result of 1, the returned user is stored in
 * UserInfoManager and the page navigates back. Otherwise the message from the returned data is
 * shown.
 */
namespace Telrotec.ViewModels
{
    using Caliburn.Micro;
    using Telrotec.Domain.Models;
    using Telrotec.Utility;
    using Calnotec.Utility.Helpers;
    using System;
    using Windows.UI;
    using Calnotec.UI.Utility;

    public class LoginViewModel : ViewModelBase
    {
        private readonly UserInfoManager userInfoManager;
        public LoginViewModel(UserInfoManager userInfoManager)
        {
            this.userInfoManager = userInfoManager;
        }

        private string email = string.Empty;
        public string Email
        {
            get { return email; }
            set { email = value; NotifyOfPropertyChange("Email"); }
        }
        private string password = string.Empty;
        public string Password
        {
            get { return password; }
            set { password = value; NotifyOfPropertyChange("Password"); }
        }


        public async void Login()
        {
            if (string.IsNullOrEmpty(this.email))
                ToastManager.Show("邮箱不能为空");
            else if (string.IsNullOrEmpty(this.password))
                ToastManager.Show("密码不能为空");
            else
            {
                // Set by the mask's cancel callback. After the await, the mask is hidden only if
                // the user has not cancelled it.
                bool isCancel = false;
                PopupHelper.ShowMask("正在登录", () => isCancel = true, false, 0.8);
                await this.Request(this.DataService.Login(this.email, this.password), OnLoginResult);
                if (!isCancel) PopupHelper.HideMask();
            }
        }

        /// <summary>
        /// Failure messages come from result.Data.Msg, so a result other than 1 must still carry
        /// Data.
        /// </summary>
        void OnLoginResult(ApiResult<UserInfo> result)
        {
            if (result.Result == 1)
            {
                userInfoManager.User = result.Data;
                this.NavigationService.GoBack();
            }
            else
                ToastManager.Show(result.Data.Msg);
        }

    }
}
