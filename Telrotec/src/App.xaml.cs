/*
 * Sets up the Caliburn.Micro application. Configure fixes the window chrome and orientation, then
 * registers three groups: view models found by name, the app's services and managers, and two
 * managers taken from the XAML resources. OnInitialize and the pages read these registrations back
 * through IoC, so Configure must have run first. A launch navigates to WelcomeView, protocol
 * activation makes sure a MainView exists, and a file picker continuation is handed to the view
 * model bound to the current page.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.Foundation;
using Windows.Globalization;
using Windows.Media.Playback;
using Windows.UI;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.Graphics.Display;
using Caliburn.Micro;

using Telrotec.Domain.Interface;
using Telrotec.Domain.Service;
using Telrotec.Helpers;
using Telrotec.Utility;
using Telrotec.Views;

using Calnotec.Common.Storage;
using Calnotec.Common.Utils;
using Calnotec.UI.Common;

using Microsoft.Advertising.Mobile.UI;
using Telrotec.Domain;
using SQLite.Net.Platform.WinRT;
using SQLite.Net.Interop;
using Telrotec.Views.Common;
using System.Runtime.CompilerServices;
using System.Reflection;
using Calnotec.Utility.Helpers;

namespace Telrotec
{
    public sealed partial class App
    {
        private ContinuationManager continuationManager;

        public App()
        {
            InitializeComponent();
            UmengKey = "YOUR_UMENG_APP_KEY";
            // Overrides the device language, so localized resources and formatting resolve as US
            // English.
            ApplicationLanguages.PrimaryLanguageOverride = "en-us";
        }

        protected override void Configure()
        {
            var applicationView = ApplicationView.GetForCurrentView();
            // With core window bounds the layout extends under the status bar, which is drawn with
            // white text on a fully transparent background.
            applicationView.SetDesiredBoundsMode(ApplicationViewBoundsMode.UseCoreWindow);

            var statusBar = StatusBar.GetForCurrentView();
            statusBar.ForegroundColor = Colors.White;
            statusBar.BackgroundOpacity = 0;

            DisplayInformation.AutoRotationPreferences = DisplayOrientations.Portrait;

            var definedTypes = GetType().GetTypeInfo().Assembly.DefinedTypes;
            // Picks classes whose full name contains ViewModels, then one more character, then
            // non-space text ending in ViewModel. For example,
            // Telrotec.ViewModels.UserProfile.UserProfileViewModel matches, while
            // Telrotec.Common.ViewModelBase does not.
            var viewModelTypes = definedTypes.Where(t => Regex.IsMatch(t.FullName, @"ViewModels.[^\s]+?ViewModel$")).ToList();
            foreach (var type in viewModelTypes)
            {
                var t = type.AsType();
                // With per-request registration, every resolve builds a new view model instance,
                // including each binding done in PageBase.
                Container.RegisterPerRequest(t, null, t);
            }

            var player = BackgroundMediaPlayer.Current;

            Container.RegisterSingleton(typeof(ISQLitePlatform), null, typeof(SQLitePlatformWinRT));
            Container.RegisterSingleton(typeof(ITingArticleService), null, typeof(TingArticleService));
            Container.RegisterSingleton(typeof(ITingDownloadService), null, typeof(TingDownloadService));
            Container.RegisterSingleton(typeof(IDraftService), null, typeof(DraftService));
            Container.RegisterSingleton(typeof(IFragmentService), null, typeof(FragmentService));
            Container.RegisterSingleton(typeof(IReadService), null, typeof(ReadService));
            Container.RegisterSingleton(typeof(IMessageService), null, typeof(MessageService));
            Container.RegisterSingleton(typeof(ICommonService), null, typeof(CommonService));
            Container.RegisterSingleton(typeof(IWriteService), null, typeof(WriteService));
            Container.RegisterSingleton(typeof(IUserService), null, typeof(UserService));
            Container.RegisterSingleton(typeof(IGroupService), null, typeof(GroupService));
            Container.RegisterSingleton(typeof(IDataService), null, typeof(DataService));

            // Unlike the singletons above, these two objects are built now, during Configure, and
            // that same object is returned on every resolve.
            Container.RegisterInstance(typeof(Helpers.AudioPlayer), null, new Helpers.AudioPlayer());
            Container.RegisterInstance(typeof(RateReminder), null, new RateReminder());
            Container.RegisterSingleton(typeof(ShareManager), null, typeof(ShareManager));
            Container.RegisterSingleton(typeof(CommonSettingManager), null, typeof(CommonSettingManager));

            // Taken from the application resources, so XAML bindings and code resolved through IoC
            // share one object.
            var userInfoManager = (UserInfoManager)Resources["UserInfoManager"];
            Container.RegisterInstance(typeof(UserInfoManager), null, userInfoManager);

            var globalSettingManager = (GlobalSettingManager)Resources["GlobalSettingManager"];
            Container.RegisterInstance(typeof (GlobalSettingManager), null, globalSettingManager);

            Container.RegisterSingleton(typeof (Downloader), null, typeof (Downloader));
            // Registered under the key NavigationParameter, so it resolves only when asked for
            // with that key. It is backed by navigation_parameter.db.
            Container.RegisterInstance(typeof (AppStorageContainer), "NavigationParameter", new AppStorageContainer("navigation_parameter.db"));
        }

        protected override void OnActivated(IActivatedEventArgs args)
        {
            base.OnActivated(args);

            switch (args.Kind)
            {
                case ActivationKind.Protocol:
                    // A protocol link may start the app with no page yet, so MainView is shown
                    // before the window is activated. An app that is already running keeps its
                    // current page.
                    if (RootFrame.CurrentSourcePageType == null) {
                        RootFrame.Navigate(typeof(MainView));
                    }
                    Window.Current.Activate();
                    break;
                
                case ActivationKind.PickFileContinuation:
                    {
                        var continuationArgs = args as IContinuationActivatedEventArgs;
                        if (continuationArgs != null)
                        {
                            // The continuation goes to the current page's DataContext, which
                            // PageBase set to that page's view model. If there is no window
                            // content or no page, nothing receives it.
                            continuationManager = new ContinuationManager();
                            if (Window.Current.Content != null)
                            {
                                var rootFrame = (Frame)Window.Current.Content;
                                var page = (Page)rootFrame.Content;
                                if (page != null)
                                {
                                    continuationManager.Continue(continuationArgs, page.DataContext);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        protected async override void OnInitialize()
        {
            // Uses the GlobalSettingManager instance registered in Configure to paint the frame
            // black in night mode and white otherwise.
            RootFrame.Background = IoC.Get<GlobalSettingManager>().IsNightMode
                ? new SolidColorBrush(Colors.Black)
                : new SolidColorBrush(Colors.White);
        }

        protected override Frame CreateApplicationFrame()
        {
            var frame = base.CreateApplicationFrame();
            // Published to DispatcherHelper before the frame is returned, so its RootFrame is the
            // frame the app navigates in.
            DispatcherHelper.RootFrame = frame;
            return frame;
        }

        protected override void DisplayRootView(LaunchActivatedEventArgs e)
        {
            // Navigate returns false when the page cannot be shown. The launch arguments become
            // the navigation parameter, which PageBase injects into the view model.
            if (!RootFrame.Navigate(typeof(WelcomeView), e.Arguments))
            {
                throw new Exception("Failed to create initial page");
            }
        }

        protected override void OnUnhandledException(object sender, Windows.UI.Xaml.UnhandledExceptionEventArgs e)
        {
            base.OnUnhandledException(sender, e);
            // After the base handler runs, the full exception text, with its type, message and
            // stack trace, is kept under the setting ex.
            StorageHelper.SetSetting("ex", e.Exception.ToString());
        }
    }
}
