using System;
using System.Linq;
using System.Threading.Tasks;
using Windows.ApplicationModel.Core;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Telrotec.Tests.App
{
    /// <summary>
    /// The app, launched once for all tests as the phone host launches it.
    /// </summary>
    internal static class PhoneApp
    {
        private static readonly Lazy<Application> app = new Lazy<Application>(() =>
        {
            ApiServer.ApiServerHost.Start();
            return AppHost.Launch(() => new Telrotec.App(), string.Empty);
        });

        public static Frame Frame
        {
            get
            {
                var launched = app.Value;
                return (Frame)Window.Current.Content;
            }
        }

        /// <summary>
        /// The view model of the page shown, once that page is of the given type.
        /// </summary>
        public static async Task<TViewModel> WaitForPage<TView, TViewModel>()
        {
            Assert(await TestAppData.WaitFor(() => Frame.Content is TView && ((Page)Frame.Content).DataContext is TViewModel, TimeSpan.FromSeconds(20)), typeof(TView).Name + " was not shown");
            return (TViewModel)((Page)Frame.Content).DataContext;
        }

        /// <summary>
        /// Goes back, as the back key does, until the main page shows; hands back its view model.
        /// </summary>
        public static async Task<Telrotec.ViewModels.MainViewModel> BackToMainPage()
        {
            Assert(await TestAppData.WaitFor(() => Frame.Content is Telrotec.Views.MainView || Frame.BackStack.Any(e => e.SourcePageType == typeof(Telrotec.Views.MainView)), TimeSpan.FromSeconds(20)), "MainView was not shown");
            await OnUIThread(() =>
            {
                while (!(Frame.Content is Telrotec.Views.MainView))
                {
                    Frame.GoBack();
                }
            });
            return await WaitForPage<Telrotec.Views.MainView, Telrotec.ViewModels.MainViewModel>();
        }

        /// <summary>
        /// Runs the action on the UI thread, as the view would, and waits for it.
        /// </summary>
        public static Task OnUIThread(Action action)
        {
            return CoreDispatcher.Main.RunAsync(CoreDispatcherPriority.Normal, () => action()).AsTask();
        }

        private static void Assert(bool condition, string message)
        {
            Xunit.Assert.True(condition, message);
        }
    }
}
