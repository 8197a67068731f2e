/*
 * Runs a sleep timer for background playback. The user picks a minute count from a fixed list.
 * StartTimer stores the start time and length in CommonSettingManager and sends the seconds to the
 * background player, and StopTimer resets both. LastTimerMinite works out the whole minutes left
 * from those stored values. A five-second DispatcherTimer, running only between navigating to and
 * from the page, re-raises that property's change so the display counts down. The background's
 * IsOpened state comes back through a message handler.
 */
namespace Telrotec.ViewModels.Common
{
    using Telrotec.Utility;
    using Calnotec.Common.Utils;
    using Calnotec.Utility.Helpers;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Windows.Foundation.Collections;
    using Windows.Media.Core;
    using Windows.Media.Playback;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Navigation;

    public class TingTimerViewModel : ViewModelBase
    {
        private readonly CommonSettingManager commonSettingManager;
        private readonly DispatcherTimer timer;

        public ObservableCollection<int> Intervals
        { get; set; }

        public int SelectedInterval
        {
            // Both properties keep their values in the DefaultViewModel dictionary, so the cast
            // needs the key set first; the constructor sets both before anything reads them.
            get { return (int)DefaultViewModel["SelectedInterval"]; }
            set { this.DefaultViewModel["SelectedInterval"] = value; }
        }

        public bool IsOpened
        {
            get { return (bool)DefaultViewModel["IsOpened"]; }
            set { this.DefaultViewModel["IsOpened"] = value; }
        }
        
        public TingTimerViewModel(CommonSettingManager commonSettingManager)
        {
            this.commonSettingManager = commonSettingManager;
            Intervals = new ObservableCollection<int>() { 15, 20, 25, 30, 40, 50, 60 };
            SelectedInterval = Intervals.First();
            IsOpened = false;

            var message = new ValueSet();
            // Asks the background task for its current timer state; the answer arrives through the
            // handler, attached first so that a quick answer is not missed.
            message.Add("IsOpened", null);
            BackgroundMediaPlayer.MessageReceivedFromBackground += BackgroundMediaPlayer_MessageReceivedFromBackground;
            BackgroundMediaPlayer.SendMessageToBackground(message);

            timer = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(5) };
            timer.Tick += timer_Tick;

        }

        void timer_Tick(object sender, object e)
        {
            this.NotifyOfPropertyChange("LastTimerMinite");
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            // Re-raises the change so the newly loaded view picks up the interval set in the
            // constructor.
            this.NotifyOfPropertyChange("SelectedInterval");
        }

        void BackgroundMediaPlayer_MessageReceivedFromBackground(object sender, MediaPlayerDataReceivedEventArgs e)
        {
            try
            {


                var valueSet = e.Data;
                foreach (var key in valueSet.Keys)
                {
                    switch (key)
                    {
                        case "IsOpened":
                            // The background sends the flag as text such as "True", which
                            // Convert.ToBoolean parses; any other key is ignored.
                            IsOpened = Convert.ToBoolean((string)e.Data[key]);
                            break;
                    }
                }
            }
            catch (Exception)
            { }

        }

        public int LastTimerMinite
        {
            get
            {
                // Seconds left are the stored length minus the time since the stored start: a
                // 1500-second timer set 90 seconds ago leaves 1410 seconds, or 23.5 minutes, which
                // rounds up to 24.
                var theLastTimerSecond = commonSettingManager.SetTimerSecond - (DateTime.Now - commonSettingManager.SetTimerTime).TotalSeconds;

                // After StopTimer the length is 0 and the start is the minimum date, so the value
                // is negative and 0 is returned.
                return theLastTimerSecond > 0 ? Convert.ToInt32(Math.Ceiling((theLastTimerSecond / 60))) : 0;
            }

        }

        public void StartTimer()
        {
            commonSettingManager.SetTimerTime = DateTime.Now;
            // The length is kept in seconds, so 30 minutes becomes 1800, the same value sent to
            // the background.
            commonSettingManager.SetTimerSecond = 60 * SelectedInterval;
            var message = new ValueSet();
            message.Add("SetTimer", 60 * SelectedInterval);
            BackgroundMediaPlayer.SendMessageToBackground(message);
            Calnotec.Utility.Helpers.ToastManager.Show(string.Format("后台Ting将在{0}分钟后关闭", SelectedInterval), null);
            this.NotifyOfPropertyChange("LastTimerMinite");

        }

        public void StopTimer()
        {
            var message = new ValueSet();
            message.Add("StopTimer", null);
            BackgroundMediaPlayer.SendMessageToBackground(message);
            Calnotec.Utility.Helpers.ToastManager.Show("关闭定时器", null);

            // Clearing the start and the length makes LastTimerMinite report 0.
            commonSettingManager.SetTimerTime = new DateTime();
            commonSettingManager.SetTimerSecond = 0;
            ToastNotificationHelper.ToastText(string.Format("stopTimer :{0}", DateTime.Now));
            this.NotifyOfPropertyChange("LastTimerMinite");
        }



        protected override void NavigationOnNavigatedTo(object sender, NavigationEventArgs e)
        {
            base.NavigationOnNavigatedTo(sender, e);
            // The countdown refresh runs only while this page is shown.
            timer.Start();
        }

        protected override void NavigationOnNavigatedFrom(object sender, NavigationEventArgs e)
        {
            base.NavigationOnNavigatedFrom(sender, e);
            timer.Stop();
        }



    }
}
