using Windows.UI.Xaml.Controls;

namespace Calnotec.UI.Common
{
    public static class DispatcherHelper
    {
        /// <summary>
        /// The application's frame, set when it is created.
        /// </summary>
        public static Frame RootFrame { get; set; }
    }
}
