using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Caliburn.Micro;
using Telrotec.Controls;
using Telrotec.Helpers;
using Telrotec.Utility;
using Windows.ApplicationModel.Core;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Telrotec.Tests.App
{
    /// <summary>
    /// The app, launched once for all tests as the phone host launches it.
    /// </summary>
    internal static class PhoneApp
    {
        private static readonly HashSet<SharePanelControl> tappedPanels = new HashSet<SharePanelControl>();

        private static readonly PrintedLines printed = new PrintedLines(Console.Out);

        private static readonly Lazy<Application> app = new Lazy<Application>(() =>
        {
            Console.SetOut(printed);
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
        /// Taps the entry of a main page tab, as its list hands it to CommonEventManager.
        /// </summary>
        public static Task TapTabItem(Func<GlobalResource, List<IconHeaderItem>> tab, string title)
        {
            var items = tab((GlobalResource)Application.Current.Resources["GlobalResource"]);
            return OnUIThread(() => Events.IconNav2View(items.Single(i => i.Title == title)));
        }

        /// <summary>
        /// Taps a target of the share panel that is open, as its list hands the item to the panel.
        /// </summary>
        public static async Task TapShareItem(string title)
        {
            SharePanelControl panel = null;
            Assert(await TestAppData.WaitFor(() => (panel = VisualTreeHelper.GetOpenPopups(Window.Current).Select(p => ((Border)p.Child).Child).OfType<SharePanelControl>().LastOrDefault(c => !tappedPanels.Contains(c))) != null, TimeSpan.FromSeconds(10)), "the share panel was not shown");
            tappedPanels.Add(panel);
            var args = new ItemClickEventArgs();
            typeof(ItemClickEventArgs).GetProperty("ClickedItem").SetValue(args, ((GlobalResource)Application.Current.Resources["GlobalResource"]).SocialItems.Single(i => i.Title == title));
            await OnUIThread(() => Raise(panel, "ListViewBase_OnItemClick", null, args));
        }

        /// <summary>
        /// Runs a handler that the control's own XAML attaches to an inner element (markup is for the phone only).
        /// </summary>
        public static void Raise(object control, string handler, object sender, object args)
        {
            control.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new[] { sender, args });
        }

        public static UserInfoManager Users
        {
            get { return IoC.Get<UserInfoManager>(); }
        }

        /// <summary>
        /// Back on the main page, with the user of the e-mail signed in (all share one password).
        /// </summary>
        public static async Task SignIn(string email)
        {
            await BackToMainPage();
            Users.User = (await IoC.Get<Telrotec.Domain.Interface.IDataService>().Login(email, "123456")).Content.Data;
        }

        public static CommonEventManager Events
        {
            get { return (CommonEventManager)Application.Current.Resources["CommonEventManager"]; }
        }

        /// <summary>
        /// Runs the action on the UI thread, as the view would, and waits for it.
        /// </summary>
        public static Task OnUIThread(Action action)
        {
            return CoreDispatcher.Main.RunAsync(CoreDispatcherPriority.Normal, () => action()).AsTask();
        }

        /// <summary>
        /// Runs the action on the UI thread, then waits until the app shows the text: a toast, a dialog or
        /// another line the phone would show.
        /// </summary>
        public static async Task<bool> Shows(string text, Action action)
        {
            printed.Clear();
            await OnUIThread(action);
            return await TestAppData.WaitFor(() => printed.Contains(text), TimeSpan.FromSeconds(10));
        }

        private static void Assert(bool condition, string message)
        {
            Xunit.Assert.True(condition, message);
        }

        /// <summary>
        /// The console as it was, keeping a copy of what the app printed.
        /// </summary>
        private sealed class PrintedLines : TextWriter
        {
            private readonly TextWriter console;

            private readonly StringBuilder text = new StringBuilder();

            public PrintedLines(TextWriter console)
            {
                this.console = console;
            }

            public override Encoding Encoding
            {
                get { return console.Encoding; }
            }

            public override void Write(char value)
            {
                lock (text)
                {
                    text.Append(value);
                }
                console.Write(value);
            }

            public void Clear()
            {
                lock (text)
                {
                    text.Clear();
                }
            }

            public bool Contains(string shown)
            {
                lock (text)
                {
                    return text.ToString().Contains(shown);
                }
            }
        }
    }
}
