using System;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Calnotec.Controls.AwaitableUI
{
	/// <summary>
	/// Provides extensions for web views
	/// </summary>
	public static class WebViewExtensions
	{
		/// <summary>
		/// Asynchronously navigates the specified WebView to the specified source.
		/// </summary>
		/// <param name="webView">The web view.</param>
		/// <param name="source">The source.</param>
		/// <returns>The async task.</returns>
		public async static Task NavigateAsync(this WebView webView, Uri source)
		{
			var tcs = new TaskCompletionSource<object>();
			// Declared as null first so the lambda can refer to itself and unsubscribe after the
			// first completion.
			TypedEventHandler<WebView, WebViewNavigationCompletedEventArgs> handler = null;
			handler = (s, e) =>
			{
				webView.NavigationCompleted -= handler;
				tcs.SetResult(null);
			};
			// Subscribed before Navigate so an early completion is not missed. Failed navigations
			// also raise NavigationCompleted and complete the task.
			webView.NavigationCompleted += handler;
			webView.Navigate(source);
			await tcs.Task;
		}
	}
}
