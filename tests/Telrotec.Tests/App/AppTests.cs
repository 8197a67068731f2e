/*
 * Checks app start, the hand-off of a list to the background player and the exit path. Each test
 * drives the single app launched by PhoneApp. Every test first calls BackToMainPage, which steps
 * the frame back until the main page shows, so a test does not depend on where an earlier one left
 * navigation. It then waits for the 25 recommended tings before indexing into them. Playback is
 * observed through BackgroundMediaPlayer state and the AudioPlayer's TingChanged event, not
 * through the UI.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Telrotec.ViewModels;
using Telrotec.Views;
using Windows.Media.Playback;
using Windows.Phone.UI.Input;
using Xunit;

namespace Telrotec.Tests.App
{
    /// <summary>
    /// Sharing one xUnit collection keeps these tests from running in parallel with the other app
    /// test classes, which all drive the same static app, frame and players.
    /// </summary>
    [Collection("phone app")]
    public class AppTests
    {
        [Fact]
        public async Task StartShowsTheWelcomePageThenTheMainPageWithTheRecommendedTings()
        {
            var main = await PhoneApp.BackToMainPage();

            // Nothing may be left behind the main page to go back to.
            Assert.Empty(PhoneApp.Frame.BackStack);
            Assert.True(await TestAppData.WaitFor(() => main.TingRecommends.Count == 25, TimeSpan.FromSeconds(10)));
            // Every recommended ting must point at the audio host's path, so the list came from
            // the expected source.
            Assert.All(main.TingRecommends, t => Assert.StartsWith("http://static.telrotec.me/audio/", t.PlayInfo.MusicUrl));
        }

        [Fact]
        public async Task BackgroundTaskPlaysTheHandedListAndAnswersWhichTingPlays()
        {
            var main = await PhoneApp.BackToMainPage();
            Assert.True(await TestAppData.WaitFor(() => main.TingRecommends.Count == 25, TimeSpan.FromSeconds(10)));
            // Items 10 to 12 are taken, so the list handed over is a slice and the chosen ting, at
            // index 1, is neither its first item nor the first recommendation.
            var tings = main.TingRecommends.Skip(10).Take(3).Select(t => t.PlayInfo).ToList();
            var audioPlayer = IoC.Get<Helpers.AudioPlayer>();
            // TingChanged is not raised on the test thread; a BlockingCollection lets the test
            // wait for each answer, in arrival order, with a timeout.
            var answers = new BlockingCollection<string>();
            audioPlayer.TingChanged += (sender, tingId) => answers.Add(tingId);

            await PhoneApp.OnUIThread(() =>
            {
                // As the player page does when it shows: it listens to the background task again.
                audioPlayer.Resume();
                audioPlayer.Play(tings, tings[1].TingId);
            });
            // The first answer comes from Play itself and must name the chosen ting before any
            // question is asked.
            Assert.True(answers.TryTake(out var playing, TimeSpan.FromSeconds(10)));
            Assert.Equal(tings[1].TingId, playing);
            Assert.True(await TestAppData.WaitFor(() => BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Playing, TimeSpan.FromSeconds(10)));

            // Asking again must raise TingChanged a second time with the same id now that playback
            // is under way.
            audioPlayer.GetTingId();
            Assert.True(answers.TryTake(out var answered, TimeSpan.FromSeconds(10)));
            Assert.Equal(tings[1].TingId, answered);
        }

        [Fact]
        public async Task ASecondBackPressOnTheMainPageExitsAndStopsThePlayerWhenSetTo()
        {
            var main = await PhoneApp.BackToMainPage();
            Assert.True(await TestAppData.WaitFor(() => main.TingRecommends.Count == 25, TimeSpan.FromSeconds(10)));
            var tings = main.TingRecommends.Take(2).Select(t => t.PlayInfo).ToList();
            var settings = IoC.Get<Helpers.GlobalSettingManager>();
            // Set before playing so the exit closes the player; the finally block puts it back so
            // later tests find it off.
            settings.IsPlayerCloseOnExist = true;
            try
            {
                await PhoneApp.OnUIThread(() => IoC.Get<Helpers.AudioPlayer>().Play(tings, tings[0].TingId));
                Assert.True(await TestAppData.WaitFor(() => BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Playing, TimeSpan.FromSeconds(10)));
                // Shows clears the captured console text, presses back on the UI thread and waits
                // for the text to be printed: the first press only prompts, the second must print
                // the exit line.
                Assert.True(await PhoneApp.Shows("再按一次退出", () => HardwareButtons.PressBack()));
                Assert.True(await PhoneApp.Shows("[app] exit", () => HardwareButtons.PressBack()));
            }
            finally
            {
                settings.IsPlayerCloseOnExist = false;
            }
            // Read after the setting is reset, so the Closed state must come from the exit itself.
            Assert.Equal(MediaPlayerState.Closed, BackgroundMediaPlayer.Current.CurrentState);
        }
    }
}
