// Stand-in of the Windows Runtime (not on these machines): the web view. Navigating writes one line to
// the console in place of showing the page, fetches it with HttpClient and raises NavigationCompleted
// on the UI thread with the outcome.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.Web;

namespace Windows.Web
{
    public enum WebErrorStatus
    {
        Unknown = 0,
        CannotConnect = 14,
        Timeout = 16,
        BadRequest = 400,
        Unauthorized = 401,
        Forbidden = 403,
        NotFound = 404,
        InternalServerError = 500
    }
}

namespace Windows.UI.Xaml.Controls
{
    public sealed partial class WebViewNavigationCompletedEventArgs
    {
        internal WebViewNavigationCompletedEventArgs(Uri uri, bool isSuccess, WebErrorStatus webErrorStatus)
        {
            Uri = uri;
            IsSuccess = isSuccess;
            WebErrorStatus = webErrorStatus;
        }

        public Uri Uri { get; private set; }

        public bool IsSuccess { get; private set; }

        public WebErrorStatus WebErrorStatus { get; private set; }
    }

    public sealed partial class WebView : FrameworkElement
    {
        private static readonly HttpClient client = new HttpClient();

        private int navigation;

        public event TypedEventHandler<WebView, WebViewNavigationCompletedEventArgs> NavigationCompleted;

        /// <summary>
        /// Only Navigate sets it here. In WinRT, Source can also be set, which navigates to it.
        /// </summary>
        public Uri Source { get; private set; }

        /// <summary>
        /// Only NavigationCompleted is raised here, and only for the latest call. WinRT's WebView
        /// also raises NavigationStarting and ContentLoading along the way.
        /// </summary>
        public void Navigate(Uri source)
        {
            var attempt = ++navigation;
            Source = source;
            Console.WriteLine("[webview] " + source);
            Task.Run(async () =>
            {
                try
                {
                    using (var reply = await client.GetAsync(source))
                    {
                        var status = (int)reply.StatusCode;
                        Complete(attempt, source, reply.IsSuccessStatusCode, reply.IsSuccessStatusCode ? WebErrorStatus.Unknown : (WebErrorStatus)status);
                    }
                }
                catch (TaskCanceledException)
                {
                    Complete(attempt, source, false, WebErrorStatus.Timeout);
                }
                catch (Exception)
                {
                    Complete(attempt, source, false, WebErrorStatus.CannotConnect);
                }
            });
        }

        private void Complete(int attempt, Uri source, bool isSuccess, WebErrorStatus status)
        {
            CoreDispatcher.Main.Post(() =>
            {
                var completed = NavigationCompleted;
                if (attempt == navigation && completed != null)
                {
                    completed(this, new WebViewNavigationCompletedEventArgs(source, isSuccess, status));
                }
            });
        }
    }
}
