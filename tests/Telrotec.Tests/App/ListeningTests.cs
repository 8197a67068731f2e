/*
 * Drives the listening features end to end: reaching pages from the main tabs, playing lists from
 * recommendations, radios and channels, favourites and likes, the timer, downloads and the saved
 * player list. Playback is checked on BackgroundMediaPlayer.Current, whose Source must become the
 * played ting's MusicUrl or, for a download, its file under the app's local data. Stored results
 * are read back through services resolved from IoC. Most tests first wait for the main page's 25
 * recommendations so that indexes into that list hold. The download tests delete what they
 * downloaded before they end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Service;
using Telrotec.Helpers;
using Telrotec.Utility;
using Telrotec.ViewModels;
using Telrotec.ViewModels.Common;
using Telrotec.Views;
using Telrotec.Views.Common;
using Windows.Foundation.Collections;
using Windows.Media.Playback;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Navigation;
using Xunit;

namespace Telrotec.Tests.App
{
    [Collection("phone app")]
    public class ListeningTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        [Fact]
        public async Task DiscoverAndMeTabsReachTheTimerAndTheFilesPage()
        {
            await PhoneApp.BackToMainPage();

            // Entries are looked up by title in GlobalResource's tab lists.
            await PhoneApp.TapTabItem(r => r.MainDiscoverItems, "Ting定时器");
            await PhoneApp.WaitForPage<TingTimerView, TingTimerViewModel>();

            // Each entry is reached from the main page, so the test returns there between the two.
            await PhoneApp.BackToMainPage();
            await PhoneApp.TapTabItem(r => r.MainMeItem, "下载");
            await PhoneApp.WaitForPage<FileExplorerView, FileExplorerViewModel>();
        }

        [Fact]
        public async Task RadioAndChannelListTheirProgrammesAndATapPlaysTheList()
        {
            var main = await PhoneApp.BackToMainPage();
            // Selecting the second and third pivot items starts loading the radio and channel
            // lists, and both must fill.
            await PhoneApp.OnUIThread(() => main.TingSelectedIndex = 1);
            await PhoneApp.OnUIThread(() => main.TingSelectedIndex = 2);
            Assert.True(await TestAppData.WaitFor(() => main.TingRadios.Count > 0 && main.TingChannels.Count > 0, Wait));

            await PhoneApp.OnUIThread(() => main.TingRadioTapped(main.TingRadios[0]));
            var radio = await PhoneApp.WaitForPage<TingRadioDetailView, TingRadioDetailViewModel>();
            Assert.True(await TestAppData.WaitFor(() => radio.Tings.Count > 0, Wait));
            // Tapping the last ting, not the first, checks that the player gets the whole radio
            // list yet starts on the tapped one.
            await PhoneApp.OnUIThread(() => radio.TingTapped(radio.Tings.Last()));
            var player = await PhoneApp.WaitForPage<TingPlayerView, TingPlayerViewModel>();
            // The player's list must match the radio's ids in the same order.
            Assert.Equal(radio.Tings.Select(t => t.PlayInfo.TingId), player.Tings.Select(t => t.TingId));
            Assert.True(await TestAppData.WaitFor(() => BackgroundMediaPlayer.Current.Source == new Uri(radio.Tings.Last().PlayInfo.MusicUrl), Wait));

            await PhoneApp.BackToMainPage();
            await PhoneApp.OnUIThread(() => main.TingChannelTapped(main.TingChannels[0]));
            var channel = await PhoneApp.WaitForPage<TingChannelDetailView, TingChannelDetailViewModel>();
            Assert.True(await TestAppData.WaitFor(() => channel.Tings.Count > 0, Wait));
            // The channel page takes its title from the tapped channel's name.
            Assert.Equal(main.TingChannels[0].Name, channel.Title);
        }

        [Fact]
        public async Task PlayingFromAListShowsTheArticleAndStoresAFavouriteAndALike()
        {
            // Favourites and likes are stored per user, so an account must be signed in.
            await PhoneApp.SignIn("demo@telrotec.me");
            var main = await PhoneApp.BackToMainPage();
            Assert.True(await TestAppData.WaitFor(() => main.TingRecommends.Count == 25, Wait));
            var users = PhoneApp.Users;
            var ting = main.TingRecommends[1].PlayInfo;

            await PhoneApp.OnUIThread(() => main.TingRecommendTapped(main.TingRecommends[1]));
            var player = await PhoneApp.WaitForPage<TingPlayerView, TingPlayerViewModel>();
            Assert.True(await TestAppData.WaitFor(() => BackgroundMediaPlayer.Current.Source == new Uri(ting.MusicUrl) && player.Paragraphs.Count > 0, Wait));
            // Once paragraphs show, the article for the ting's WebviewUrl must be held by the
            // article service.
            Assert.NotNull(IoC.Get<ITingArticleService>().Get(ting.WebviewUrl));
            // RestTime is read once; progress is shown by the passed time leaving 00:00, the rest
            // time changing from that reading and a positive position.
            var rest = player.AudioPlayer.RestTime;
            Assert.True(await TestAppData.WaitFor(() => player.AudioPlayer.PassedTime != "00:00" && player.AudioPlayer.RestTime != rest && player.AudioPlayer.Position > 0, Wait));

            // Favourite toggles, so only a change from the start value is expected; the stored Fav
            // must then match it, 1 for a favourite and 0 otherwise.
            var wasFav = player.IsFav;
            await PhoneApp.OnUIThread(() => player.TingFavorite());
            Assert.True(await TestAppData.WaitFor(() => player.IsFav != wasFav, Wait));
            var stored = await IoC.Get<ICommonService>().GetIfLikeFav(users.User.Auth, ting.TingContentId);
            Assert.Equal(player.IsFav ? 1 : 0, stored.Content.Data.Fav);
            await PhoneApp.OnUIThread(() => player.TingSupport());
            // Like is only checked to end set, stored as 1.
            Assert.True(await TestAppData.WaitFor(() => player.IsLike, Wait));
            Assert.Equal(1, (await IoC.Get<ICommonService>().GetIfLikeFav(users.User.Auth, ting.TingContentId)).Content.Data.Like);

            // Next must move to the following recommendation, index 2.
            await PhoneApp.OnUIThread(() => player.Next());
            Assert.True(await TestAppData.WaitFor(() => player.PlayInfo.TingId == main.TingRecommends[2].PlayInfo.TingId, Wait));

            // Back to a piece while the article of the one chosen after it is still on its way.
            IoC.Get<ITingArticleService>().Clear();
            await PhoneApp.OnUIThread(() => player.PlayInfo = ting);
            Assert.True(await TestAppData.WaitFor(() => !player.Paragraphs.IsLoading && player.Paragraphs.Count > 0, Wait));
            // Two changes in one UI-thread call: the second article is still on its way when ting
            // is chosen again, and the page must still end not loading and with paragraphs.
            await PhoneApp.OnUIThread(() => { player.PlayInfo = main.TingRecommends[2].PlayInfo; player.PlayInfo = ting; });
            Assert.True(await TestAppData.WaitFor(() => !player.Paragraphs.IsLoading && player.Paragraphs.Count > 0, Wait));
        }

        [Fact]
        public async Task TimerShutsTheBackgroundPlayerDownWhenItsTimeIsUp()
        {
            await PhoneApp.BackToMainPage();
            await PhoneApp.TapTabItem(r => r.MainDiscoverItems, "Ting定时器");
            var timer = await PhoneApp.WaitForPage<TingTimerView, TingTimerViewModel>();
            // Starting with the default stores 15 minutes as seconds, 15 * 60 = 900, in the
            // settings and shows 15 on the page.
            await PhoneApp.OnUIThread(() => timer.StartTimer());
            var settings = IoC.Get<CommonSettingManager>();
            Assert.Equal(15 * 60, settings.SetTimerSecond);
            Assert.Equal(15, timer.LastTimerMinite);

            // The background task is sent a timer value of 1 directly, so the test does not wait
            // out the 15 minutes.
            BackgroundMediaPlayer.SendMessageToBackground(new ValueSet { { "SetTimer", 1 } });
            // When it runs out, the setting and the page both read 0 and the background player is
            // closed.
            Assert.True(await TestAppData.WaitFor(() => settings.SetTimerSecond == 0 && timer.LastTimerMinite == 0, Wait));
            Assert.Equal(MediaPlayerState.Closed, BackgroundMediaPlayer.Current.CurrentState);
        }

        [Fact]
        public async Task ADownloadIsListedWithItsFileThenDeleted()
        {
            var main = await PhoneApp.BackToMainPage();
            Assert.True(await TestAppData.WaitFor(() => main.TingRecommends.Count == 25, Wait));
            await PhoneApp.OnUIThread(() => main.TingRecommendTapped(main.TingRecommends[5]));
            var player = await PhoneApp.WaitForPage<TingPlayerView, TingPlayerViewModel>();
            var ting = main.TingRecommends[5].PlayInfo;
            // Download is called as the view's tap handler would be, with new tap args.
            await PhoneApp.OnUIThread(() => player.Download(ting, new Windows.UI.Xaml.Input.TappedRoutedEventArgs()));
            // Done when the downloader has nothing left in progress.
            Assert.True(await TestAppData.WaitFor(() => !IoC.Get<Downloader>().Downloadings.Any(), Wait));

            await PhoneApp.BackToMainPage();
            await PhoneApp.TapTabItem(r => r.MainMeItem, "下载");
            var files = await PhoneApp.WaitForPage<FileExplorerView, FileExplorerViewModel>();
            Assert.True(await TestAppData.WaitFor(() => files.DownloadedTings.Any(t => t.TingId == ting.TingId), Wait));
            var downloaded = files.DownloadedTings.Single(t => t.TingId == ting.TingId);
            // For a downloaded ting, MusicUrl is a local file path.
            Assert.True(File.Exists(downloaded.MusicUrl));

            await PhoneApp.OnUIThread(() => files.DeleteDownloadedTing(downloaded));
            Assert.True(await TestAppData.WaitFor(() => !File.Exists(downloaded.MusicUrl), Wait));
            // Deleting must also drop the record from the download service, not only the file.
            Assert.False(IoC.Get<ITingDownloadService>().DownloadExists(ting.TingId));
        }

        [Fact]
        public async Task PlayerEntryRestoresTheSavedListAndGoesBackWithoutOne()
        {
            var main = await PhoneApp.BackToMainPage();
            Assert.True(await TestAppData.WaitFor(() => main.TingRecommends.Count == 25, Wait));
            var shown = new List<Type>();
            // Frame navigations are recorded to see what shows and in which order.
            NavigatedEventHandler record = (sender, e) => shown.Add(e.SourcePageType);
            PhoneApp.Frame.Navigated += record;
            // A manager saved with no list set, so the player has nothing to restore.
            await new TingPlayerInfoManager().Save();

            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2View("player"));
            // With nothing to restore, the player page opens and the main page follows it.
            Assert.True(await TestAppData.WaitFor(() => shown.SequenceEqual(new[] { typeof(TingPlayerView), typeof(MainView) }), Wait));
            // Unhooked so later navigations are not recorded.
            PhoneApp.Frame.Navigated -= record;

            // Recommendations 20 and 21 are saved as the list to restore.
            var saved = new TingPlayerInfoManager { PlayInfos = main.TingRecommends.Skip(20).Take(2).Select(t => t.PlayInfo).ToList() };
            await saved.Save();
            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2View("player"));
            var player = await PhoneApp.WaitForPage<TingPlayerView, TingPlayerViewModel>();
            Assert.True(await TestAppData.WaitFor(() => player.Tings.Count == 2, Wait));
            Assert.Equal(saved.PlayInfos.Select(t => t.TingId), player.Tings.Select(t => t.TingId));
            // The restored player starts on the first saved ting.
            Assert.Equal(saved.PlayInfos[0].TingId, player.PlayInfo.TingId);
        }

        [Fact]
        public async Task DownloadAllAddsEachTingOnceAndADownloadedTingPlaysFromItsFileUntilAllAreCleared()
        {
            var main = await PhoneApp.BackToMainPage();
            Assert.True(await TestAppData.WaitFor(() => main.TingRecommends.Count == 25, Wait));
            var channel = main.TingRecommends.Skip(15).Take(3).Select(t => t.PlayInfo).ToList();
            var downloader = IoC.Get<Downloader>();
            // One ting of the slice is downloaded before DownloadAll, so the store must end with
            // exactly one record of it.
            await PhoneApp.OnUIThread(() => downloader.Download(channel[1]));
            await PhoneApp.OnUIThread(() => main.TingRecommendTapped(main.TingRecommends[15]));
            var player = await PhoneApp.WaitForPage<TingPlayerView, TingPlayerViewModel>();
            // The player's list starts at recommendation 15, the first of the slice.
            await PhoneApp.OnUIThread(() => player.DownloadAll());
            Assert.True(await TestAppData.WaitFor(() => !downloader.Downloadings.Any(), Wait));
            var records = IoC.Get<ITingDownloadService>().GetDownload();
            Assert.Equal(1, records.Count(r => r.TingId == channel[1].TingId));

            await PhoneApp.BackToMainPage();
            await PhoneApp.TapTabItem(r => r.MainMeItem, "下载");
            var files = await PhoneApp.WaitForPage<FileExplorerView, FileExplorerViewModel>();
            // At least the three tings of the slice must be listed.
            Assert.True(await TestAppData.WaitFor(() => files.DownloadedTings.Count >= 3, Wait));
            var local = files.DownloadedTings.First(t => t.TingId == channel[2].TingId);
            await PhoneApp.OnUIThread(() => files.DownloadedItemTapped(local));
            await PhoneApp.WaitForPage<TingPlayerView, TingPlayerViewModel>();
            Assert.True(await TestAppData.WaitFor(() => BackgroundMediaPlayer.Current.Source == new Uri("ms-appdata:///local/Tings/" + Path.GetFileName(local.MusicUrl)) && BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Playing, Wait));

            await PhoneApp.OnUIThread(() => PhoneApp.Frame.GoBack());
            // Back on the files page, clearing must empty the list, the download folder and the
            // download records.
            await PhoneApp.OnUIThread(() => files.ClearDownloadTings());
            Assert.True(await TestAppData.WaitFor(() => files.DownloadedTings.Count == 0, Wait));
            Assert.Empty(Directory.GetFiles(IoC.Get<ITingDownloadService>().DownloadedFolder.Path));
            Assert.Empty(IoC.Get<ITingDownloadService>().GetDownload());
        }
    }
}
