using System;
using System.Collections.Generic;
using Caliburn.Micro;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Calnotec.UI.Common
{
    /// <summary>
    /// The maker's application base: runs the phone's launch around the app's overrides (container and
    /// navigation service, Configure, the frame, OnInitialize, DisplayRootView, window activation) and
    /// hands continuations to the view model of the current page.
    /// </summary>
    public class BootstrapApplication : CaliburnApplication
    {
        public BootstrapApplication()
        {
            Container = new WinRTContainer();
            Container.RegisterWinRTServices();
        }

        /// <summary>
        /// The Umeng analytics key of the app.
        /// </summary>
        public string UmengKey { get; set; }

        protected WinRTContainer Container { get; private set; }

        protected virtual void OnInitialize()
        {
        }

        protected virtual void DisplayRootView(LaunchActivatedEventArgs e)
        {
        }

        protected override void OnLaunched(LaunchActivatedEventArgs args)
        {
            var isNew = Start();
            // A launch of a running app only brings it to the front.
            if (isNew)
            {
                DisplayRootView(args);
            }
            Window.Current.Activate();
        }

        protected override void OnActivated(IActivatedEventArgs args)
        {
            Start();
            if (args.Kind == ActivationKind.WebAuthenticationBrokerContinuation)
            {
                var page = RootFrame.Content as Page;
                new ContinuationManager().Continue((IContinuationActivatedEventArgs)args, page == null ? null : page.DataContext);
            }
        }

        protected override object GetInstance(Type service, string key)
        {
            return Container.GetInstance(service, key);
        }

        protected override IEnumerable<object> GetAllInstances(Type service)
        {
            return Container.GetAllInstances(service);
        }

        protected override void BuildUp(object instance)
        {
            Container.BuildUp(instance);
        }

        protected override void PrepareViewFirst(Frame rootFrame)
        {
            Container.RegisterNavigationService(rootFrame);
        }

        /// <summary>
        /// Once: Configure, the frame in the window, then OnInitialize. True the first time.
        /// </summary>
        private bool Start()
        {
            if (RootFrame != null)
            {
                return false;
            }
            Initialize();
            PrepareViewFirst();
            Window.Current.Content = RootFrame;
            OnInitialize();
            return true;
        }
    }
}
