// Stand-in of the Windows Runtime (not on these machines): the phone's status bar and the app's view.
// Showing the status bar's progress indicator writes one line to the console in place of showing it.
using System;
using Windows.Foundation;

namespace Windows.UI
{
    public static partial class Colors
    {
        public static Color Black
        {
            get { return Color.FromArgb(255, 0, 0, 0); }
        }

        public static Color White
        {
            get { return Color.FromArgb(255, 255, 255, 255); }
        }
    }
}

namespace Windows.UI.ViewManagement
{
    public enum ApplicationViewBoundsMode { UseVisible, UseCoreWindow }

    public sealed partial class ApplicationView
    {
        private static readonly ApplicationView current = new ApplicationView();

        public ApplicationViewBoundsMode DesiredBoundsMode { get; private set; }

        public static ApplicationView GetForCurrentView()
        {
            return current;
        }

        public bool SetDesiredBoundsMode(ApplicationViewBoundsMode boundsMode)
        {
            DesiredBoundsMode = boundsMode;
            return true;
        }
    }

    public sealed partial class StatusBarProgressIndicator
    {
        internal StatusBarProgressIndicator()
        {
        }

        public string Text { get; set; }

        /// <summary>Whether the indicator is showing now.</summary>
        public bool IsShown { get; private set; }

        public IAsyncAction ShowAsync()
        {
            IsShown = true;
            Console.WriteLine("[status bar] " + Text);
            return AsyncInfoFactory.Done();
        }

        public IAsyncAction HideAsync()
        {
            IsShown = false;
            return AsyncInfoFactory.Done();
        }
    }

    public sealed partial class StatusBar
    {
        private static readonly StatusBar current = new StatusBar();

        private StatusBar()
        {
            ProgressIndicator = new StatusBarProgressIndicator();
        }

        public StatusBarProgressIndicator ProgressIndicator { get; private set; }

        public Color? ForegroundColor { get; set; }

        public double BackgroundOpacity { get; set; }

        public static StatusBar GetForCurrentView()
        {
            return current;
        }

        /// <summary>
        /// Returns a finished action and changes nothing, whereas the Windows Runtime shows the
        /// phone's status bar; HideAsync below likewise hides nothing.
        /// </summary>
        public IAsyncAction ShowAsync()
        {
            return AsyncInfoFactory.Done();
        }

        public IAsyncAction HideAsync()
        {
            return AsyncInfoFactory.Done();
        }
    }
}
