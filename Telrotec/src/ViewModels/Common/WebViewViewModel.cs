/*
 * Holds a web address for a page and lets the user go back or open that address in the system's
 * default browser.
 */
namespace Telrotec.ViewModels.Common
{
	using Telrotec.Models;
	using System;
	using System.Net.Http;
	using Windows.Storage.Streams;
	using Windows.UI;
	using Windows.UI.Popups;
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Controls;
	using Windows.UI.Xaml.Navigation;
	using Windows.UI.ApplicationSettings;
	using Windows.UI.Xaml.Media.Animation;
	using Caliburn.Micro;
	using Windows.System;

	public class WebViewViewModel : ViewModelBase
	{
		#region Properties

		public string Url { get; set; }

		#endregion

		#region Methods

		public void GoBack()
		{
			this.NavigationService.GoBack();
		}

		public async void OpenWithIe()
		{
			// Url must be an absolute address, or the Uri constructor throws.
			var result = await Launcher.LaunchUriAsync(new Uri(Url));
		}

		#endregion

	}
}
