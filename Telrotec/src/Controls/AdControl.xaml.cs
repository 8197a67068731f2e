/*
 * Shows the ad unless the in-app product license pay_for_ad is active, in which case the control
 * starts collapsed. An ad error collapses it, and nothing here makes it visible again. Loads and
 * refreshes are counted as Umeng events.
 */
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using Windows.ApplicationModel.Store;
using Microsoft.Advertising.Mobile.Common;
using Windows.UI.Xaml;

namespace Telrotec.Controls
{
    public sealed partial class AdControl
    {
        public AdControl()
        {
            InitializeComponent();

            Visibility = CurrentApp.LicenseInformation.ProductLicenses["pay_for_ad"].IsActive ? Visibility.Collapsed : Visibility.Visible;
            
            UmengSDK.UmengAnalytics.TrackEvent("load_adControl");
        }

        private void AdControl_OnErrorOccurred(object sender, AdErrorEventArgs e)
        {
            Visibility = Visibility.Collapsed;
        }

        private void AdControl_OnAdRefreshed(object sender, RoutedEventArgs e)
        {
            UmengSDK.UmengAnalytics.TrackEvent("ad_refreshed");
        }
    }
}
