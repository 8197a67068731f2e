// Stand-in of the Windows Runtime (not on these machines): a timer that ticks on the UI thread.
using System;
using System.Threading;
using Windows.UI.Core;

namespace Windows.UI.Xaml
{
    public partial class DispatcherTimer
    {
        private Timer timer;

        public event EventHandler<object> Tick;

        public TimeSpan Interval { get; set; }

        public bool IsEnabled
        {
            get { return timer != null; }
        }

        public void Start()
        {
            Stop();
            timer = new Timer(_ => CoreDispatcher.Main.Post(() =>
            {
                var handler = Tick;
                if (handler != null && IsEnabled)
                {
                    handler(this, null);
                }
            }), null, Interval, Interval);
        }

        public void Stop()
        {
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }
        }
    }
}
