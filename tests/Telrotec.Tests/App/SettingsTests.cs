/*
 * Exercises the settings, about and app-recommendation screens of the shared running app: cache
 * sizes and clearing, night mode, rating, feedback, the ad-removal purchase and store links. Each
 * test opens its screen from the main page by a labelled item, acts through the view model on the
 * UI thread and then polls view-model state, the frame or Launcher.Launched. Night mode is always
 * switched back off, because the frame is shared by every test in the collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Telrotec.Controls;
using Telrotec.Helpers;
using Telrotec.ViewModels;
using Telrotec.ViewModels.Common;
using Telrotec.Views;
using Telrotec.Views.Common;
using Windows.ApplicationModel.Store;
using Windows.Storage;
using Windows.System;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Xunit;

namespace Telrotec.Tests.App
{
    [Collection("phone app")]
    public class SettingsTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        [Fact]
        public async Task TheCacheSizesAreShownAndClearingEmptiesThem()
        {
            var main = await PhoneApp.BackToMainPage();
            // Waiting for all 25 ting recommends makes sure the main page has loaded data, which
            // is what creates the cachedata folder checked next.
            Assert.True(await TestAppData.WaitFor(() => main.TingRecommends.Count == 25, Wait));
            var cached = Path.Combine(ApplicationData.Current.LocalCacheFolder.Path, "cachedata");
            Assert.True(await TestAppData.WaitFor(() => Directory.Exists(cached), Wait));
            await PhoneApp.TapTabItem(r => r.MainDiscoverItems, "设置");
            var setting = await PhoneApp.WaitForPage<SettingView, SettingViewModel>();
            // CacheSize must end in KB, so some data is cached, while ImageCacheSize only needs a
            // B ending and so accepts any unit.
            Assert.True(await TestAppData.WaitFor(() => setting.CacheSize.EndsWith("KB") && setting.ImageCacheSize.EndsWith("B"), Wait));

            await PhoneApp.OnUIThread(() => setting.ClearCache());
            // Clearing must report exactly "0B" and remove the cachedata folder itself, not just
            // empty it.
            Assert.True(await TestAppData.WaitFor(() => setting.CacheSize == "0B", Wait));
            Assert.False(Directory.Exists(cached));
            await PhoneApp.OnUIThread(() => setting.ClearImageCache());
            Assert.True(await TestAppData.WaitFor(() => setting.ImageCacheSize == "0B", Wait));
        }

        [Fact]
        public async Task NightModeRestylesTheOpenPagesAndTheFrame()
        {
            await PhoneApp.BackToMainPage();
            await PhoneApp.TapTabItem(r => r.MainDiscoverItems, "设置");
            await PhoneApp.WaitForPage<SettingView, SettingViewModel>();
            var settings = IoC.Get<GlobalSettingManager>();
            // The finally block turns night mode off even when an assertion fails, so later tests
            // in the collection start in day mode.
            try
            {
                await PhoneApp.OnUIThread(() => settings.IsNightMode = true);
                Assert.Equal(Colors.Black, ((SolidColorBrush)PhoneApp.Frame.Background).Color);
                Assert.Equal(ElementTheme.Dark, ((FrameworkElement)PhoneApp.Frame.Content).RequestedTheme);
                // A SettingView built after the switch must also start dark, so pages opened later
                // follow the mode too.
                Assert.Equal(ElementTheme.Dark, new SettingView().RequestedTheme);
            }
            finally
            {
                await PhoneApp.OnUIThread(() => settings.IsNightMode = false);
            }
            // Turning the mode off restores a white frame background.
            Assert.Equal(Colors.White, ((SolidColorBrush)PhoneApp.Frame.Background).Color);
        }

        [Fact]
        public async Task AboutShowsTheVersionRatesAndTheStoreAnswersUnpaidSoTheAdStays()
        {
            await PhoneApp.BackToMainPage();
            await PhoneApp.TapTabItem(r => r.MainMeItem, "关于");
            var about = await PhoneApp.WaitForPage<AboutView, AboutViewModel>();
            Assert.False(string.IsNullOrEmpty(about.Version));
            await PhoneApp.OnUIThread(() => about.Rate());
            // Rate must launch a review URI; the comparison with == true also fails cleanly when
            // nothing was launched.
            Assert.True(await TestAppData.WaitFor(() => Launcher.Launched.LastOrDefault()?.OriginalString.StartsWith("zune:reviewapp?appid=") == true, Wait));
            Assert.True(await PhoneApp.Shows("[email] to feedback@contact.example", () => about.Feedback()));

            // With no purchase accepted the store answers unpaid, so paying shows the failure
            // message and a new AdControl is still visible.
            Assert.True(await PhoneApp.Shows("操作失败", () => about.PayForAd()));
            Visibility shown = Visibility.Collapsed;
            // The control is built on the UI thread and its visibility copied out through the
            // captured local.
            await PhoneApp.OnUIThread(() => shown = new AdControl().Visibility);
            Assert.Equal(Visibility.Visible, shown);

            // AcceptNextPurchase makes the next purchase succeed, after which a new AdControl must
            // be collapsed.
            CurrentApp.AcceptNextPurchase = true;
            Assert.True(await PhoneApp.Shows("操作成功", () => about.PayForAd()));
            await PhoneApp.OnUIThread(() => shown = new AdControl().Visibility);
            Assert.Equal(Visibility.Collapsed, shown);
        }

        [Fact]
        public async Task RecommendedAppsAreListedOnceAndATapOpensTheStore()
        {
            // Visiting twice checks that reopening the page does not add the seven apps again, and
            // each visit taps a different app.
            for (var visit = 0; visit < 2; visit++)
            {
                await PhoneApp.BackToMainPage();
                await PhoneApp.TapTabItem(r => r.MainDiscoverItems, "应用推荐");
                var apps = await PhoneApp.WaitForPage<RecommendAppView, RecommendAppViewModel>();
                Assert.True(await TestAppData.WaitFor(() => apps.Items.Count == 7, Wait));
                // An empty UI callback lets queued UI work run first, so a late second load would
                // show in the recount.
                await PhoneApp.OnUIThread(() => { });
                Assert.Equal(7, apps.Items.Count);
                await PhoneApp.OnUIThread(() => apps.AppTapped(apps.Items[visit]));
                // The launched URI must name the tapped app's Guid.
                Assert.True(await TestAppData.WaitFor(() => Launcher.Launched.LastOrDefault()?.OriginalString == "zune:navigate?appid=" + apps.Items[visit].Guid, Wait));
            }
        }
    }
}
