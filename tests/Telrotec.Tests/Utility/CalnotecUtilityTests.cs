/*
 * Tests for the shared utility library: a file-backed settings container, a task queue that runs
 * work in order, image resizing, and the rate reminder inside the running phone app. The settings
 * and reminder tests use AppSettingContainer both to seed state and to read back what the code
 * under test wrote. The reminder test first waits for the app's own launch to be counted, so its
 * later Clear and Set calls are not overwritten. The queue test adds all its work to one
 * TaskManager and closes it only after every result is in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Calnotec.Common.Storage;
using Calnotec.Utility.Helpers;
using Windows.Graphics.Imaging;
using Windows.System;
using Windows.UI.Popups;
using Xunit;

namespace Telrotec.Tests.Utility
{
    /// <summary>
    /// In the app's collection: the launched app counts its own launch in the rate reminder's file.
    /// </summary>
    [Collection("phone app")]
    public class CalnotecUtilityTests
    {
        /// <summary>
        /// Plain object used to show that whole objects survive a round trip through the container.
        /// </summary>
        private class Sample
        {
            public int Id { get; set; }

            public string Name { get; set; }
        }

        [Fact]
        public void SettingsContainerKeepsValuesAcrossInstances()
        {
            var first = new AppSettingContainer("user/test.db");
            first.Set("count", 7);
            first.Set("sample", new Sample { Id = 3, Name = "three" }, true);

            // A second instance on the same path must read what the first one wrote, so the values
            // are persisted and not held per instance.
            var second = new AppSettingContainer("user/test.db");
            Assert.Equal(7, second.Get("count", 0));
            Assert.Equal("three", second.Get<Sample>("sample", null, true).Name);
            // A key that was never set gives back the default passed in.
            Assert.Equal(5, second.Get("missing", 5));

            second.Clear();
            // Clear on one instance must be seen by a fresh instance, so the cleared state is
            // persisted too.
            Assert.Null(new AppSettingContainer("user/test.db").Get<Sample>("sample", null, true));
        }

        [Fact]
        public async Task TaskQueueRunsWorkInOrderAndHandsBackResultsOfAnyTypeAndErrors()
        {
            var order = new List<string>();
            // The initializer passed to the constructor runs before any added task, so it comes
            // first in order despite its 50 ms delay.
            var manager = new TaskManager(async () =>
            {
                await Task.Delay(50);
                order.Add("init");
            });
            manager.AddTask(async () =>
            {
                await Task.Delay(50);
                order.Add("first");
            });
            manager.AddTask(() => order.Add("second"));
            // Worked example: by the time this runs, init, first and second are already in order,
            // so Count is 3 and the result is 30. This shows that later tasks wait for earlier
            // async ones.
            var number = await Task.Run(() => manager.AddTask(() => order.Count * 10));
            var text = await Task.Run(() => manager.AddTask(() => "done after " + string.Join(",", order)));
            // WaitAsync caps the wait at ten seconds, so a stuck queue fails the test rather than
            // hanging it.
            var price = await Task.Run(() => manager.AddTask(() => 2.5m)).WaitAsync(TimeSpan.FromSeconds(10));
            // A delegate that throws must surface the same exception type and message to the
            // caller of AddTask.
            var failure = await Assert.ThrowsAsync<InvalidOperationException>(() => Task.Run(() => manager.AddTask<int>(() => throw new InvalidOperationException("失败"))).WaitAsync(TimeSpan.FromSeconds(10)));
            manager.Close();

            Assert.Equal(30, number);
            Assert.Equal("done after init,first,second", text);
            Assert.Equal(2.5m, price);
            Assert.Equal("失败", failure.Message);
        }

        [Fact]
        public async Task AResizedImageIsReadFromItsStart()
        {
            var resized = await ImageHelper.Resize(File.ReadAllBytes(App.AccountTests.PickedPicture()), 1, 1, BitmapEncoder.PngEncoderId);
            var bytes = new MemoryStream();
            // CopyTo reads from the stream's current position, so a stream left at its end would
            // copy nothing and the assertion would fail.
            resized.AsStreamForRead().CopyTo(bytes);
            Assert.NotEmpty(bytes.ToArray());
        }

        [Fact]
        public async Task RateReminderAsksOnEveryTenthLaunchAfterTheFirstTenAndStoresTheAnswer()
        {
            var store = new AppSettingContainer("rateReminder.info");
            var launched = App.PhoneApp.Frame;
            // Waits for the app's own launch to be counted, so that the Clear below is not undone
            // by it.
            Assert.True(await TestAppData.WaitFor(() => store.Get<int>("LaunchCount") >= 1, TimeSpan.FromSeconds(20)));

            // Launch 10: no question yet.
            store.Clear();
            store.Set("LaunchCount", 9);
            // NextAnswer is the answer the next dialog takes; if the value is still there
            // afterwards, no dialog was shown.
            MessageDialog.NextAnswer = "残忍拒绝";
            new RateReminder().Remind();
            Assert.True(await TestAppData.WaitFor(() => store.Get<int>("LaunchCount") == 10, TimeSpan.FromSeconds(20)));
            // Gives a dialog time to appear before checking that NextAnswer was not consumed.
            await Task.Delay(300);
            Assert.Equal("残忍拒绝", MessageDialog.NextAnswer);
            Assert.False(store.Get<bool>("NeverRemind"));

            // Launch 20, answered "refuse": never asked again.
            store.Set("LaunchCount", 19);
            new RateReminder().Remind();
            Assert.True(await TestAppData.WaitFor(() => store.Get<bool>("NeverRemind"), TimeSpan.FromSeconds(20)));
            // A null NextAnswer shows that the dialog appeared and took the prepared answer.
            Assert.Null(MessageDialog.NextAnswer);
            Assert.False(store.Get<bool>("HasRate"));

            // Launch 30 on a fresh record, answered with the default "rate": the store page opens.
            store.Clear();
            store.Set("LaunchCount", 29);
            // NextAnswer was consumed at launch 20 and is not set again, so this dialog takes its
            // default.
            new RateReminder().Remind();
            Assert.True(await TestAppData.WaitFor(() => store.Get<bool>("HasRate"), TimeSpan.FromSeconds(20)));
            // Launched records each URI the launcher opened, and the last one must be the review
            // link.
            Assert.StartsWith("zune:reviewapp?appid=", Launcher.Launched.Last().OriginalString);
            Assert.False(store.Get<bool>("NeverRemind"));
        }
    }
}
