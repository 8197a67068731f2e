/*
 * Ties a cached page to its Caliburn.Micro view model and navigation helper. Each visit reports a
 * page start and end to Umeng. On a New navigation, or when nothing is bound yet, OnNavigatedTo
 * locates a view model, sets its properties from the navigation parameter, binds and activates it,
 * and only then forwards the event to the helper so the new view model hears it. Leaving by a Back
 * navigation undoes the constructor's setup.
 */
using Caliburn.Micro;

using Telrotec.Helpers;

using Calnotec.Common.Utils;
using Calnotec.UI.Common;

using System;
using Windows.Foundation;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Navigation;

namespace Telrotec.Common
{
    /// <summary>
    /// Base page: caches itself, binds a Caliburn view model on first navigation and on each new one, reports page
    /// timing to Umeng and follows the global settings.
    /// </summary>
    public class PageBase : Windows.UI.Xaml.Controls.Page
    {
        /// <summary>
        /// Replaced on each new navigation of a bound page. View models subscribe to whichever
        /// instance is current when they are built.
        /// </summary>
        private NavigationHelper navigationHelper;
        protected bool IsLoaded { get; set; }

        public static readonly DependencyProperty IsShowProgressIndicatorProperty =
            DependencyProperty.Register(
                "IsShowProgressIndicator", 
                typeof(bool), 
                typeof(PageBase),
                new PropertyMetadata(false, IsShowProgressIndicatorPropertyChangedCallback));

        protected GlobalSettingManager GlobalSettingManager
        {
            get { return IoC.Get<GlobalSettingManager>(); }
        }

        protected PageBase()
        {
            // Required keeps this instance for every later navigation to the page type, which is
            // why OnNavigatedTo must tell a New visit from a return.
            NavigationCacheMode = NavigationCacheMode.Required;

            navigationHelper = new NavigationHelper(this);

            GlobalSettingManager.Register(this);
        }

        public NavigationHelper NavigationHelper
        {
            get { return navigationHelper; }
        }
        
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            UmengSDK.UmengAnalytics.TrackPageStart(GetType().Name);

            // Because the page is cached, returning to it keeps the view model already bound. A
            // new navigation to the cached instance brings its own parameters, so the page gets a
            // fresh view model, and a fresh navigation helper that the one bound before no longer
            // hears.
            if (e.NavigationMode == NavigationMode.New && DataContext != null)
            {
                // The helper is replaced before the view model is located, because the
                // ViewModelBase constructor subscribes to Page.NavigationHelper.
                navigationHelper = new NavigationHelper(this);
                DataContext = null;
            }
            if (DataContext == null)
            {
                var viewModel = ViewModelLocator.LocateForView(this);
                if (viewModel != null)
                {
                    TryInjectParameters(viewModel, e.Parameter);
                    ViewModelBinder.Bind(viewModel, this, null);
                    var activate = viewModel as IActivate;
                    if (activate != null) {
                        activate.ActivateAsync();
                    }
                }
            }
            // Runs after binding, so a view model created above already receives the events this
            // call raises.
            navigationHelper.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            navigationHelper.OnNavigatedFrom(e);

            UmengSDK.UmengAnalytics.TrackPageEnd(GetType().Name);

            // Going back away from the page ends its use. Disabling the cache means a later visit
            // builds a new page, and the unregister matches the constructor's Register.
            if (e.NavigationMode == NavigationMode.Back)
            {
                GlobalSettingManager.Unregister(this);
                NavigationCacheMode = NavigationCacheMode.Disabled;
            }
        }

        private void TryInjectParameters(object viewModel, object parameter)
        {
            var viewModelType = viewModel.GetType();

            var uriString = parameter as string;
            if (uriString != null && uriString.StartsWith("caliburn://"))
            {
                var uri = new Uri(uriString);
                if (! String.IsNullOrEmpty(uri.Query))
                {
                    var decoder = new WwwFormUrlDecoder(uri.Query);
                    foreach (var entry in decoder)
                    {
                        var property = ConventionManager.GetPropertyCaseInsensitive(viewModelType, entry.Name);
                        if (property != null)
                        {
                            property.SetValue(viewModel, MessageBinder.CoerceValue(property.PropertyType, entry.Value, null));
                        }
                    }
                }
            }
            else
            {
                // Any other parameter, including null or a plain string, is coerced whole into a
                // property named Parameter. A view model without one gets nothing.
                var property = ConventionManager.GetPropertyCaseInsensitive(viewModelType, "Parameter");
                if (property == null) {
                    return;
                }

                property.SetValue(viewModel, MessageBinder.CoerceValue(property.PropertyType, parameter, null));
            }
        }

        /// <summary>
        /// The status bar progress indicator belongs to the whole view, so whichever page last set
        /// this property decides whether it shows.
        /// </summary>
        private static async void IsShowProgressIndicatorPropertyChangedCallback(
            DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs args)
        {
            if ((bool)args.NewValue)
            {
                await StatusBar.GetForCurrentView().ProgressIndicator.ShowAsync();
            }
            else
            {
                await StatusBar.GetForCurrentView().ProgressIndicator.HideAsync();
            }
        }

        public bool IsShowProgressIndicator
        {
            get { return (bool)GetValue(IsShowProgressIndicatorProperty); }
            set { SetValue(IsShowProgressIndicatorProperty, value); }
        }
    }
}
