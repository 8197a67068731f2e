/*
 * Collects the fields for registering a user, along with a gender and an optional avatar picked
 * from the pictures library. It submits them through DataService.Registe while a busy mask that
 * can be cancelled is shown. Choosing a gender swaps the default avatar only while no picked image
 * stream is held. A newly picked stream replaces the old one and is sent with the registration. On
 * success the returned user is stored and the app goes back to the main page; otherwise a toast
 * shows the server message or the request error.
 */
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Calnotec.UI.Common;
using Calnotec.Utility.Helpers;
using System;
using System.Linq;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.Storage.Streams;
using Windows.UI.Xaml.Media.Imaging;

namespace Telrotec.ViewModels
{
	public class RegisteViewModel : ViewModelBase, IFileOpenPickerContinuable
	{
		private BitmapImage icon;
		public BitmapImage Icon
		{
			get { return icon; }
			set
			{
				if (icon != value)
				{
					icon = value;

					NotifyOfPropertyChange("Icon");
				}
			}
		}

		private string userName = String.Empty;
		public string UserName
		{
			get { return userName; }
			set
			{
				userName = value;

				NotifyOfPropertyChange("UserName");
			}
		}

		private string email = string.Empty;
		public string Email
		{
			get { return email; }
			set
			{
				email = value;

				NotifyOfPropertyChange("Email");
			}
		}

		private string password = string.Empty;
		public string Password
		{
			get { return password; }
			set
			{
				password = value;

				NotifyOfPropertyChange("Password");
			}
		}

		/// <summary>
		/// Gender code sent with the registration: GenderCheck sets 1 for "man" and 2 for "woman".
		/// It starts at 1 to match the male avatar loaded in OnViewLoaded.
		/// </summary>
		private int gender = 1;
		private readonly ICommonService commonService;

		/// <summary>
		/// Stream of the picked avatar. Once set, it is uploaded by Registe and stops GenderCheck
		/// from replacing the avatar.
		/// </summary>
		private IRandomAccessStream iconStream;


		public RegisteViewModel(ICommonService commonService)
		{
			this.commonService = commonService;
		}

		protected override void OnViewLoaded(object view)
		{
			base.OnViewLoaded(view);

			Icon = new BitmapImage(new Uri("ms-appx:///Assets/Images/icon_head_male.png"));
		}

		public async void Registe()
		{
			if (!Validate())
			{
				return;
			}

			#region Dirty Trick

			// Set by the mask's cancel callback. Once it is true, every later handling step is
			// skipped, including toasts, navigation and hiding the mask.
			var isCancel = false;

			Calnotec.UI.Utility.PopupHelper.ShowMask("正在注册", () =>
			{
				isCancel = true;
			});

			#endregion

			RequestResult<ApiResult<UserInfo>> result;

			if (iconStream != null)
			{
				result = await DataService.Registe(userName, gender, email, password, iconStream);
			}
			else
			{
				result = await DataService.Registe(userName, gender, email, password);
			}

			if (result.IsSuccess && !isCancel)
			{
				// A result code of 1 counts as success. Any other code shows Data.Msg, or a
				// generic failure toast when that message is empty.
				if (result.Content.Result == 1)
				{
					if (!isCancel)
					{
						UserInfoManager.User = result.Content.Data;

						NavigationService.BackToMainPage();
					}
				}
				else if (!string.IsNullOrEmpty(result.Content.Data.Msg))
				{
					ToastManager.Show(result.Content.Data.Msg);
				}
				else
				{
					ToastManager.Show("注册失败");
				}
			}
			else if (!isCancel)
			{
				ToastManager.Show(result.ErrorMessage);
			}

			if (!isCancel)
			{
				Calnotec.UI.Utility.PopupHelper.HideMask();
			}
		}

		private bool Validate()
		{
			if (string.IsNullOrEmpty(userName))
			{
				ToastManager.Show("用户名不能为空");

				return false;
			}

			if (string.IsNullOrEmpty(email))
			{
				ToastManager.Show("邮箱不能为空");

				return false;
			}

			if (string.IsNullOrEmpty(password))
			{
				ToastManager.Show("密码不能为空");

				return false;
			}

			return true;
		}

		public void GenderCheck(string type)
		{
			switch (type)
			{
				case "man":
					gender = 1;

					if (iconStream == null)
					{
						Icon = new BitmapImage(new Uri("ms-appx:///Assets/Images/icon_head_male.png"));
					}
					
					break;
				case "woman":
					gender = 2;

					if (iconStream == null)
					{
						Icon = new BitmapImage(new Uri("ms-appx:///Assets/Images/icon_head_female.png"));
					}
					
					break;
			}
		}

		public void ChangeImage()
		{
			FileOpenPicker picker = new FileOpenPicker();
			picker.ViewMode = PickerViewMode.Thumbnail;
			picker.SuggestedStartLocation = PickerLocationId.PicturesLibrary;
			picker.FileTypeFilter.Add(".jpg");
			picker.FileTypeFilter.Add(".png");
			picker.FileTypeFilter.Add(".bmp");

			// Returns without a file. The chosen file arrives later through
			// ContinueFileOpenPicker, which this class implements.
			picker.PickSingleFileAndContinue();
		}

		public async void ContinueFileOpenPicker(Windows.ApplicationModel.Activation.FileOpenPickerContinuationEventArgs args)
		{
			var imageFile = args.Files.FirstOrDefault();

			if (imageFile != null)
			{
				var stream = await imageFile.OpenAsync(FileAccessMode.Read);

				// The old stream is disposed only after the new one opens, so a failed open leaves
				// the current avatar stream in place.
				iconStream?.Dispose();
				iconStream = stream;

				var image = new BitmapImage();

				await image.SetSourceAsync(iconStream);

				this.Icon = image;
			}
		}
	}
}
