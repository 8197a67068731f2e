/*
 * Exercises the custom controls outside their pages. Each control is created on the UI thread and
 * given a value as a binding would. Then its inner element or the values it reports are checked.
 * Private handlers that the controls' XAML would attach are reached through PhoneApp.Raise, which
 * invokes them by reflection. The image tests depend on the cache file layout and on the widths of
 * the images involved: 16 pixels downloaded and 1 pixel for the seeded cache copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Calnotec.Common.Utils;
using Calnotec.Controls;
using Telrotec.Controls;
using Telrotec.Domain.Models;
using Telrotec.ViewModels.UserProfile;
using Telrotec.Views.UserProfile;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media.Imaging;
using Xunit;

namespace Telrotec.Tests.App
{
    [Collection("phone app")]
    public class ControlTests
    {
        /// <summary>
        /// Upper bound for every wait in this class unless a test gives a shorter one.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Image the CacheableImage is told to show when loading fails; tests tell failure from
        /// success by comparing UriSource with it.
        /// </summary>
        private static readonly Uri Failed = new Uri("ms-appx:///Assets/Images/failed.png");

        /// <summary>
        /// Path where a cached copy of url is expected: the LocalCacheFolder's cache_image folder,
        /// file named by the MD5 helper's hash of the escaped url. Tests also write to it directly
        /// to seed a cache entry.
        /// </summary>
        private static string CacheFile(string url)
        {
            return Path.Combine(ApplicationData.Current.LocalCacheFolder.Path, "cache_image", MD5Helper.ComputeHash(Uri.EscapeDataString(url)));
        }

        /// <summary>
        /// A cacheable image, created and given its address as a view gives it.
        /// </summary>
        private static async Task<CacheableImage> Show(string url)
        {
            // Created on the UI thread because XAML objects may only be built and touched there.
            CacheableImage image = null;
            await PhoneApp.OnUIThread(() => image = new CacheableImage { FaildImage = Failed, ImageSource = url });
            // Done when the inner Image holds a bitmap that either decoded to a nonzero width or
            // is the failed image, so the helper returns for success and failure alike and the
            // caller tells which.
            Assert.True(await TestAppData.WaitFor(() => image.Image.Source is BitmapImage shown && (shown.PixelWidth > 0 || shown.UriSource == Failed), Wait));
            return image;
        }

        [Fact]
        public async Task CacheableImageLoadsFromTheWebOnceThenFromItsCacheAndShowsTheFailedImage()
        {
            await PhoneApp.BackToMainPage();
            var url = "http://static.telrotec.me/img/control-cover.png";
            var loaded = await Show(url);
            // A width of 16 is the downloaded image; a non-empty file at CacheFile shows it was
            // also written to the cache.
            Assert.Equal(16, ((BitmapImage)loaded.Image.Source).PixelWidth);
            Assert.True(new FileInfo(CacheFile(url)).Length > 0);

            var cachedOnly = "http://static.telrotec.me/nowhere/cover.png";
            // The cache folder may not exist yet, so it is created before writing the seed file.
            Directory.CreateDirectory(Path.GetDirectoryName(CacheFile(cachedOnly)));
            // This url leads nowhere, so a width of 1, the picked picture's, can only come from
            // the seeded cache file.
            File.WriteAllBytes(CacheFile(cachedOnly), File.ReadAllBytes(AccountTests.PickedPicture()));
            Assert.Equal(1, ((BitmapImage)(await Show(cachedOnly)).Image.Source).PixelWidth);

            // No cache file and no download, so the failed image must be shown.
            var missing = await Show("http://static.telrotec.me/nowhere/missing.png");
            Assert.Equal(Failed, ((BitmapImage)missing.Image.Source).UriSource);

            // The failure of a source given before the cached one ends after that one shows, and is dropped.
            await PhoneApp.OnUIThread(() => missing.ImageSource = "http://static.telrotec.me/nowhere/late.png");
            // Set right after the failing source, so that source's failure arrives after the good
            // image is already showing.
            await PhoneApp.OnUIThread(() => missing.ImageSource = url);
            Assert.True(await TestAppData.WaitFor(() => ((BitmapImage)missing.Image.Source).PixelWidth == 16, Wait));
            // Expected to stay false: for two seconds the image must not switch back to the failed
            // one.
            Assert.False(await TestAppData.WaitFor(() => ((BitmapImage)missing.Image.Source).UriSource == Failed, TimeSpan.FromSeconds(2)));
        }

        [Fact]
        public async Task BlurredImageShowsItsImageBlurred()
        {
            await PhoneApp.BackToMainPage();
            var url = "https://static.telrotec.me/img/control-background.png";
            BlurredImage blurred = null;
            await PhoneApp.OnUIThread(() => blurred = new BlurredImage { ImageSource = url });
            // Only waits for the control to hold a WriteableBitmap; the pixels are compared below.
            Assert.True(await TestAppData.WaitFor(() => blurred.Image.Source is WriteableBitmap, Wait));

            // The same image is decoded separately into a 1x1 bitmap whose size SetSource
            // replaces, so the control's result has an unblurred original to compare against.
            var source = new WriteableBitmap(1, 1);
            using (var http = new HttpClient())
            {
                var stream = new InMemoryRandomAccessStream();
                await stream.WriteAsync((await http.GetByteArrayAsync(url)).AsBuffer());
                // Rewinds so SetSource reads the bytes just written from their start.
                stream.Seek(0);
                await PhoneApp.OnUIThread(() => source.SetSource(stream));
            }
            Assert.True(await TestAppData.WaitFor(() => source.PixelWidth == 16, Wait));
            // An empty UI-thread call lets work already queued on the dispatcher run before the
            // pixel buffers are read.
            await PhoneApp.OnUIThread(() => { });
            var original = source.PixelBuffer.ToArray();
            var shown = ((WriteableBitmap)blurred.Image.Source).PixelBuffer.ToArray();
            // Same size, a non-blank original and different pixels: the shown bitmap is a changed
            // copy of the same image, which is as far as this test checks the blur.
            Assert.Equal(original.Length, shown.Length);
            Assert.Contains(original, b => b != 0);
            Assert.NotEqual(original, shown);
        }

        [Fact]
        public async Task ProcessSliderReportsANewPositionOnlyWhenATapOrADragEnds()
        {
            await PhoneApp.BackToMainPage();
            var reported = new List<double>();
            await PhoneApp.OnUIThread(() =>
            {
                // Built on the UI thread, as it is a XAML control.
                var slider = new ProcessSlider();
                slider.ManipulationValueChange += (sender, value) => reported.Add(value);
                // HostDrag runs the action as if inside a drag; value changes during it must not
                // be reported.
                slider.HostDrag(() =>
                {
                    Assert.True(slider.Manipulating);
                    slider.Value = 30;
                    slider.Value = 60;
                    Assert.Empty(reported);
                });
                Assert.False(slider.Manipulating);
                // NewValue keeps the last value of the drag, 60, and ending the drag reported it
                // once.
                Assert.Equal(60, slider.NewValue);

                slider.Value = 10;
                // Outside a drag, a tap reports the current value, 10, so reported ends as [60,
                // 10].
                slider.HostTap();
            });
            Assert.Equal(new[] { 60.0, 10.0 }, reported);
        }

        [Fact]
        public async Task AvatarTapOpensTheUsersProfile()
        {
            await PhoneApp.BackToMainPage();
            // The args are kept to check that the handler marked the tap handled.
            var tap = new TappedRoutedEventArgs();
            // Raise calls the control's private handler with a null sender, so the user to open
            // comes from the DataContext alone.
            await PhoneApp.OnUIThread(() => PhoneApp.Raise(new AvatarControl { DataContext = new UserInfo { Uid = 3, Uname = "苏青" } }, "Image_OnTapped", null, tap));
            var profile = await PhoneApp.WaitForPage<UserProfileView, UserProfileViewModel>();
            Assert.True(tap.Handled);
            Assert.True(await TestAppData.WaitFor(() => profile.UserProfile?.UserInfo?.Uname == "苏青", Wait));
        }

        [Fact]
        public async Task RadioButtonListTakesTheCheckedItemAndItsIndex()
        {
            await PhoneApp.BackToMainPage();
            await PhoneApp.OnUIThread(() =>
            {
                var list = new RadioButtonList { ItemsSource = new List<string> { "10", "20", "30" } };
                // With nothing checked the index starts at -1.
                Assert.Equal(-1, list.SelectedIndex);
                // The checked RadioButton's DataContext names the item; its position in
                // ItemsSource, 2, becomes SelectedIndex.
                PhoneApp.Raise(list, "ToggleButton_OnChecked", new RadioButton { DataContext = "30" }, new RoutedEventArgs());
                Assert.Equal("30", list.SelectedItem);
                Assert.Equal(2, list.SelectedIndex);
            });
        }
    }
}
