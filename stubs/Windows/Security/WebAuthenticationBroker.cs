// Stand-in of the Windows Runtime (not on these machines): the web sign-in broker. It writes one line to
// the console in place of showing the sign-in page, follows the request URL's redirects over HTTP until
// one reaches the callback URL, and hands the result to the app's OnActivated on the UI thread, as the
// phone does: Success with that URL, ErrorHttp with the status of a failed request, UserCancel when a
// page asks for the person (no redirect) or the server cannot be reached.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Windows.ApplicationModel.Activation;
using Windows.Foundation.Collections;
using Windows.UI.Core;
using Windows.UI.Xaml;

namespace Windows.Security.Authentication.Web
{
    [Flags]
    public enum WebAuthenticationOptions { None = 0, SilentMode = 1, UseTitle = 2, UseHttpPost = 4, UseCorporateNetwork = 8 }

    public static partial class WebAuthenticationBroker
    {
        private static readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseCookies = true });

        public static void AuthenticateAndContinue(Uri requestUri, Uri callbackUri, ValueSet continuationData, WebAuthenticationOptions options)
        {
            Console.WriteLine("[web auth] " + requestUri);
            Task.Run(async () =>
            {
                var result = await Follow(requestUri, callbackUri);
                var args = new WebAuthenticationBrokerContinuationEventArgs(result, continuationData ?? new ValueSet());
                CoreDispatcher.Main.Post(() => Application.Current.OnActivated(args));
            });
        }

        private static async Task<WebAuthenticationResult> Follow(Uri uri, Uri callbackUri)
        {
            try
            {
                for (int hop = 0; hop < 10; hop++)
                {
                    if (uri.AbsoluteUri.StartsWith(callbackUri.AbsoluteUri.TrimEnd('/'), StringComparison.OrdinalIgnoreCase))
                    {
                        return new WebAuthenticationResult(WebAuthenticationStatus.Success, uri.AbsoluteUri, 0);
                    }
                    using (var reply = await client.GetAsync(uri))
                    {
                        var status = (int)reply.StatusCode;
                        if (status >= 300 && status < 400 && reply.Headers.Location != null)
                        {
                            uri = new Uri(uri, reply.Headers.Location);
                            continue;
                        }
                        return reply.IsSuccessStatusCode
                            ? new WebAuthenticationResult(WebAuthenticationStatus.UserCancel, null, 0)
                            : new WebAuthenticationResult(WebAuthenticationStatus.ErrorHttp, null, (uint)status);
                    }
                }
            }
            catch (HttpRequestException)
            {
            }
            return new WebAuthenticationResult(WebAuthenticationStatus.UserCancel, null, 0);
        }
    }
}
