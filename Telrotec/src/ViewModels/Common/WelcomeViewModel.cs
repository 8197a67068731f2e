/*
 * A welcome page whose only action moves on to MainViewModel's page through the navigation
 * service.
 */
namespace Telrotec.ViewModels.Common
{
	using Caliburn.Micro;
    using Windows.Storage;
	using Windows.UI.Xaml;

    public class WelcomeViewModel :ViewModelBase
    {
		#region Methods

		public void Nav2MainPage()
		{
			this.NavigationService.UriFor<MainViewModel>().Navigate();
		}
		
		#endregion
    }
}
