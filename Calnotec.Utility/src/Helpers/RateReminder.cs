/*
 * Counts app launches in a settings container and, each time the count reaches a multiple of the
 * threshold beyond the first, asks the user to review the app in the store. Either answer is
 * stored and ends the prompts; dismissing the box any other way leaves them active.
 */
using System;
using System.Threading.Tasks;
using Calnotec.Common.Storage;
using Windows.ApplicationModel.Store;
using Windows.System;
using Windows.UI.Xaml.Navigation;
using Calnotec.Common.Utils;
namespace Calnotec.Utility.Helpers
{
    public class RateReminder : AppSettingContainer
    {
        private readonly int rateAfterLaunchTime = 10;
        public RateReminder()
            : base("rateReminder.info")
        {
        }
        public RateReminder(int rateAfterLaunchTime)
            : this()
        {
            // Must be positive: zero makes the modulo in Remind throw.
            this.rateAfterLaunchTime = rateAfterLaunchTime;
        }

        private int LaunchCount
        {
            get { return Get<int>("LaunchCount"); }
            set { Set("LaunchCount", value); }
        }

        private bool NeverRemind
        {
            get { return Get<bool>("NeverRemind"); }
            set { Set("NeverRemind", value); }
        }

        private bool HasRate
        {
            get { return Get<bool>("HasRate"); }
            set { Set("HasRate", value); }
        }

        public async void Remind()
        {
            // The count only rises after this ten-second wait, and the caller cannot await this
            // async void method.
            await Task.Delay(10 * 1000);
            LaunchCount++;

            if (!HasRate && !NeverRemind)
            {
                // With the default 10, prompts appear at launches 20, 30, 40 and so on, not at 10,
                // since the count must exceed the threshold.
                if (LaunchCount > rateAfterLaunchTime && LaunchCount % rateAfterLaunchTime == 0)
                {
                    var result = await MessageBox.ShowAsync(
                        "您的好评是我更新的最大的动力，给开发者一个好评支持一下吧", "提醒", MessageBoxButton.OKCancel, "去好评", "残忍拒绝");
                    switch (result)
                    {
                        case MessageBoxResult.OK:
                            await Launcher.LaunchUriAsync(new Uri(@"zune:reviewapp?appid=" + CurrentApp.AppId));
                            HasRate = true;
                            break;
                        case MessageBoxResult.Cancel:
                            NeverRemind = true;
                            break;
                        default:
                            break;
                    }
                }
            }

        }
    }
}
